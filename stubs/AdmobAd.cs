// Stand-in for the AdMob ad plug-in: it prints what the game asks of it and shows no ad.
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { SmartBanner }
	public enum AdLayout { AD_BOTTOM }

	private static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd(bool show)
	{
		Debug.Log("ad: interstitial requested, show " + show);
	}

	public void LoadBannerAd(BannerAdType type, AdLayout layout)
	{
		Debug.Log("ad: banner requested, " + type + " " + layout);
	}

	public void ShowBannerAd()
	{
		Debug.Log("ad: show banner");
	}
}
