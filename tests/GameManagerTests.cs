using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest
{
	[Fact]
	public void IosShowsTheInterstitialOnceCached ()
	{
		GameManager manager = GameManager.instance;
		Set (manager, "_platform", GameManager.Platform.MobileIOS);
		manager.Init ();
		// An empty log means no banner was made, since the stub's CreateAd writes only for a
		// visible banner with a non-empty Android unit ID.
		Assert.Equal ("", log.ToString ());
		manager.showAd ();
		// The Android ID shows up even on iOS because the stub's Show prints Android_AdMob_UnitID.
		Assert.Equal ("Reign: interstitial YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID shown", log.ToString ().Trim ());
	}

	[Fact]
	public void AndroidMakesABannerOrAnInterstitialAtRandom ()
	{
		for (int i = 0; i < 64; i++)
			GameManager.instance.Init ();
		// Over 64 calls, a count from 1 to 63 means both a banner and the other outcome came up at
		// least once.
		Assert.InRange (log.ToString ().Split ('\n').Count (line => line.StartsWith ("Reign: banner")), 1, 63);
	}

	[Fact]
	public void FailuresAreLoggedAndShowAdWithNoAdDoesNothing ()
	{
		GameManager.instance.showAd ();
		Assert.Equal ("", log.ToString ());
		Ads ads = new GameObject ("ads").AddComponent<Ads> ();
		ads.createInterstitialAd ("", "", false);
		Assert.Equal ("Error: Failed to create InterstitialAd!", log.ToString ().Trim ());
		ads.showInterstitialAd ();
		// Empty unit IDs leave the interstitial uncreated, so Cache raises the Error event with
		// the stub's message; EndsWith allows for the earlier error line.
		Assert.EndsWith ("Error: Reign: no interstitial was created to cache", log.ToString ().Trim ());
	}
}

public class LinkTests : SceneTest
{
	[Fact]
	public void LinksSetTheParentLocationWithTheUrlEscaped ()
	{
		GameManager manager = GameManager.instance;
		Set (manager, "_platform", GameManager.Platform.Web);
		Set (manager, "_siteURL", @"http://studio.example/a""b\c");
		manager.goToSite ();
		Set (manager, "_overrideNavigation", false);
		manager.goToSite ();
		// With navigation overridden, the backslash and quote are escaped into a JavaScript
		// string; without it, the raw URL is opened.
		Assert.Equal (new[] {
			@"ExternalEval: window.parent.location.href = ""http://studio.example/a\""b\\c""",
			@"OpenURL: http://studio.example/a""b\c" }, log.ToString ().Trim ().Split (System.Environment.NewLine));
	}

	[Fact]
	public void FacebookCanvasOpensNoSiteOrStore ()
	{
		GameManager manager = GameManager.instance;
		Set (manager, "_platform", GameManager.Platform.WebFacebook);
		Set (manager, "_overrideNavigation", false);
		manager.goToSite ();
		manager.goToPlayStore ();
		manager.goToAppStore ();
		manager.goToFacebook ();
		// Only goToFacebook writes, and it sets the parent location even with navigation not
		// overridden.
		Assert.Equal ("ExternalEval: window.parent.location.href = \"https://www.facebook.com/examplestudio\"", log.ToString ().Trim ());
	}

	[Fact]
	public void RateOpensThePlatformsStore ()
	{
		GameManager manager = GameManager.instance;
		manager.rateURL ();
		Set (manager, "_platform", GameManager.Platform.MobileIOS);
		manager.rateURL ();
		Assert.Equal (new[] {
			"OpenURL: https://play.google.com/store/apps/details?id=com.examplestudio.examplegame",
			"OpenURL: https://itunes.apple.com/us/app/example-game/id000000000" }, log.ToString ().Trim ().Split (System.Environment.NewLine));
	}

	[Fact]
	public void OnlyTheWebBuildShowsStoreButtons ()
	{
		GameManager manager = GameManager.instance;
		manager.showStoreButtons (new Rect (10, 20, 256, 300));
		Assert.Equal ("", log.ToString ());
		Set (manager, "_platform", GameManager.Platform.Web);
		manager.showStoreButtons (new Rect (10, 20, 256, 300));
		// Each printed position adds every open group's offset to the button's own, so the buttons
		// stand 100 apart from the rect's corner.
		Assert.Equal (new[] {
			"GUI.Button at 10, 20, 256 x 90",
			"GUI.Button at 10, 120, 256 x 90",
			"GUI.Button at 10, 220, 256 x 90" }, log.ToString ().Trim ().Split (System.Environment.NewLine));
	}
}

public class SharedManagerTests : SceneTest
{
	[Fact]
	public void OneManagerIsKeptAcrossSceneLoads ()
	{
		GameManager manager = GameManager.instance;
		Assert.Same (manager, GameManager.instance);
		Player.Frame ();
		Player.scenes["Empty"] = () => { };
		Application.LoadLevel ("Empty");
		Assert.Same (manager, GameManager.instance);
		// The stub's LoadLevel destroys every object not kept, and a destroyed object equals null,
		// so this checks that the manager outlived the load.
		Assert.True (manager != null);
	}

	[Fact]
	public void AManagerInTheSceneIsFound ()
	{
		GameManager placed = new GameObject ("manager").AddComponent<GameManager> ();
		Assert.Same (placed, GameManager.instance);
	}
}
