// Stand-in for the AdMob ad plug-in (the ad network can't be reached here): it shows (prints) an interstitial
// only when one has been loaded, and then none is loaded until the next load.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;
	bool loaded;

	public static AdmobAd Instance() => instance ?? (instance = new AdmobAd());

	public void LoadInterstitialAd(bool isHidden)
	{
		loaded = true;
		Engine.Print("Ad: interstitial requested");
	}

	public void ShowInterstitialAd()
	{
		if (!loaded) return;
		loaded = false;
		Engine.Print("Ad: interstitial shown");
	}
}
