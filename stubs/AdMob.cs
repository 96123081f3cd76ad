// Stand-in for the AdMob ad plug-in (AdmobAd, AdmobAdAgent): it shows no ads and calls no network.
// The phone's SDK fires AdmobAdAgent's events; here the host fires them with Raise.
using System;
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;

	public static AdmobAd Instance() => instance ?? (instance = new AdmobAd());
}

public static class AdmobAdAgent
{
	public static event Action OnReceiveAd;
	public static event Action<string> OnFailedToReceiveAd;
	public static event Action OnPresentScreen;
	public static event Action OnDismissScreen;
	public static event Action OnLeaveApplication;
	public static event Action OnReceiveAdInterstitial;
	public static event Action<string> OnFailedToReceiveAdInterstitial;
	public static event Action OnPresentScreenInterstitial;
	public static event Action OnDismissScreenInterstitial;
	public static event Action OnLeaveApplicationInterstitial;
	public static event Action OnAdShown;
	public static event Action OnAdHidden;

	/// <summary>Keeps the first listener's object across scene loads and destroys a later duplicate.</summary>
	public static void RetainGameObject(ref bool instanceFound, GameObject gameObject)
	{
		if (instanceFound)
		{
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
		instanceFound = true;
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	/// <summary>Fires the event of that name, with the text if it takes one; false if there is no such event.</summary>
	public static bool Raise(string eventName, string text)
	{
		var field = typeof(AdmobAdAgent).GetField(eventName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
		if (field == null || !typeof(Delegate).IsAssignableFrom(field.FieldType)) return false;
		var handlers = (Delegate)field.GetValue(null);
		handlers?.DynamicInvoke(field.FieldType == typeof(Action) ? null : new object[] { text });
		return true;
	}
}
