// Stand-in for the Amazon ads and AF cross-promotion plugins: each call prints a line.
using UnityEngine;

public static class AmazonAdsController
{
	public static void ShowFullscreenAds()
	{
		Host.Print("Ads: fullscreen ad");
	}
}

public static class AFServerLib
{
	public static void OpenMoreGames()
	{
		Host.Print("AFServerLib: more games");
	}
}
