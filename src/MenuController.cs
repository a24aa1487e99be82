/*
 * Shows the saved "Dollars" count, 0 when absent, in the menu's text and switches on the
 * spend-currency particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
	public Text dollarsText;
	public GameObject spendCurrencyParticles;

	public void updateDollarsText ()
	{
		dollarsText.text = PlayerPrefs.GetInt ("Dollars", 0).ToString ();
	}

	public void showSpendCurrencyParticles ()
	{
		spendCurrencyParticles.SetActive (true);
	}
}
