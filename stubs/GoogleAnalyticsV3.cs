// Stand-in for the Google Analytics plug-in's GoogleAnalyticsV3: logs each screen by printing its name.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    public string androidTrackingCode;

    void Awake() { instance = this; }

    public void LogScreen(string title) { Debug.Log("Analytics screen: " + title); }
}
