/*
 * Drives the game through Program.Handle with the same typed commands a player would use, then
 * checks scene objects, PlayerPrefs and the console output. The constructor resets saved prefs and
 * the billing and ad flags, captures the console, and builds the splash scene. Menu switches to
 * the main menu and runs a zero-second wait first, so every Start has run before the commands.
 * Time.time is never reset, so timings are always relative to the current time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so the tests share the engine's static state one at a time.
public class GameTests
{
	/// <summary>
	/// Once Console.SetOut runs, Debug.Log and Program's messages all land here, and assertions
	/// search this text.
	/// </summary>
	readonly StringWriter output = new ();

	public GameTests ()
	{
		// Deleting PlayerPrefs.txt keeps saved values from leaking between tests. Program.Start
		// then rebuilds the splash scene.
		PlayerPrefs.DeleteAll ();
		Billing.paid = false;
		AdNetwork.closeEarly = false;
		Console.SetOut (output);
		Program.Start ();
	}

	/// <summary>
	/// Throws when no such component is loaded.
	/// </summary>
	static T Get<T> () => Engine.objects.SelectMany (o => o.components).OfType<T> ().First ();

	static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Program.Handle (line);
	}

	static WorldSelection Menu (params string[] lines)
	{
		SceneManager.LoadScene ("MainMenu");
		// "wait 0" calls Start on the new behaviours, then returns before advancing time, so no
		// Update runs.
		Run (lines.Prepend ("wait 0").ToArray ());
		return Get<WorldSelection> ();
	}

	[Fact]
	public void SplashPopsCorkThenTitleThenParticlesThenLoadsMenu ()
	{
		AnimationHandler splash = Get<AnimationHandler> ();
		// The waits add up to 2 + 1.5 + 2 + 4.5 = 10 seconds of game time before the main menu is
		// the active scene.
		Run ("wait 2");
		Assert.True (splash.cork.GetComponent<Animator> ().enabled);
		Assert.False (splash.bottle.GetComponent<Animation> ().enabled);
		Assert.Equal (0, splash.bottle.transform.eulerAngles.z);
		Assert.False (splash.title.activeSelf);
		Run ("wait 1.5");
		Assert.True (splash.title.activeSelf);
		Assert.False (splash.particles.activeSelf);
		Run ("wait 2");
		Assert.True (splash.particles.activeSelf);
		Assert.Contains ("CorkSound\nSound: TitleSound", output.ToString ());
		Run ("wait 4.5");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void CorkFallsFree ()
	{
		Run ("wait 2", "CorkFall.CorkFreeFall");
		Rigidbody2D cork = Get<Rigidbody2D> ();
		Assert.False (cork.GetComponent<Animator> ().enabled);
		Assert.Equal (15, cork.gravityScale);
		// The stub Rigidbody2D only sums the forces it receives, so force.x is exactly what
		// CorkFreeFall pushed.
		Assert.Equal (1000, cork.force.x);
	}

	[Fact]
	public void PulseSwingsWhileOnAndStaysWhenOff ()
	{
		Menu ("TweenScaleOnce.ChangeStatus true", "wait 0.25");
		Transform button = Get<TweenScaleOnce> ().transform;
		float scale = button.localScale.x;
		Run ("wait 0.25", "TweenScaleOnce.ChangeStatus false");
		// The old scale is read before the assignment, so the pulse must have changed the scale.
		// The next assert then compares against the scale at the moment the pulse was switched
		// off.
		Assert.NotEqual (scale, scale = button.localScale.x);
		Run ("wait 0.25");
		Assert.Equal (scale, button.localScale.x);
	}

	[Theory]
	[InlineData (-23, false)]
	[InlineData (-25, true)]
	public void WorldButtonsShowSavedUnlocksAndDayUnlocksExpire (int hours, bool expired)
	{
		PlayerPrefs.SetInt ("World1Unlocked", 1);
		PlayerPrefs.SetInt ("24World2Unlocked", 1);
		// -23 hours is still inside a day and -25 hours is past it, which the two cases expect as
		// not expired and expired.
		PlayerPrefs.SetString ("UnlockingTime", DateTime.Now.AddHours (hours).ToString ());
		WorldBtnController[] worlds = Menu ().worlds;
		Assert.Equal (0.6f, worlds[0].worldImage.color.a);
		Assert.False (worlds[1].lockImage.gameObject.activeSelf);
		Assert.Equal (expired, worlds[2].lockImage.gameObject.activeSelf);
		Assert.Equal (!expired, worlds[2].hour24Text.activeSelf);
	}

	[Fact]
	public void MissionPagesTurnAndStopAtTheirEnds ()
	{
		// Prev on the first page changes nothing. There are only two pages, so the second Next
		// must stop at the last one without a failed command.
		WorldSelection selection = Menu ("WorldSelection.PrevBtnClick", "WorldSelection.NextBtnClick", "WorldSelection.NextBtnClick");
		Assert.True (selection.missionsObjs[1].activeSelf);
		Assert.False (selection.missionsObjs[0].activeSelf);
		Assert.True (selection.PrevBtn.interactable);
		Run ("WorldSelection.PrevBtnClick", "WorldSelection.PrevBtnClick");
		Assert.True (selection.missionsObjs[0].activeSelf);
		Assert.True (selection.NextBtn.interactable);
		Assert.DoesNotContain ("Can't do", output.ToString ());
	}

	[Theory]
	[InlineData (500, 300, 1)]
	[InlineData (100, 100, 0)]
	public void BuyingAWorldSpendsDollarsOrGoesToTheStore (int dollars, int left, int unlocked)
	{
		PlayerPrefs.SetInt ("Dollars", dollars);
		MenuController menu = Menu ("WorldSelection.PurchaseWorld 0").menuController;
		Assert.Equal (left, PlayerPrefs.GetInt ("Dollars"));
		Assert.Equal (unlocked, PlayerPrefs.GetInt ("World0Unlocked"));
		Assert.Equal (unlocked == 1, menu.spendCurrencyParticles.activeSelf);
		Assert.Equal (unlocked == 1 ? "300" : null, menu.dollarsText.text);
		Assert.Equal (unlocked == 0, output.ToString ().Contains ("Store: world0 not paid"));
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void StorePurchaseUnlocksOnlyWhenPaid (bool paid)
	{
		Billing.paid = paid;
		// A paid purchase succeeds only because BuildMainMenu gave world1 a price.
		WorldSelection selection = Menu ("WorldSelection.PurchaseWorldFromInApp 1");
		Assert.Equal (paid ? 1 : 0, PlayerPrefs.GetInt ("World1Unlocked"));
		Assert.Equal (!paid, selection.worlds[1].lockImage.gameObject.activeSelf);
		Assert.Equal (paid, output.ToString ().Contains ("Analytics: World1Purchased"));
	}

	[Fact]
	public void ClosingLessCashPopupShowsCurrency ()
	{
		WorldSelection selection = Menu ();
		selection.LessCashPopup.SetActive (true);
		selection.currencyParent.SetActive (false);
		Run ("WorldSelection.CloseLessCashPopup");
		Assert.False (selection.LessCashPopup.activeSelf);
		Assert.True (selection.currencyParent.activeSelf);
	}

	[Theory]
	[InlineData (false, 1)]
	[InlineData (true, 0)]
	public void OnlyAFinishedVideoUnlocksAWorldForADay (bool closeEarly, int unlocked)
	{
		// AdsManager.Start asked for the video during Menu's zero wait, so it is ready 3 seconds
		// later. This first click finds none ready, and the second comes after 2 + 1 = 3 seconds,
		// when it is ready.
		WorldSelection selection = Menu ("WorldSelection.WatchVideo 2");
		Assert.True (selection.noVideoEffect.activeSelf);
		Run ("wait 2");
		Assert.False (selection.noVideoEffect.activeSelf);
		AdNetwork.closeEarly = closeEarly;
		Run ("wait 1", "WorldSelection.WatchVideo 2");
		Assert.Equal (unlocked, PlayerPrefs.GetInt ("24World2Unlocked"));
		Assert.Equal (unlocked == 1, selection.worlds[2].hour24Text.activeSelf);
	}

	[Fact]
	public void XpFromPrefsLevelsUpAtItsThreshold ()
	{
		// Level 2 needs requiredXP[2] = 200, so 150 + 49 = 199 stays at level 2. One more point
		// reaches 200, moves to level 3 with xp back to 0, and sets the next threshold to
		// requiredXP[3] = 300.
		PlayerPrefs.SetInt ("Level", 2);
		PlayerPrefs.SetInt ("Xp", 150);
		Menu ("XpLevelHandler.AddXP 49");
		Assert.Equal (2, Globals.level);
		Assert.Equal (199, Globals.xp);
		Run ("XpLevelHandler.AddXP 1");
		Assert.Equal (3, Globals.level);
		Assert.Equal (0, Globals.xp);
		Assert.Equal (Globals.requiredXP[3], Globals.xpRequiredForNextLevel);
		// Loading the menu again builds another XpLevelHandler, yet exactly one must remain, and
		// it must be the one held in Instance.
		Menu ();
		Assert.Same (XpLevelHandler.Instance, Assert.Single (Engine.objects.SelectMany (o => o.components).OfType<XpLevelHandler> ()));
	}

	[Theory]
	[InlineData ("ShowBanner", "banner shown")]
	[InlineData ("ShowAdmobRewardBasedVideo", "Rewarded video FINISHED: 100 Cash")]
	[InlineData ("ShowAdmobInterstitial EveryLoadingScreen GamePausePanel GameFailPanel GameCompletePanel MoreGameExitPanel ExitGamePanel ReplayButton HomeButton SettingsGamePanel", "interstitial shown")]
	public void AdShowsOnceLoaded (string buttons, string shown)
	{
		foreach (string button in buttons.Split (' ')) {
			// Each button gets a fresh menu and cleared output, so text left by an earlier button
			// can't satisfy the check. The first click asks for the ad, and after the 3-second
			// wait the second click shows it.
			output.GetStringBuilder ().Clear ();
			Menu ("AdsTestManager." + button, "wait 3", "AdsTestManager." + button);
			Assert.Contains (shown, output.ToString ());
		}
	}

	[Fact]
	public void EachPurchaseLogsOnce ()
	{
		Menu ("AdsTestManager.PurchaseProduct world0", "AdsTestManager.PurchaseProduct world0");
		// Three pieces mean the text occurs exactly twice, once for each purchase.
		Assert.Equal (3, output.ToString ().Split ("Purchaed world0").Length);
	}

	[Fact]
	public void LocalizedPriceIsTheStores ()
	{
		Menu ("AdsTestManager.GetLocalizedPrice world1", "AdsTestManager.GetLocalizedPrice none");
		// The output must end with world1's price in currency format, then an empty line for the
		// unpriced product.
		Assert.EndsWith ("\n" + 1.99m.ToString ("C") + "\n\n", output.ToString ());
	}

	[Theory]
	[InlineData ("ShowRateUsPopUp", "RateUsPopup")]
	[InlineData ("ShowRateUsDialog", "RateUsPopup")]
	[InlineData ("ShowRemoveAdsPopUp", "RemoveAdsPopup")]
	[InlineData ("ShowRemoveAdsDialog", "RemoveAdsPopup")]
	public void PopupShows (string button, string popup)
	{
		Menu ("AdsTestManager." + button);
		Assert.True (Engine.objects.First (o => o.name == popup).activeSelf);
	}
}
