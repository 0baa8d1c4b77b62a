using UnityEngine;

/// <summary>
/// Wraps Reign ads. The ad handles are static, so a newly created ad replaces the one held for
/// every instance.
/// </summary>
public class Ads : MonoBehaviour
{
	static Reign.InterstitialAd interstitialAd;
	static Reign.Ad bannerAd;
	string adStatus;
	string adType;

	public void createInterstitialAd(string androidID,string iosID,bool testing)
	{
		adType = "Interstitial";
		// AdMob is used on both platforms; the creation result is reported through
		// createdInterstitialCallback.
		interstitialAd = Reign.InterstitialAdManager.CreateAd( new Reign.InterstitialAdDesc() {
			Testing = testing,
			
			EventCallback = eventInterstitialCallback,
			
			// Platform-specific
			iOS_AdAPI = Reign.InterstitialAdAPIs.AdMob,
			iOS_AdMob_UnitID = iosID,
			
			Android_AdAPI = Reign.InterstitialAdAPIs.AdMob,
			Android_AdMob_UnitID = androidID,
			
		}, createdInterstitialCallback );
	}
	
	void createdInterstitialCallback( bool success )
	{
		if( !success )
		{
			Debug.LogError( "Failed to create InterstitialAd!" );
		}
	}

	void eventInterstitialCallback( Reign.InterstitialAdEvents adEvent, string eventMessage )
	{
		// Check for error
		if( adEvent == Reign.InterstitialAdEvents.Error )
		{
			Debug.LogError( eventMessage );
			return;
		}
		
		// Show the interstitial ad once it is ready.
		if( adEvent == Reign.InterstitialAdEvents.Cached )
		{
			// Cache in showInterstitialAd starts a load; the ad is shown only here, when the load
			// finishes.
			interstitialAd.Show();
		}
	}

	public void showInterstitialAd()
	{
		if(interstitialAd != null)
		{
			// adType is checked because the static interstitialAd may have been set by another Ads
			// instance while this one holds a banner.
			if(adType == "Interstitial")
			{
				interstitialAd.Cache();
			}					
		}

	}

	public void createBannerAd(string androidID,string iosID,bool testing, bool visible)
	{
		adStatus = "none";
		adType = "Banner";

		// Create an ad.
		bannerAd = Reign.AdManager.CreateAd( new Reign.AdDesc() {
			Testing = testing,
			Visible = visible,
			EventCallback = adBannerEvent,
			
			Android_AdAPI = Reign.AdAPIs.AdMob,
			iOS_AdMob_UnitID = iosID,
			iOS_AdMob_AdGravity = Reign.AdGravity.Top,
			iOS_AdMob_AdSize = Reign.iOS_AdMob_AdSize.BANNER,
			
			Android_AdMob_UnitID = androidID,
			Android_AdMob_AdGravity = Reign.AdGravity.Centered_Top,
			Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.BANNER
			
		}, adBannerCreatedCallback );
	}

	// This is called when the ad is finished creating.
	void adBannerCreatedCallback( bool succeeded )
	{
		// adStatus is only written, never read in this class.
		adStatus = succeeded ? "Ads Succeded" : "Ads Failed";
	}
	
	// This is called on ad related events.
	void adBannerEvent( Reign.AdEvents adEvent, string eventMessage )
	{
		switch (adEvent)
		{		
			// This is called whenever an ad has been refreshed.
			case Reign.AdEvents.Refreshed:
				adStatus = "Refreshed";
				break;
				
			// This is called when an error has occurred.
			case Reign.AdEvents.Error:
				adStatus = "Error: " + eventMessage;
				break;
				
			// This event is called when an ad has been clicked.
			case Reign.AdEvents.Clicked:
				adStatus = "Clicked";
				break;
		}
	}
}
