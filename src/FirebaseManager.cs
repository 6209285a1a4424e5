/*
 * Reports analytics events to Firebase Analytics, with one parameterless static method per event.
 * Callers invoke the method at the moment the event happens.
 */
using Firebase.Analytics;

/// <summary>
/// Analytics events: each call logs one event named after the method.
/// </summary>
public static class FirebaseManager {

	/// <summary>
	/// Each event name comes from nameof, so renaming a method changes the name sent. Firebase
	/// event names must stay within 40 characters of letters, digits and underscores, starting with
	/// a letter.
	/// </summary>
	public static void IntentBuy_15Lives_IAP () { FirebaseAnalytics.LogEvent (nameof (IntentBuy_15Lives_IAP)); }
	public static void IntentBuy_50Lives_IAP () { FirebaseAnalytics.LogEvent (nameof (IntentBuy_50Lives_IAP)); }
	public static void IntentBuy_100Lives_IAP () { FirebaseAnalytics.LogEvent (nameof (IntentBuy_100Lives_IAP)); }
	public static void IntentBuy_200k_money_IAP () { FirebaseAnalytics.LogEvent (nameof (IntentBuy_200k_money_IAP)); }
	public static void IntentBuy_NOADS_IAP () { FirebaseAnalytics.LogEvent (nameof (IntentBuy_NOADS_IAP)); }
	/// <summary>
	/// The Bought events are separate from the IntentBuy ones, so a started purchase and a
	/// completed one are logged apart.
	/// </summary>
	public static void Bought_200k_money () { FirebaseAnalytics.LogEvent (nameof (Bought_200k_money)); }
	public static void Bought_NOADS () { FirebaseAnalytics.LogEvent (nameof (Bought_NOADS)); }
	public static void PlayGenerateShield () { FirebaseAnalytics.LogEvent (nameof (PlayGenerateShield)); }
	public static void PlayGenerateMagnet () { FirebaseAnalytics.LogEvent (nameof (PlayGenerateMagnet)); }
	public static void PlayGenerateSpecialZone () { FirebaseAnalytics.LogEvent (nameof (PlayGenerateSpecialZone)); }
	public static void PlayGetShield () { FirebaseAnalytics.LogEvent (nameof (PlayGetShield)); }
	public static void PlayGetMagnet () { FirebaseAnalytics.LogEvent (nameof (PlayGetMagnet)); }
	public static void GetSpecialZone () { FirebaseAnalytics.LogEvent (nameof (GetSpecialZone)); }
	public static void PlayCrash () { FirebaseAnalytics.LogEvent (nameof (PlayCrash)); }
	public static void PlayStore_Rate () { FirebaseAnalytics.LogEvent (nameof (PlayStore_Rate)); }
	public static void FB_Like () { FirebaseAnalytics.LogEvent (nameof (FB_Like)); }
	public static void App_Share () { FirebaseAnalytics.LogEvent (nameof (App_Share)); }
}
