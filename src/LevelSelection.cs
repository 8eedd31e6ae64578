/*
 * Runs the level menu. The level buttons are named 1 to 10, and each has a lock overlay as its
 * first child. The chosen level is saved as LevelID for gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		MoPubAds.showAd(MoPubAds._interstitialOnStartId);
		SetDefaultLevel();

		GoogleAnalytics.instance.SendlogForView(GameAnalytics_Views._6);
	}

	void SetDefaultLevel()
	{
		// A stored 0 means there is no progress yet, so level 1 becomes unlocked.
		if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
		{
			PlayerPrefs.SetInt("UnlockedLevel",1);
		}
		
		for (int i = 1; i <= PlayerPrefs.GetInt("UnlockedLevel"); i++)
		{
			// Hiding the lock overlay marks levels 1 through UnlockedLevel as playable.
			// SelectLevel checks this state.
			GameObject.Find(i.ToString()).transform.GetChild(0).gameObject.SetActive(false);
		}
		PlayerPrefs.SetInt("LevelID",PlayerPrefs.GetInt("UnlockedLevel"));
		// The newest unlocked level is preselected and drawn with its _2 sprite.
		GameObject.Find (PlayerPrefs.GetInt("UnlockedLevel").ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + PlayerPrefs.GetInt("UnlockedLevel").ToString()+"_2");
	}
	
	public void SelectLevel(Button button)
	{
		if(!GameObject.Find(button.name).transform.GetChild(0).gameObject.activeSelf)
		{
			PlayerPrefs.SetInt ("LevelID", int.Parse(button.name));
			GameObject.Find(button.name).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + button.name+"_2");
			
			// Every button except the chosen one goes back to its _1 sprite. A locked button only
			// changes the preview image below.
			for (int i=1; i<=10; i++)
			{
				if(i == int.Parse(button.name))
				{
					continue;
				}
				GameObject.Find(i.ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + i.ToString()+"_1");
			}
		}

		GameObject.Find ("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/IMG_"+button.name);
	}

	//back button
	public void OnBack()
	{
		Application.LoadLevel(Application.loadedLevel - 1);
    }

	//select button
	public void OnSelect()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
