// Stand-in for the Google Analytics plug-in: it logs each screen name and sends nothing.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title) => Debug.Log("GoogleAnalyticsV3: screen " + title);
}
