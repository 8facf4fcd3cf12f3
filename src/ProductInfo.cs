/*
 * App identity, store links, and analytics and ad network identifiers, kept as compile-time
 * constants. Because they are const, code that uses them copies the values when it is built, so
 * changing one means rebuilding the code that depends on it.
 */
using UnityEngine;

public class ProductInfo 
{
	public const string CompanyName                    			= "ElvoMex";
	// Product Name, including our specific word
	public const string ProductName = "Police Chase Extreme Driving";
	// Bundle identifier
	public const string BundleIdentifier = "com.ElvoMex.PoliceChaseExtremeDriving";
	// Bundle Name (include store name and version) 
	public const string BundleVersionAndStore = "version:1.0,store:google";
	// Version
	public const string BundleVersion = "1.0.0";
	// Bundle Version Code
	public const string BundleVersionCode = "1";

	// Store links
	public const string LinkMoreGames = "https://play.google.com/store/apps/developer?id=Best+Free+Games.";
	/// <summary>
	/// The id at the end of this link repeats BundleIdentifier as a separate literal, so the two
	/// must be edited together.
	/// </summary>
	public const string LinkRateUs = "https://play.google.com/store/apps/details?id=com.ElvoMex.PoliceChaseExtremeDriving";

	// Analytics
	public const string GoogleTrackingId = "UA-XXXXXXXX-XX";

	// Admob
	public const string AdmobBannerId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public const string AdmobInterstitialId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

	// AdColony
	public const string AdColonyAppId = "ADCOLONY_APP_ID";
	public const string AdColonyWatchVideoId = "ADCOLONY_ZONE_ID";
	/// <summary>
	/// Holds the same value as AdColonyWatchVideoId.
	/// </summary>
	public const string AdColonySaveMeId = "ADCOLONY_ZONE_ID";

	// In-house ads
	public const string IasAdUrl = "http://adserver.example/ad/3.json";
	public const string IasAdUrlBackscreen = "http://adserver.example/ad/2.json";
	public const string IasPackageList1 = "com.elvomex.";
	public const string IasPackageList2 = "com.zenvatia.";
	
}
