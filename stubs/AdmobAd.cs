// Stand-in for the AdMob plug-in's AdmobAd: no ad network here, so no interstitial is ever loaded by it.
using UnityEngine;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() { return instance; }

    /// <summary>There is no ad network to ask, so no ad is found and none is reported loaded.</summary>
    public void LoadInterstitialAd(bool isHidden) { }

    public void ShowInterstitialAd() { Debug.Log("AdmobAd: showing an interstitial ad"); }
}
