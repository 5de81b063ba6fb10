// Stand-in for the ad network behind the game's ad classes: a banner shown or hidden, an interstitial
// shown, a rewarded ad that plays to its end and reports so. Each prints one line.
using System;

public static class AdNetwork
{
	public static void ShowBanner() => Console.WriteLine("AdNetwork: banner shown");

	public static void HideBanner() => Console.WriteLine("AdNetwork: banner hidden");

	public static void ShowInterstitial() => Console.WriteLine("AdNetwork: interstitial shown");

	/// <summary>Plays a rewarded ad to its end, then reports it through finished.</summary>
	public static void ShowRewarded(Action finished)
	{
		Console.WriteLine("AdNetwork: rewarded ad played to its end");
		finished();
	}
}
