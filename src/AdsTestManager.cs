/*
 * Forwards each public call to the shared AdsManager.Instance singleton so ads, purchases and
 * pop-ups can be triggered from this component; apart from the purchase handler, it keeps no state
 * of its own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdsTestManager : MonoBehaviour 
{
	public void ShowBanner()
	{
		AdsManager.Instance.ShowBanner();
	}

	public void ShowAdmobInterstitial()
	{
		// The manager's own onLoadingInterstitial field goes in by reference, so
		// ShowAdmobInterstitials can change that field directly.
		AdsManager.Instance.ShowAdmobInterstitials(ref AdsManager.Instance.onLoadingInterstitial);
	}

	public void ShowAdmobRewardBasedVideo()
	{
		// Asks for a rewarded video that grants 100 of the Cash reward type.
		AdsManager.Instance.ShowRewardedVideo(RewardType.Cash, 100);
	}

	public void EveryLoadingScreen()
	{
		AdsManager.Instance.OnLoading();
	}

	public void GamePausePanel()
	{
		AdsManager.Instance.OnGamePause();
	}

	public void GameFailPanel()
	{
		AdsManager.Instance.OnGameFail();
	}

	public void GameCompletePanel()
	{
		AdsManager.Instance.OnGameComplete();
	}

	public void MoreGameExitPanel()
	{
		AdsManager.Instance.OnMoreGames();
	}

	public void ExitGamePanel()
	{
		AdsManager.Instance.OnExitScreen();
	}

	public void ReplayButton()
	{
		AdsManager.Instance.OnReplayButton();
	}

	public void HomeButton()
	{
		AdsManager.Instance.OnHomeButton();
	}

	public void SettingsGamePanel()
	{
		AdsManager.Instance.OnSettingsScreen();
	}

	public void PurchaseProduct(string InAppID)
	{
		// The handler is added once per purchase and removed again in the callback.
		AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;

		// Subscribing before this call means the handler is already in place if the purchase
		// result is raised.
		AdsManager.Instance.PurchaseProduct (InAppID);
	}

	void Instance_OnItemPurchased (bool _result, string _productID)
	{
		Debug.Log ("Purchaed " + _productID);
		// Unsubscribes whether _result is true or false, so a later purchase is not logged through
		// this handler.
		AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
	}

	public void GetLocalizedPrice(string InAppID)
	{
		Debug.Log (AdsManager.Instance.GetLocalizedPrice (InAppID));
	}

	public void ShowRateUsPopUp()
	{
		AdsManager.Instance.ShowRateUsPopUp ();
	}

	public void ShowRemoveAdsPopUp()
	{
		AdsManager.Instance.ShowRemoveAdsPopUp ();
	}

	/// <summary>
	/// Reaches the same manager method as ShowRateUsPopUp.
	/// </summary>
	public void ShowRateUsDialog()
	{
		AdsManager.Instance.ShowRateUsPopUp ();
	}

	public void ShowRemoveAdsDialog()
	{
		AdsManager.Instance.ShowRemoveAdsPopUp ();
	}

	public void PlayAdcolonyAd()
	{
	}
}
