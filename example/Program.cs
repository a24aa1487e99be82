// The start: plays the engine's part, building the scenes in code, running the loop, taking typed clicks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
	static void Main ()
	{
		// The splash scene must exist before any input so that typed clicks can find its
		// components. After that, each line of standard input is one command, until the input
		// ends.
		Start ();
		for (string line; (line = Console.ReadLine ()) != null; )
			Handle (line);
	}

	public static void Start ()
	{
		// Engine.Load calls this on every scene load, and any name other than "Splash" builds the
		// main menu. The (Action) cast gives the conditional a delegate type, so the chosen
		// builder can be called in place.
		Engine.buildScene = scene => (scene == "Splash" ? (Action) BuildSplash : BuildMainMenu) ();
		SceneManager.LoadScene ("Splash");
	}

	public static void Handle (string line)
	{
		// For "WorldSelection.PurchaseWorld 0", words is ["WorldSelection.PurchaseWorld", "0"] and
		// click is ["WorldSelection", "PurchaseWorld"]. An empty line gives click [""] and no
		// words, so it prints nothing.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string[] click = words.FirstOrDefault ("").Split ('.');
		try {
			if (line.Trim () == "show") {
				Engine.Show ();
				Console.WriteLine ("Level " + Globals.level + ", xp " + Globals.xp + " of " + Globals.xpRequiredForNextLevel);
			}
			else if (words.Length == 2 && words[0] == "wait")
				Engine.Run (float.Parse (words[1]));
			else if (click.Length == 2) {
				// As a button's OnClick, the argument converted to the parameter.
				Component component = Engine.objects.SelectMany (o => o.components).FirstOrDefault (c => c.GetType ().Name == click[0]);
				// The search takes the first component whose type name matches, even on inactive
				// objects. A missing component or method throws here and is reported by the catch
				// below.
				var method = component?.GetType ().GetMethod (click[1]) ?? throw new MissingMethodException (click[0], click[1]);
				// Parameter i takes words[i + 1]; for "XpLevelHandler.AddXP 49", "49" becomes the
				// int 49. Too few words throws and is caught, and extra words are ignored.
				method.Invoke (component, method.GetParameters ().Select ((p, i) => Convert.ChangeType (words[i + 1], p.ParameterType)).ToArray ());
			} else if (words.Length > 0)
				Console.WriteLine ("Commands: Type.Method [argument], wait SECONDS, show");
		} catch (Exception e) {
			// Reflection wraps an exception thrown by the invoked method in another exception, so
			// the inner one's message is the useful one.
			Console.WriteLine ("Can't do \"" + line + "\": " + (e.InnerException ?? e).Message);
		}
	}

	static GameObject Make (string name, bool active = true)
	{
		GameObject o = new GameObject (name);
		o.SetActive (active);
		return o;
	}

	/// <summary>
	/// Each component gets its own new GameObject, and AddComponent runs its Awake before this
	/// returns.
	/// </summary>
	static T Add<T> (string name) where T : Component, new ()
	{
		return new GameObject (name).AddComponent<T> ();
	}

	public static void BuildSplash ()
	{
		// The splash handler's audio source sits on its own object, while the cork gets a separate
		// one for its sound. Title and particles start inactive, and the bottle starts tilted 20
		// degrees about z.
		AnimationHandler handler = Add<AnimationHandler> ("Splash");
		handler.gameObject.AddComponent<AudioSource> ();
		handler.sceneName = "MainMenu";
		handler.cork = Make ("Cork");
		handler.cork.AddComponent<Animator> ().enabled = false;
		handler.cork.AddComponent<Rigidbody2D> ();
		handler.cork.AddComponent<CorkFall> ();
		handler.corkAudioSource = handler.cork.AddComponent<AudioSource> ();
		handler.corkSound = new AudioClip { name = "CorkSound" };
		handler.title = Make ("Title", false);
		handler.title.AddComponent<Animator> ().enabled = false;
		handler.titleSound = new AudioClip { name = "TitleSound" };
		handler.bottle = Make ("Bottle");
		handler.bottle.AddComponent<Animation> ();
		handler.bottle.transform.eulerAngles = new Vector3 (0, 0, 20);
		handler.particles = Make ("Particles", false);
	}

	public static void BuildMainMenu ()
	{
		AdsManager ads = Add<AdsManager> ("AdsManager");
		ads.rateUsPopup = Make ("RateUsPopup", false);
		ads.removeAdsPopup = Make ("RemoveAdsPopup", false);
		// These are the store prices GetLocalizedPrice formats and Billing.Purchase checks. A
		// product with no price here is never paid.
		Billing.prices[Globals.World0] = 0.99m;
		Billing.prices[Globals.World1] = 1.99m;
		Billing.prices[Globals.World2] = 2.99m;
		Add<AdsTestManager> ("AdsTestManager");
		Add<XpLevelHandler> ("XpLevelHandler");
		MenuController menu = Add<MenuController> ("MenuController");
		menu.dollarsText = Add<Text> ("DollarsText");
		menu.spendCurrencyParticles = Make ("SpendParticles", false);
		WorldSelection selection = Add<WorldSelection> ("WorldSelection");
		selection.menuController = menu;
		selection.worlds = new WorldBtnController[3];
		for (int i = 0; i < 3; i++) {
			WorldBtnController world = selection.worlds[i] = Add<WorldBtnController> ("World" + i);
			world.worldIndex = i;
			// In-game prices are 200, 400 and 600 dollars for worlds 0, 1 and 2.
			world.worldPrice = 200 * (i + 1);
			world.worldImage = Add<Image> ("World" + i + "Image");
			world.lockImage = Add<Image> ("World" + i + "Lock");
			world.purchasedButton = Make ("World" + i + "BuyBtn");
			world.watchVideoBtn = Make ("World" + i + "VideoBtn");
			world.hour24Text = Make ("World" + i + "24HourText", false);
			world.nextBtn = Make ("World" + i + "NextBtn");
			world.price = Make ("World" + i + "Price");
		}
		// The first mission page starts shown. Since that is the first page, PrevBtn starts
		// non-interactable below.
		selection.missionsObjs = new[] { Make ("MissionsPage1"), Make ("MissionsPage2", false) };
		selection.NextBtn = Add<Button> ("NextBtn");
		selection.PrevBtn = Add<Button> ("PrevBtn");
		selection.PrevBtn.interactable = false;
		selection.LessCashPopup = Make ("LessCashPopup", false);
		selection.currencyParent = Make ("CurrencyParent");
		selection.noVideoEffect = Make ("NoVideoEffect", false);
		Add<TweenScaleOnce> ("PlayBtn").speed = 1;
	}
}
