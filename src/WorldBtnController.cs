/*
 * Drives one world's button in the selection menu, showing it locked or unlocked from PlayerPrefs.
 * Start runs CheckStatus first, which clears an expired 24-hour unlock, and then SetWorlds, which
 * picks the visuals. A world counts as unlocked if its permanent key, its 24-hour key or
 * isPurchased is set.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class WorldBtnController : MonoBehaviour
{

	public int worldIndex;
	public int worldPrice;
	public int worldDollarPrice;
	public bool isPurchased;

	public Image worldImage;
	public Image lockImage;
	public GameObject purchasedButton;
	public GameObject watchVideoBtn;
	public GameObject hour24Text;
	public GameObject nextBtn;
	public GameObject price;

	void Start()
	{
		CheckStatus ();
		SetWorlds ();
	}

	void CheckStatus()
	{
		bool worldUnlocked = (PlayerPrefs.GetInt ("World" + worldIndex + "Unlocked", 0) == 1);

		if (worldUnlocked == true) {
			return;
		}

		// A missing UnlockingTime defaults to now, giving a zero difference so nothing expires;
		// the key has no world index, so every world reads the same timestamp.
		TimeSpan diff = DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString ("UnlockingTime", DateTime.Now.ToString ()));
		if (diff.TotalHours > 24 || diff.TotalDays > 1) {
			PlayerPrefs.SetInt ("24World" + worldIndex + "Unlocked", 0);
			isPurchased = false;
			hour24Text.SetActive (false);
		}
	}

	public void SetWorlds()
	{
		Color _color = worldImage.color;
		// For example, worldIndex 2 reads World2Unlocked and 24World2Unlocked; either one equal to
		// 1 takes the unlocked branch, which also sets isPurchased.
		if (PlayerPrefs.GetInt ("World" + worldIndex + "Unlocked", 0) == 1 || isPurchased ||  PlayerPrefs.GetInt ("24World" + worldIndex + "Unlocked", 0) == 1) {
			if (PlayerPrefs.GetInt ("24World" + worldIndex + "Unlocked", 0) == 1) {
				hour24Text.SetActive (true);
			}
			print ("purchased ha");
			_color.a = 1f;
			worldImage.color = _color;
			lockImage.gameObject.SetActive (false);
			purchasedButton.SetActive (false);
			watchVideoBtn.SetActive (false);
			isPurchased = true;
			nextBtn.SetActive (true);
			price.SetActive (false);
		} else {
			print ("unpurchased ha");
			_color.a = .6f;
			worldImage.color = _color;
			lockImage.gameObject.SetActive (true);
			purchasedButton.SetActive (true);
			watchVideoBtn.SetActive (true);
			hour24Text.SetActive (false);
			isPurchased = false;
			nextBtn.SetActive (false);
			price.SetActive (true);
		}
	}
}
