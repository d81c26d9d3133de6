// Stand-in for the AdMob plug-in (GoogleMobileAd) and its event dispatcher (UnionAssets.FLE).
// Ads are a device service: each call prints; the banner is on screen and 50 high once made.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction ();

	public class EventDispatcher
	{
		readonly Dictionary<string, EventHandlerFunction> listeners = new Dictionary<string, EventHandlerFunction> ();

		public void addEventListener (string eventName, EventHandlerFunction handler)
		{
			EventHandlerFunction old;
			listeners.TryGetValue (eventName, out old);
			listeners [eventName] = old + handler;
		}

		public void dispatch (string eventName)
		{
			EventHandlerFunction handler;
			Console.WriteLine ("[ad] " + eventName);
			if (listeners.TryGetValue (eventName, out handler) && handler != null)
				handler ();
		}
	}
}

public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner
{
	public int height = 50;
	public bool IsOnScreen = true;
	public void Show () { Console.WriteLine ("[ad] banner Show"); IsOnScreen = true; }
	public void Hide () { Console.WriteLine ("[ad] banner Hide"); IsOnScreen = false; }
}

public static class GoogleMobileAd
{
	public static readonly UnionAssets.FLE.EventDispatcher controller = new UnionAssets.FLE.EventDispatcher ();
	static bool interstitialLoaded;

	static void Print (string call) { Console.WriteLine ("[ad] " + call); }
	public static void Init () { Print ("Init"); }
	public static void SetBannersUnitID (string android, string ios, string wp8) { Print ("SetBannersUnitID " + android); }
	public static void SetInterstisialsUnitID (string android, string ios, string wp8) { Print ("SetInterstisialsUnitID " + android); }
	public static void AddTestDevice (string deviceId) { Print ("AddTestDevice " + deviceId); }

	public static GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size)
	{
		Print ("CreateAdBanner " + anchor + " " + size);
		return new GoogleMobileAdBanner ();
	}

	public static void LoadInterstitialAd ()
	{
		Print ("LoadInterstitialAd");
		interstitialLoaded = true;
		controller.dispatch ("on_interstitial_ad_loaded");
	}

	/// <summary>Shows a loaded ad, which the player then closes.</summary>
	public static void ShowInterstitialAd ()
	{
		Print ("ShowInterstitialAd");
		if (!interstitialLoaded)
			return;
		interstitialLoaded = false;
		controller.dispatch ("on_interstitial_ad_opened");
		controller.dispatch ("on_interstitial_ad_closed");
	}
}
