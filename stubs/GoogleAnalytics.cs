// Stand-in for the analytics service: it prints the view sent.
using UnityEngine;

public enum GameAnalytics_Views { _0, _2, _6, _7 }

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void SendlogForView(GameAnalytics_Views view) { Debug.Log("Analytics: view " + view); }
}
