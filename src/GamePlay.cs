/*
 * Runs a level. Start activates the car saved as CarID, aims the vehicle camera and its three
 * switch views at that car, and activates the LevelID child of Levels along with its first task.
 * Each task is a child of the level: when the current task object turns inactive, the next one is
 * shown. Finishing every task, the Time label reaching 0:00, or losing all lives stores an outcome
 * under GameOver and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour {

	public Transform[] vehicles;
	VehicleCamera vehicleCamera;
	/// <summary>
	/// Static field holding the chosen car's control, set in GetSelectedVehicle; Update reads its
	/// speed.
	/// </summary>
	public static VehicleControl vehicleControl;
	Text vehicleSpeed;

	GameObject currentLevel;
	int currentTaskIndex;

	int lifeCounter;

	void Awake()
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
	}

	// Use this for initialization
	void Start () 
	{
		// Lives start at the number of life entries in UIManager.lives.
		lifeCounter = GetComponent<UIManager>().lives.Length;	
		MoPubAds.hideBanner ();
		GetSelectedVehicle();
		GetSelectedLevel();

		GoogleAnalytics.instance.SendlogForView(GameAnalytics_Views._7);

	}
	
	void Update()
	{
		vehicleSpeed.text = vehicleControl.speed.ToString("n0") + " KM/HR";

		// Once currentTaskIndex reaches the child count, every task is done and the level ends as
		// complete.
		if(currentTaskIndex < currentLevel.transform.childCount)
		{
			EnableNextTask();
		}
		else
		{
			Debug.Log("Objective Complete");
			PlayerPrefs.SetString("GameOver","LevelComplete");
			CallGameOver();
		}

		if( GameObject.Find("Time").GetComponent<Text>().text.Contains("0:00"))
		{
			Debug.Log("Time Up");
			PlayerPrefs.SetString("GameOver","Time'sUp");
			CallGameOver();
		}
	}

	//get selected vehicle
	void GetSelectedVehicle()
	{
		vehicles [PlayerPrefs.GetInt ("CarID") - 1].gameObject.SetActive (true);

		vehicleCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<VehicleCamera> ();
		vehicleCamera.target = vehicles [PlayerPrefs.GetInt ("CarID") - 1];

		vehicleCamera.cameraSwitchView [0] = GameObject.Find ("View2").transform;
		vehicleCamera.cameraSwitchView [1] = GameObject.Find ("View3").transform;
		vehicleCamera.cameraSwitchView [2] = GameObject.Find ("View1").transform;

		vehicleControl = vehicles [PlayerPrefs.GetInt ("CarID") - 1].GetComponent<VehicleControl>();

		vehicleSpeed = GameObject.Find ("Speed").GetComponent<Text>();
	}

	void GetSelectedLevel()
	{
		currentLevel = GameObject.Find ("Levels").transform.GetChild(PlayerPrefs.GetInt ("LevelID")-1).gameObject;
		currentLevel.SetActive(true);

		currentLevel.transform.GetChild(currentTaskIndex).gameObject.SetActive(true);
	}

	void EnableNextTask()
	{
		// The loop runs once, with i equal to currentTaskIndex. For example, with 3 tasks, if task
		// 0 is inactive the index becomes 1 and child 1 is activated. When the last task ends, no
		// child is activated.
		for (int i = currentTaskIndex; i <= currentTaskIndex; i++)
		{
			if(currentTaskIndex < currentLevel.transform.childCount && !currentLevel.transform.GetChild(i).gameObject.activeSelf)
			{
				currentTaskIndex++;

				if(currentTaskIndex < currentLevel.transform.childCount)
				{
					currentLevel.transform.GetChild(i+1).gameObject.SetActive(true);
				}
			}
		}
	}

	void CallGameOver()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void collisionOccured()
	{
		// The counter is decremented before updateLives receives it, so the UI gets the remaining
		// lives.
		GetComponent<UIManager>().updateLives(lifeCounter -=1);

		if (lifeCounter == 0)
		{
			PlayerPrefs.SetString("GameOver","Crashed");
			CallGameOver();
		}
	}
}
