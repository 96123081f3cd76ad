/*
 * Logs each AdMob banner and interstitial event that AdmobAdAgent raises through its static
 * events, and falls back to Chartboost when an interstitial fails to load. Awake passes the static
 * _instanceFound flag and this game object to AdmobAdAgent.RetainGameObject, then creates the
 * AdMob ad instance. OnEnable subscribes each handler and OnDisable removes exactly the same
 * twelve, so the two lists must be edited together. Handlers only write to the log, and only while
 * debug is true.
 */
using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Base class for listening to AdMob events.
/// </summary>
public class AdmobAdListener : MonoBehaviour
{
	// Debug logging?
	public bool debug = true;
	
	// this object is a singleton
	private static bool _instanceFound = false;
	
	// set up our event handling
	void Awake()
	{
		// ensure persistent across scenes.
		AdmobAdAgent.RetainGameObject(ref _instanceFound, this.gameObject);
		
		// instantiate the AdMob ad...
		AdmobAd ad = AdmobAd.Instance();								
	}
	
	// register for our events
	// make sure you unregister those events too!
	void OnEnable()
	{
		// The handlers are added to static events, which hold them independently of this
		// component. Each += here needs a matching -= in OnDisable; otherwise a disabled or
		// destroyed listener would still be invoked.
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen += OnPresentScreen;
		AdmobAdAgent.OnDismissScreen += OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
		
		AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
		
		AdmobAdAgent.OnAdShown += OnAdShown;
		AdmobAdAgent.OnAdHidden += OnAdHidden;						
	}

	/// <summary>
	/// Mirrors OnEnable. An event added there but not removed here leaves a stale delegate on the
	/// agent's static events.
	/// </summary>
	void OnDisable()
	{
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
		AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
		
		AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
		
		AdmobAdAgent.OnAdShown -= OnAdShown;
		AdmobAdAgent.OnAdHidden -= OnAdHidden;				
	}
	
	// event handlers...
	void OnReceiveAd() 
	{
		// GetType returns the runtime class, so a subclass attached instead of this class logs
		// under its own name.
		if (debug) Debug.Log(this.GetType().ToString() + " - OnReceiveAd() Fired.");
	}
	
	void OnFailedToReceiveAd(string err) 
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: "+ err);	
	}
	
	void OnPresentScreen() {
	
		if (debug) Debug.Log(this.GetType().ToString() + " - OnPresentScreen() Fired.");
	}
	
	void OnDismissScreen()
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnDismissScreen() Fired.");
	}
	
	void OnLeaveApplication()
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnLeaveApplication() Fired.");
	}
	
	void OnReceiveAdInterstitial() 
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");		
	}
	
	void OnFailedToReceiveAdInterstitial(string err) 
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
		
		// When AdMob cannot deliver an interstitial, a Chartboost interstitial is requested for
		// the default location. This happens whatever the debug setting is.
		Chartboost.showInterstitial (CBLocation.Default);
	}
	
	void OnPresentScreenInterstitial()
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");				
	}
	
	void OnDismissScreenInterstitial()
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");				
	}
	
	void OnLeaveApplicationInterstitial()
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");		
	}
	
	void OnAdShown()
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnAdShown() Fired.");						
	}
	
	void OnAdHidden()
	{
		if (debug) Debug.Log(this.GetType().ToString() + " - OnAdHidden() Fired.");							
	}				
}
