// Stand-in for the AdColony video-ad SDK: no ad network here, so no rewarded video is ever available.
using System;

public static class AdColony
{
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;

    public static string AppId { get; private set; }
    public static string[] ZoneIds { get; private set; }

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        AppId = appId;
        ZoneIds = zoneIds;
    }

    public static bool IsV4VCAvailable(string zoneId) { return false; }

    public static bool OfferV4VC(bool postPopup, string zoneId) { return IsV4VCAvailable(zoneId); }

    public static bool ShowV4VC(bool postPopup, string zoneId) { return IsV4VCAvailable(zoneId); }
}
