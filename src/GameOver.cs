/*
 * Shows the end-of-run screen. It reads the outcome string that gameplay stored under GameOver in
 * PlayerPrefs and picks the matching sprite for the Tag image. For every outcome except a
 * completed non-final level, Home is moved to Next's position and Next is hidden. A completion may
 * unlock the next level and also counts toward showing a rate dialog. The buttons reload gameplay
 * one build index back, or return to scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

	public GameObject removeads;
	public GameObject restart2;
	public GameObject rateUsDialog;

	public GameObject[] vehicles;

	// Use this for initialization
	void Start () 
	{
		if (PlayerPrefs.GetInt("removeads") == 1)
		{
			removeads.SetActive (false);
		}
		MoPubAds.showBanner();
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		// CarID starts at 1, as car selection saves it, so car 1 is vehicles[0].
		vehicles[PlayerPrefs.GetInt("CarID")-1].SetActive (true);
		GameStatus();

		GoogleAnalytics.instance.SendlogForView(GameAnalytics_Views._7);
	}

	//to set correct tag on game over
	void GameStatus ()
	{
		Debug.Log(PlayerPrefs.GetString("GameOver"));
		// Outcomes are tested with Contains in this order, and the first match wins. A string that
		// matches none leaves the tag and buttons as the scene has them.
		if(PlayerPrefs.GetString("GameOver").Contains("LevelComplete"))
		{
			// Unlocks only when the finished level is the newest unlocked one, so replaying an
			// older level does not skip ahead, and level 10, the last, unlocks nothing.
			if(PlayerPrefs.GetInt("LevelID") == PlayerPrefs.GetInt ("UnlockedLevel") && PlayerPrefs.GetInt("LevelID") < 10)
			{
				PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt ("UnlockedLevel")+1);
			}

			GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/LevelComplete");

			// Level 10 has no next level, so it uses the same layout as a failed run.
			if (PlayerPrefs.GetInt ("LevelID") == 10)
			{
				GameObject.Find ("Home").GetComponent<RectTransform>().position = GameObject.Find ("Next").GetComponent<RectTransform>().position;
				GameObject.Find ("Next").SetActive (false);
			}

			// Both branches amount to adding one completion to CallRU.
			if (PlayerPrefs.GetInt("CallRU") == 0)
			{
				PlayerPrefs.SetInt ("CallRU", 1);
			}
			else
			{
				PlayerPrefs.SetInt ("CallRU", PlayerPrefs.GetInt ("CallRU")+1);
			}
			
			// On the third counted completion the rate dialog may open, and CallRateUs then resets
			// the count.
			if( PlayerPrefs.GetInt("CallRU") == 3)
			{
				CallRateUs();
			}
		}
		else if (PlayerPrefs.GetString("GameOver").Contains("Time'sUp"))
		{
			GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/Time'sUp");
			GameObject.Find ("Home").GetComponent<RectTransform>().position = GameObject.Find ("Next").GetComponent<RectTransform>().position;
			GameObject.Find ("Next").SetActive (false);
			
		}
		else if (PlayerPrefs.GetString("GameOver").Contains("Crashed"))
		{
			GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/Crashed");
			GameObject.Find ("Home").GetComponent<RectTransform>().position = GameObject.Find ("Next").GetComponent<RectTransform>().position;
			GameObject.Find ("Next").SetActive (false);
		}
		else if (PlayerPrefs.GetString("GameOver").Contains("Violation1"))
		{
			// Violation tags are drawn at 1.25 scale, while the other outcome tags keep their
			// scene scale.
			GameObject.Find("Tag").GetComponent<RectTransform>().localScale = new Vector3 (1.25f, 1.25f, 1.25f);

			GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/Violation1");
			GameObject.Find ("Home").GetComponent<RectTransform>().position = GameObject.Find ("Next").GetComponent<RectTransform>().position;
			GameObject.Find ("Next").SetActive (false);
		}
		else if (PlayerPrefs.GetString("GameOver").Contains("Violation2"))
		{
			GameObject.Find("Tag").GetComponent<RectTransform>().localScale = new Vector3 (1.25f, 1.25f, 1.25f);

			GameObject.Find("Tag").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GameOver/Violation2");
			GameObject.Find ("Home").GetComponent<RectTransform>().position = GameObject.Find ("Next").GetComponent<RectTransform>().position;
			GameObject.Find ("Next").SetActive (false);
		}
	}

	//home button
	public void OnHome()
	{
		Application.LoadLevel(0);
    }

	//restart button
	public void OnRestart()
	{
		// Gameplay is the scene before this one, so Restart replays the same saved LevelID.
		Application.LoadLevel(Application.loadedLevel - 1);
    }

	//next button
	public void OnNext()
	{
		// LevelID is raised before gameplay reloads and reads it in GetSelectedLevel.
		PlayerPrefs.SetInt("LevelID",PlayerPrefs.GetInt("LevelID")+1);
		Application.LoadLevel(Application.loadedLevel - 1);
	}

	// Feedback Button
	public void OnFeedback()
	{
		AGameUtils.SendFeedbackMail();
		rateUsDialog.SetActive(false);
	}
	
	// Write Review Button
	public void OnReview()
	{
		// Setting RateUs to 1 stops CallRateUs from ever showing the dialog again.
		PlayerPrefs.SetInt ("RateUs", 1);
		rateUsDialog.SetActive(false);
		
		AGameUtils.rateUsLink ();
	}
	
	//Cross Button
	public void OnCross()
	{		
		rateUsDialog.SetActive(false);
	}

	void CallRateUs()
	{

		
		// Once RateUs is 1, CallRU is no longer reset here, so it climbs past 3 and the check in
		// GameStatus stops matching.
		if (PlayerPrefs.GetInt("RateUs") == 0)
		{
			rateUsDialog.SetActive(true);
			PlayerPrefs.SetInt ("CallRU",0);
		}
	}
}
