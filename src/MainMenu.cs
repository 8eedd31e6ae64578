/*
 * Main menu: sets up the banner, loads the start ad, hides remove-ads when its flag is 1, and
 * offers play, more apps and an exit dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject exitDialog;
	public GameObject removeads;

	void Awake()
	{
		MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
	}

	// Use this for initialization
	void Start () 
	{
		if (PlayerPrefs.GetInt("removeads") == 1)
		{
			removeads.SetActive (false);
		}

		GoogleAnalytics.instance.SendlogForView(GameAnalytics_Views._0);
	}

	//back button clicked
	void Update () 
	{
		// Escape opens the exit dialog only while it is closed, showing an ad and pausing time.
		// OnNo restores timeScale to 1.
		if ((Input.GetKeyUp(KeyCode.Escape)) && !exitDialog.activeSelf)
		{
			MoPubAds.showAd(MoPubAds._interstitialOnStartId);
			exitDialog.SetActive(true);
			Time.timeScale = 0;
		}
	}

	//start game
	public void OnPlay()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	public void OnMoreApps()
	{
		
		AGameUtils.moreAppsLink ();
		
	}

	//yes button
	public void OnYes()
	{
		Application.Quit();
	}

	//no button
	public void OnNo()
	{
		exitDialog.SetActive(false);
		Time.timeScale = 1;
	}
}
