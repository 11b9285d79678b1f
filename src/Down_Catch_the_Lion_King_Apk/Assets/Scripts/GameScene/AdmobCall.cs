using UnityEngine;

public class AdmobCall : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
        // The banner is loaded before it is shown, so it exists when ShowBannerAd runs.
        AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner,AdmobAd.AdLayout.AD_BOTTOM);
        AdmobAd.Instance().ShowBannerAd();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
