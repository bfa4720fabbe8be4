// Stand-in for the ad network: prints each ad instead of showing it, and a video ad counts as watched to
// the end.
using System;
using UnityEngine;

public class GlobalAdManager : CustomUnitySingletonPersistent<GlobalAdManager>
{
	public void showInterstitialAds(int index)
	{
		Debug.Log("Interstitial ad " + index);
	}

	public void showVideoAds(Action onWatched)
	{
		Debug.Log("Video ad");
		onWatched();
	}
}
