// Stand-in for the prime31 AdMob plug-in for Android (AdMobAndroid and its enums) and for the
// enum of the Tapjoy plug-in that the game's Tapjoy callbacks take, written from the game's callers.
// There is no ad network: each call prints `[ad] CALL(ARGS)` and the banner's state is kept. As in
// the plug-in, the calls do nothing off Android.
using System;
using UnityEngine;

public enum AdMobAdPlacement
{
	BottomCenter
}

public enum AdMobAndroidAd
{
	smartBanner
}

public class AdMobAndroid
{
	public static string publisherId;
	public static bool bannerMade;
	public static bool bannerHidden;

	static bool OnAndroid(string call)
	{
		if (Application.platform != RuntimePlatform.Android) return false;
		Engine.Print("[ad] " + call);
		return true;
	}

	public static void init(string publisherId)
	{
		if (OnAndroid("init(" + publisherId + ")")) AdMobAndroid.publisherId = publisherId;
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		if (!OnAndroid("createBanner(" + type + ", " + placement + ")")) return;
		bannerMade = true;
		bannerHidden = false;
	}

	public static void destroyBanner()
	{
		if (!OnAndroid("destroyBanner()")) return;
		bannerMade = false;
		bannerHidden = false;
	}

	public static void hideBanner(bool shouldHide)
	{
		if (OnAndroid("hideBanner(" + shouldHide + ")")) bannerHidden = shouldHide;
	}

	public static void refreshAd()
	{
		OnAndroid("refreshAd()");
	}
}

// The Tapjoy plug-in's view types (the game only prints them).
public enum TapjoyViewType
{
	OFFERWALL,
	FULL_SCREEN_AD,
	DAILY_REWARD_AD,
	VIDEO_AD
}
