/*
 * Product identity, version strings, store links, and analytics and ad-service identifiers, all
 * held as compile-time constants. The class derives from MonoBehaviour but holds only constants,
 * so they are read through the type name and need no instance. A const value is built into each
 * caller at compile time, so changing one means rebuilding every caller.
 */
using UnityEngine;

//This class contains product setup codes

public class ProductInfo : MonoBehaviour {

	public const string CompanyName = "ZenvaTia";
	public const string ProductName = "Desert War - Sniper Hitman";
	public const string BundleIdentifier = "com.ZenvaTia.DesertWar";
	public const string BundleVersion = "2.0.0";
	public const string BundleVersionCode = "2";

	public const string LinkMoreGames = "https://play.google.com/store/apps/developer?id=Game+Tap";
	public const string LinkRateUs = "https://play.google.com/store/apps/details?id=com.ZenvaTia.DesertWar";

	public const string GoogleTrackingId = "UA-XXXXXXXX-X";

	public const string AdmobBannerId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public const string AdmobInterstitialId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

	public const string AdColonyAppId = "ADCOLONY_APP_ID";
	//Watch video for bonus
	public const string AdColonyWatchVideoId = "";
	//Save me
	public const string AdColonySaveMeId = "ADCOLONY_ZONE_ID";

	//Ias setup must not overlap
	public const string IasAdUrl = "http://ias.example/ad/1.json";
	public const string IasAdUrlBackscreen = "http://ias.example/ad/23.json";
	public const string IasPackageList1 = "com.zenvatia.";
	public const string IasPackageList2 = "com.elvomex.";
}
