/*
 * Handles world purchases and the mission page switch in the world menu. A world can be bought
 * with stored Dollars, through an in-app product when Dollars fall short, or unlocked for a day by
 * a rewarded video. Each path writes PlayerPrefs keys and then refreshes every WorldBtnController
 * through WorldPurchased. The purchase and video handlers subscribe to AdsManager events just
 * before each request and unsubscribe when the callback arrives.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class WorldSelection : MonoBehaviour
{
	public MenuController menuController;
	public WorldBtnController[] worlds;

	public GameObject LessCashPopup;
	public GameObject currencyParent;
	public GameObject noVideoEffect;

    public GameObject[] missionsObjs;
    public Button NextBtn;
    public Button PrevBtn;
    /// <summary>
    /// Index of the visible missions page; the buttons only move between pages 0 and 1.
    /// </summary>
    int current;

    public void NextBtnClick()
    {
        if(current == 0)
        {
            missionsObjs[current].SetActive(false);
            missionsObjs[current + 1].SetActive(true);
            NextBtn.interactable = false;
            PrevBtn.interactable = true;
            current++;
        }
    }

    public void PrevBtnClick()
    {
        if (current == 1)
        {
            missionsObjs[current].SetActive(false);
            missionsObjs[current - 1].SetActive(true);
            NextBtn.interactable = true;
            PrevBtn.interactable = false;
            current--;
        }
    }

	public void PurchaseWorld(int index)
	{
		int currentDollars = PlayerPrefs.GetInt ("Dollars", 0);
		// The price comes from the world's button controller; with 100 Dollars and a price of 150,
		// the in-app path is taken instead.
		if(currentDollars < worlds [index].worldPrice)
		{
			Debug.LogError ("nai khareed sakty");
			PurchaseWorldFromInApp (index);
		}
		else
		{
			// This key matches the one WorldBtnController reads, so the refresh in WorldPurchased
			// shows this world unlocked.
			PlayerPrefs.SetInt ("World" + index + "Unlocked", 1);
			currentDollars -= worlds [index].worldPrice;
			PlayerPrefs.SetInt ("Dollars", currentDollars);
			menuController.updateDollarsText ();
			menuController.showSpendCurrencyParticles ();
			WorldPurchased ();
		}
	}

	public void PurchaseWorldFromInApp(int index)
	{
		// Only indexes 0 to 2 map to products; any other index subscribes nothing and starts no
		// purchase, and nothing happens at all when AdsManager.Instance is absent.
		if (AdsManager.Instance) {
            Debug.Log("PurchaseCrateFromInApp");
			if (index == 0) {
				AdsManager.Instance.OnItemPurchased += AdsManager_Instance_OnItemPurchased;
				AdsManager.Instance.PurchaseProduct (Globals.World0);
			}
			else if (index == 1) {
				AdsManager.Instance.OnItemPurchased += AdsManager_Instance_OnItemPurchased;
				AdsManager.Instance.PurchaseProduct (Globals.World1);
			}
			else if (index == 2) {
				AdsManager.Instance.OnItemPurchased += AdsManager_Instance_OnItemPurchased;
				AdsManager.Instance.PurchaseProduct (Globals.World2);
			}
		}
	}
		
	void AdsManager_Instance_OnItemPurchased (bool _result, string _productID)
	{
        Debug.Log("AdsManager_Instance_OnItemPurchased");
		if (_productID == Globals.World0 && _result) {
			PlayerPrefs.SetInt ("World" + 0 + "Unlocked", 1);
			if (AdsManager.Instance) {
				AdsManager.Instance.SetEvent ("World0Purchased");
			}
		} else if (_productID == Globals.World1 && _result) {
			PlayerPrefs.SetInt ("World" + 1 + "Unlocked", 1);
			if (AdsManager.Instance) {
				AdsManager.Instance.SetEvent ("World1Purchased");
			}
		} else if (_productID == Globals.World2 && _result) {
			PlayerPrefs.SetInt ("World" + 2 + "Unlocked", 1);
			if (AdsManager.Instance) {
				AdsManager.Instance.SetEvent ("World2Purchased");
			}
        } 
		// Unsubscribes and refreshes the buttons on every callback, including a failed result or
		// an unknown product.
		AdsManager.Instance.OnItemPurchased -= AdsManager_Instance_OnItemPurchased;
        WorldPurchased ();
	}

	public void CloseLessCashPopup()
	{
		LessCashPopup.SetActive (false);
		currencyParent.SetActive (true);
	}

	public void WatchVideo(int index)
	{
		if (AdsManager.Instance) {
			if (AdsManager.Instance.HasRewardedVideo ()) {
				AdsManager.Instance.OnRewardedVideoCallBack += AdsManager_Instance_OnRewardedVideoCallBack;
				AdsManager.Instance.ShowRewardedVideo (RewardType.World, index);
			} else {
				noVideoEffect.SetActive (true);
				Invoke ("DisableEffect", 2f);
			}
		}
	}

	/// <summary>
	/// Only a finished world video unlocks anything, and the reward value is used as the world
	/// index.
	/// </summary>
	void AdsManager_Instance_OnRewardedVideoCallBack (RewardVideoResults _result, RewardType _rewardType, int _valueOfReward)
	{
		if (_result == RewardVideoResults.FINISHED && _rewardType == RewardType.World) {
			UnlockForOneDay (_valueOfReward);
		}
		AdsManager.Instance.OnRewardedVideoCallBack -= AdsManager_Instance_OnRewardedVideoCallBack;
	}

	void DisableEffect ()
	{
		noVideoEffect.SetActive (false);
	}

	public void UnlockForOneDay(int index)
	{
		// Stores the current time as text for CheckStatus to compare; the timestamp is shared, so
		// a new unlock restarts the 24 hours for every day-unlocked world.
		DateTime time = DateTime.Now;
		PlayerPrefs.SetString ("UnlockingTime", time.ToString ());
		PlayerPrefs.SetInt ("24World" + index + "Unlocked", 1);
		worlds [index].isPurchased = true;
        worlds[index].hour24Text.SetActive(true);
		WorldPurchased ();
	}

	void WorldPurchased()
	{
		foreach (WorldBtnController world in worlds) {
			world.SetWorlds ();
		}
	}
}
