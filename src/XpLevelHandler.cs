/*
 * Keeps XP and level in a persistent singleton, loading them from PlayerPrefs into Globals on
 * Awake and raising the level when AddXP pushes XP to the threshold taken from Globals.requiredXP.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class XpLevelHandler : MonoBehaviour
{
	public static XpLevelHandler Instance;
	void Awake()
	{
		if (!Instance) 
		{
			Instance = this;
			DontDestroyOnLoad (this);
		}
		else
			Destroy (gameObject);
		

		//set in playerPrefs if not present
		if (!PlayerPrefs.HasKey ("Xp"))
			PlayerPrefs.SetInt ("Xp", 0);
		// The level defaults to 1, so the first threshold read is requiredXP[1].
		if (!PlayerPrefs.HasKey ("Level"))
			PlayerPrefs.SetInt ("Level", 1);

		// retrieve in Globals
		Globals.level = PlayerPrefs.GetInt ("Level");
		Globals.xp = PlayerPrefs.GetInt ("Xp");
		Globals.xpRequiredForNextLevel = Globals.requiredXP [Globals.level];
	}

	void Start()
	{
		if (SceneManager.GetActiveScene ().name.Equals ("MainMenu")) {
			UpdateXpLevelUI ();
		}
	}

	public void AddXP(int val)
	{
		Globals.xp += val;

		// check if threshold is greater than xp
		// if yes level up
		CheckForNextLevel ();
	}

	public void CheckForNextLevel()
	{
		// At most one level is gained per call and any XP above the threshold is dropped; the new
		// values stay in Globals and are not written to PlayerPrefs here.
		if (Globals.xp >= Globals.xpRequiredForNextLevel) {
			Globals.level++;
			Globals.xp = 0;
			Globals.xpRequiredForNextLevel = Globals.requiredXP [Globals.level];
		}
		if (SceneManager.GetActiveScene ().name.Equals ("MainMenu")) {
			UpdateXpLevelUI ();
		}
	}

	void UpdateXpLevelUI()
	{
		print ("testing");
	}
}
