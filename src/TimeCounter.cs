using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour {

	// Seconds for the level; under ten minutes, since GamePlay reads "0:00" in the text as time up.
	public float levelTime = 300;
	bool timerStarted;
	Text timeText;

	// Use this for initialization
	void Start () 
	{
		timeText = GameObject.Find("Time").GetComponent<Text>();
		ShowTime();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Scaled time, so a paused game stops the timer.
		if(timerStarted && levelTime > 0)
		{
			levelTime = Mathf.Max(levelTime - Time.deltaTime, 0);
			ShowTime();
		}
	}

	public void startTimer()
	{
		timerStarted = true;
	}

	//show time left as m:ss
	void ShowTime()
	{
		int seconds = Mathf.CeilToInt(levelTime);
		timeText.text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
	}
}
