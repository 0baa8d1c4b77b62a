// A plain stand-in of the Reign ads plugin, not Reign itself: the types that src/Ads.cs names, acting
// as an Android device with no network.
using System;

namespace Reign
{
	public enum AdAPIs { AdMob }

	public enum InterstitialAdAPIs { AdMob }

	public enum AdGravity { Top, Centered_Top }

	public enum iOS_AdMob_AdSize { BANNER }

	public enum Android_AdMob_AdSize { BANNER }

	public enum AdEvents { Refreshed, Error, Clicked }

	public enum InterstitialAdEvents { Error, Cached }

	public class AdDesc
	{
		public bool Testing, Visible;
		public Action<AdEvents, string> EventCallback;
		public AdAPIs Android_AdAPI;
		public string iOS_AdMob_UnitID, Android_AdMob_UnitID;
		public AdGravity iOS_AdMob_AdGravity, Android_AdMob_AdGravity;
		public iOS_AdMob_AdSize iOS_AdMob_AdSize;
		public Android_AdMob_AdSize Android_AdMob_AdSize;
	}

	public class InterstitialAdDesc
	{
		public bool Testing;
		public Action<InterstitialAdEvents, string> EventCallback;
		public InterstitialAdAPIs iOS_AdAPI, Android_AdAPI;
		public string iOS_AdMob_UnitID, Android_AdMob_UnitID;
	}

	public class Ad { }

	public static class AdManager
	{
		// An ad is created when the Android unit ID is not empty; a visible banner shows at once.
		public static Ad CreateAd (AdDesc desc, Action<bool> createdCallback)
		{
			bool created = !string.IsNullOrEmpty (desc.Android_AdMob_UnitID);
			if (created && desc.Visible)
				Console.WriteLine ("Reign: banner " + desc.Android_AdMob_UnitID + " shown at " + desc.Android_AdMob_AdGravity);
			createdCallback (created);
			return new Ad ();
		}
	}

	public class InterstitialAd
	{
		readonly InterstitialAdDesc desc;
		readonly bool created;

		internal InterstitialAd (InterstitialAdDesc desc, bool created)
		{
			this.desc = desc;
			this.created = created;
		}

		public void Cache ()
		{
			if (created)
				desc.EventCallback (InterstitialAdEvents.Cached, null);
			else
				desc.EventCallback (InterstitialAdEvents.Error, "Reign: no interstitial was created to cache");
		}

		public void Show () => Console.WriteLine ("Reign: interstitial " + desc.Android_AdMob_UnitID + " shown");
	}

	public static class InterstitialAdManager
	{
		public static InterstitialAd CreateAd (InterstitialAdDesc desc, Action<bool> createdCallback)
		{
			bool created = !string.IsNullOrEmpty (desc.Android_AdMob_UnitID);
			createdCallback (created);
			return new InterstitialAd (desc, created);
		}
	}
}
