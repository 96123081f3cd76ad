// Stand-in for the Chartboost ad plug-in: it logs each interstitial request with its location and
// shows nothing.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() => name;
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) => Debug.Log("Chartboost: interstitial requested at " + location);
	}
}
