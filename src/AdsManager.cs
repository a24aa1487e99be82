/*
 * Wraps the ad network, the store billing and the analytics for the game's scripts, reached
 * through the static Instance that Awake sets. Start asks for a rewarded video at once, so it is
 * ready a while after the scene loads. Every interstitial request goes through
 * ShowAdmobInterstitials with the one shared loading flag. Video and purchase results reach
 * listeners synchronously through the two events, whether they succeeded or failed.
 */
using System;
using UnityEngine;
using Firebase.Analytics;

public enum RewardVideoResults
{
	FINISHED,
	FAILED
}

public class AdsManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so when several AdsManagers exist the one that woke last is the one held here.
	/// </summary>
	public static AdsManager Instance;

	public delegate void OnInappItemPurchase (bool _result, string _productID);
	public event OnInappItemPurchase OnItemPurchased;
	public event Action<RewardVideoResults, RewardType, int> OnRewardedVideoCallBack;

	public bool onLoadingInterstitial;
	public GameObject rateUsPopup;
	public GameObject removeAdsPopup;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		AdNetwork.Load ("rewarded video");
	}

	public void ShowBanner ()
	{
		AdNetwork.ShowBanner ();
	}

	/// <summary>
	/// Shows a ready interstitial and asks for the next one; while one is loading, nothing more is asked.
	/// </summary>
	public void ShowAdmobInterstitials (ref bool loading)
	{
		// A trace: the first call finds nothing ready and loading false, so it asks for a load and
		// sets the flag. Later calls do nothing until the ad is ready. Then the ad shows, the flag
		// clears, and a new load is asked at once.
		if (AdNetwork.IsReady ("interstitial")) {
			AdNetwork.Show ("interstitial");
			loading = false;
		}
		if (!loading) {
			loading = true;
			AdNetwork.Load ("interstitial");
		}
	}

	public void OnLoading ()
	{
		// Every handler below passes the same field, so all of them share one pending interstitial
		// load.
		ShowAdmobInterstitials (ref onLoadingInterstitial);
	}

	public void OnGamePause ()
	{
		ShowAdmobInterstitials (ref onLoadingInterstitial);
	}

	public void OnGameFail ()
	{
		ShowAdmobInterstitials (ref onLoadingInterstitial);
	}

	public void OnGameComplete ()
	{
		ShowAdmobInterstitials (ref onLoadingInterstitial);
	}

	public void OnMoreGames ()
	{
		ShowAdmobInterstitials (ref onLoadingInterstitial);
	}

	public void OnExitScreen ()
	{
		ShowAdmobInterstitials (ref onLoadingInterstitial);
	}

	public void OnReplayButton ()
	{
		ShowAdmobInterstitials (ref onLoadingInterstitial);
	}

	public void OnHomeButton ()
	{
		ShowAdmobInterstitials (ref onLoadingInterstitial);
	}

	public void OnSettingsScreen ()
	{
		ShowAdmobInterstitials (ref onLoadingInterstitial);
	}

	public bool HasRewardedVideo ()
	{
		return AdNetwork.IsReady ("rewarded video");
	}

	public void ShowRewardedVideo (RewardType rewardType, int value)
	{
		// FAILED covers both no video ready and a video closed early. Listeners get the result
		// either way, and a new load is asked after every attempt, which restarts the wait for the
		// next video.
		RewardVideoResults result = AdNetwork.Show ("rewarded video") ? RewardVideoResults.FINISHED : RewardVideoResults.FAILED;
		Debug.Log ("Rewarded video " + result + ": " + value + " " + rewardType);
		if (OnRewardedVideoCallBack != null)
			OnRewardedVideoCallBack (result, rewardType, value);
		AdNetwork.Load ("rewarded video");
	}

	public void PurchaseProduct (string productID)
	{
		// The event fires for failed purchases too, with result false.
		bool result = Billing.Purchase (productID);
		if (OnItemPurchased != null)
			OnItemPurchased (result, productID);
	}

	public string GetLocalizedPrice (string productID)
	{
		// A product with no stored price gives an empty string. "C" formats the price in the
		// current culture's currency.
		return Billing.prices.TryGetValue (productID, out decimal price) ? price.ToString ("C") : "";
	}

	public void ShowRateUsPopUp ()
	{
		rateUsPopup.SetActive (true);
	}

	public void ShowRemoveAdsPopUp ()
	{
		removeAdsPopup.SetActive (true);
	}

	public void SetEvent (string eventName)
	{
		FirebaseAnalytics.LogEvent (eventName);
	}
}
