// Stand-in for the AdMob plug-in's AdmobAdAgent: the scene object that keeps the ad unit ids.
using UnityEngine;

public class AdmobAdAgent : MonoBehaviour
{
    public string bannerAdUnitIdAndroid;
    public string interstitialAdUnitIdAndroid;
}
