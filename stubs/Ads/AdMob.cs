// Stands in for AdMobAndroid and AdMobAdPlacement, the ad plugin: each call is recorded in the stand-in's log as "ad: method(args)".
using UnityEngine;

public enum AdMobAdPlacement
{
	TopCenter
}

public static class AdMobAndroid
{
	public static void init(string publisherId)
	{
		StandIn.Record("ad: init(" + publisherId + ")");
	}

	public static void createBanner(System.Enum type, AdMobAdPlacement placement)
	{
		StandIn.Record("ad: createBanner(" + type + ", " + placement + ")");
	}

	public static void hideBanner(bool shouldHide)
	{
		StandIn.Record("ad: hideBanner(" + shouldHide + ")");
	}

	public static void destroyBanner()
	{
		StandIn.Record("ad: destroyBanner()");
	}
}
