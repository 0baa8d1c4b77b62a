/*
 * Gives the game shared settings, ad control and outward links. menuUI reaches it through instance
 * and calls Init, which attaches an Ads component and creates either a banner or an interstitial.
 * showAd later asks that component to fetch an interstitial. The goTo methods and rateURL choose a
 * link by platform and pass it to navigateToURL, which either rewrites the parent browser window
 * or opens the URL. showStoreButtons draws store buttons with the immediate-mode GUI.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public enum Platform {
		MobileIOS, 
		MobileAndroid, 
		Web, 
		WebFacebook};

	string _siteURL = "http://studio.example/";
	string _facebookURL = "https://www.facebook.com/examplestudio";
	string _twitterURL = "https://twitter.com/examplestudio";

	string _playstoreURL = "https://play.google.com/store/apps/details?id=com.examplestudio.examplegame";
	string _appstoreURL = "https://itunes.apple.com/us/app/example-game/id000000000";
	string _fbCanvasURL = "https://apps.facebook.com/example_game";

	GUIStyle _buttonStyle;
	Texture2D _appstore;
	Texture2D _playStore;
	Texture2D _facebookStore;

	bool _AdsTesting;
	bool _AdsEnabled = true;

	Ads _ads;

	string _androidBannerID 		= "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	string _androidInterstitialID 	= "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	string _iosBannerID 			= "YOUR_IOS_BANNER_AD_UNIT_ID";
	string _iosInterstitialID 		= "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// Decides which ad kind createAd picks, which links are followed and how navigateToURL opens
	/// them.
	/// </summary>
	Platform _platform = Platform.MobileAndroid;
	bool _overrideNavigation = true;

	static GameManager _instance = null;

	public void Init()
	{
		createAd ();
	}

	void Start ()
	{
		// Keeps this object, and with it the added Ads component, alive across scene loads such as
		// the switch to the Game scene.
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Returns _instance if it is set, else the first GameManager in the scene, else a new one on a
	/// fresh object. Only that last case is stored in _instance.
	/// </summary>
	public static GameManager instance {
		get {
			GameManager manager = _instance;
			if (manager == null) {
				manager = FindObjectOfType<GameManager>();
				if(manager == null)
				{
					GameObject gameObj = new GameObject("_gameManager");
					manager = gameObj.AddComponent<GameManager>(); 
					_instance = manager;
				}	
			}
			return manager;
		}
	}

	public void createAd ()
	{		
		_ads = gameObject.AddComponent<Ads> ();
		// Integer Random.Range excludes the upper bound, so a is 0 or 1. On Android that gives a
		// banner or an interstitial with even odds; iOS always gets an interstitial.
		int a = Random.Range (0, 2);
		if (_platform == Platform.MobileIOS)
		{
			a = 1;		
		}
		
		if (a <= 0) 
		{
			_ads.createBannerAd (_androidBannerID, _iosBannerID, _AdsTesting, _AdsEnabled);		
		} 
		else 
		{
			_ads.createInterstitialAd (_androidInterstitialID, _iosInterstitialID, _AdsTesting);		
		}
	}

	public void showAd ()
	{
		if(_ads != null)
		{
			// Only starts caching an interstitial. Ads shows it when the Cached event arrives, and
			// does nothing if a banner was created.
			_ads.showInterstitialAd ();
		}
	}

	public string canvasURL
	{
		get{return _fbCanvasURL;}
	}

	public void goToSite()
	{
		if (_platform != Platform.WebFacebook) {
			navigateToURL(_siteURL);		
		}
	}

	public void goToPlayStore()
	{
		if (_platform != Platform.WebFacebook) {
			navigateToURL(_playstoreURL);		
		}
	}
	
	public void goToAppStore()
	{
		if (_platform != Platform.WebFacebook)
		{
			navigateToURL(_appstoreURL);		
		}
	}

	public void goToFacebook()
	{
		navigateToURL(_facebookURL);
	}

	public void goToFBCanvas()
	{
		navigateToURL (_fbCanvasURL);
	}

	public void goToTwitter()
	{
		navigateToURL (_twitterURL);
	}

	public void rateURL()
	{
		if (_platform == Platform.MobileAndroid) {
			goToPlayStore();		
		}
		
		if (_platform == Platform.MobileIOS) {
			goToAppStore();		
		}
	}

	void navigateToURL(string url)
	{
		// Escapes backslashes and double quotes so the URL stays a single JavaScript string
		// literal inside the evaluated code.
		string escapedUrl = url == null ? null : url.Replace("\\", "\\\\").Replace("\"", "\\\"");
		// Both branches change the parent window's location, which only has an effect in a browser
		// build; mobile builds open the URL.
		if (_platform == Platform.WebFacebook) {
			Application.ExternalEval("window.parent.location.href = \"" + escapedUrl + "\"");
		} else if (_overrideNavigation && _platform == Platform.Web) {
			Application.ExternalEval("window.parent.location.href = \"" + escapedUrl + "\"");
		} else {
			Application.OpenURL(url);
		}
	}

	public void showStoreButtons(Rect rect)
	{
		int buttonsY = 0;
		GUI.BeginGroup(rect);
		if (_platform == Platform.Web) {
			if(!string.IsNullOrEmpty(_appstoreURL))
			{
				// Buttons are 256 by 90, placed relative to rect and stepped down 100 pixels each.
				// With all three links set, they sit at y 0, 100 and 200.
				if(GUI.Button(new Rect(0, buttonsY, 256, 90), _appstore, _buttonStyle))
				{
					goToAppStore();
				}				
				buttonsY += 100;
			}

			if(!string.IsNullOrEmpty (_playstoreURL))
			{
				if(GUI.Button(new Rect(0, buttonsY, 256, 90), _playStore, _buttonStyle))
				{
					goToPlayStore();
				}
				buttonsY += 100;
			}

			if(!string.IsNullOrEmpty (_fbCanvasURL))
			{
				if(GUI.Button(new Rect(0, buttonsY, 256, 90), _facebookStore, _buttonStyle))
				{
					goToFBCanvas();
				}
				buttonsY += 100;
			}
		}
		GUI.EndGroup ();
	}
}
