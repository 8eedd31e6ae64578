/*
 * Runs the driving HUD: it turns throttle, brake, clutch, gear and indicator presses into static
 * fields and vehicle gear shifts, and it walks level 1 through a step-by-step hint tutorial. The
 * button handlers share the clutch, gear and indicator flags, and a gear change only goes through
 * while the clutch is engaged, after which the clutch releases itself. Switching on an indicator
 * starts repeating invokes that blink its lamp and count down a turn timer, and the run ends if
 * that timer expires. Pause, resume, home and restart set Time.timeScale and load scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	/// <summary>
	/// Throttle input: 1 in a forward gear, -1 in reverse, 0 once released.
	/// </summary>
	public static float race;
	public static bool brake;
	private bool clutch;
	private bool rightIndicator;
	private bool leftIndicator;
	/// <summary>
	/// Seconds left to finish a signalled turn; set to 15 whenever an indicator is switched on and
	/// lowered once per second by WaitForTurn.
	/// </summary>
	private float turnTimer=15;
	/// <summary>
	/// -1 is neutral, 0 is reverse and positive values are forward gears; -1 is also the value at
	/// the start of a run.
	/// </summary>
	public static int gear=-1;
	/// <summary>
	/// Indicator state, one of Straight, Left or Right; VehicleIndicator compares it with the turn
	/// the car actually makes.
	/// </summary>
	public static string turn="Straight";
	public GameObject pauseDialog;
	public GameObject hintDialog;
	public GameObject objectiveDialog;
	public static bool cameraPressed;
	/// <summary>
	/// Set when the level 1 tutorial reaches its last hint; every tutorial branch tests it first,
	/// so the tutorial runs at most once per scene load.
	/// </summary>
	private bool isTutorialComplete;

	public Text lifeCounter;
	public GameObject[] lives;

	public GameObject[] backViewMirrors;

	// Use this for initialization
	void Start () {
	
		// Static fields keep their values across scene loads, so without this reset a restart or
		// the next level would begin with the previous run's gear, throttle and indicator.
		ResetStaticVariables ();

		ShowObjective (PlayerPrefs.GetInt ("LevelID"));
	}
	
	// Update is called once per frame
	void Update () {
	
		// Any left click or tap closes the hint and hides the marker under IndicatorL, which is
		// the last tutorial marker shown.
		if (Input.GetMouseButtonDown (0)) {
		
			hintDialog.SetActive(false);
			if(GameObject.Find("IndicatorL")){
				GameObject.Find("IndicatorL").transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}

	public void OnRacePressed(){
	
		// While the clutch is held, throttle is refused and race keeps its previous value.
		if (!clutch) {
				// Forward gears give race 1 and reverse gives -1; neutral (-1) gives no throttle
				// and only shows a hint.
				if(gear>0){
					race=1;
				}else if(gear==0){
					race=-1;
				}else{
					// GameObject.Find returns only active objects, so this hint is suppressed
					// while an active object named Arrow exists.
					if(!GameObject.Find("Arrow"))
						ShowHint("PLEASE SHIFT GEAR TO ACCELERATE.");
				}


		} else {
			
				if(!GameObject.Find("Arrow"))
					ShowHint("PLEASE RELEASE CLUTCH TO ACCELERATE.");
		
		}
	}

	public void OnRaceReleased(){
	
		race = 0;
		// Last tutorial step: it fires only while the Race marker is showing, then points to the
		// left indicator and ends the tutorial.
		if(!isTutorialComplete)
		if (PlayerPrefs.GetInt ("LevelID") == 1)
		if (GameObject.Find ("Race").transform.GetChild (0).gameObject.activeSelf) {
			GameObject.Find("Race").transform.GetChild (0).gameObject.SetActive(false);
			ShowHint ("USE INDICATORS TO TURN LEFT OR RIGHT.");
			GameObject.Find("IndicatorL").transform.GetChild (0).gameObject.SetActive(true);
			isTutorialComplete=true;
		}
	}

	public void OnBrakePressed(){
	
		brake = true;

	}

	public void OnBrakeReleased(){
	
		brake=false;

	}

	public void OnClutchClicked(){
		
		clutch = !clutch;

		if (clutch) {
		
			GameObject.Find ("Clutch").GetComponent<Image> ().sprite=Resources.Load<Sprite> ("2D/GamePlay/Clutch2");

			if(!isTutorialComplete)
			if(PlayerPrefs.GetInt("LevelID")==1){
				GameObject.Find("Clutch").transform.GetChild(0).gameObject.SetActive(false);
				// The shift hint appears only while neither the Race nor the Camera marker is
				// active, so pressing the clutch again later does not send the tutorial back a
				// step.
				if(!GameObject.Find("Race").transform.GetChild(0).gameObject.activeSelf)
				if(!GameObject.Find("Camera").transform.GetChild(0).gameObject.activeSelf){
				ShowHint("PLEASE SHIFT GEAR.");
				GameObject.Find("Gear").transform.GetChild(0).gameObject.SetActive(true);
				}
			}

		} else {

			GameObject.Find ("Clutch").GetComponent<Image> ().sprite=Resources.Load<Sprite> ("2D/GamePlay/Clutch1");

			if(!isTutorialComplete)
			if(PlayerPrefs.GetInt("LevelID")==1){
				GameObject.Find("Clutch").transform.GetChild(0).gameObject.SetActive(false);
				// The camera hint appears only when the Gear marker is not active, so releasing
				// the clutch by hand while the shift step is pending keeps that step.
				if(!GameObject.Find("Gear").transform.GetChild(0).gameObject.activeSelf){
					ShowHint("NOW PRESS CAMERA TO SWITCH CAMERA.");
					GameObject.Find("Camera").transform.GetChild(0).gameObject.SetActive(true);
				}
			}

		}
	}

	public void OnGearPressed(Button button){
	
		if (clutch) {
			
			// Gear buttons are named by number: name 7 maps to reverse (0, and the mirror is
			// shown) and name 6 to neutral (-1), while other numbers are the gear itself. A name
			// that is not numeric throws FormatException.
			int gearNo=int.Parse(button.name);

			// Hide the mirror for every gear first, so it stays visible only in reverse.
			showBackViewMirror(false);

			if(gearNo==7){
				gearNo=0;
				showBackViewMirror(true);
			}
			if(gearNo==6){
				gearNo=-1;

			}

			// The shift direction comes from the mapped numbers. From gear 2, pressing button 7
			// gives 0 < 2, so ShiftDown is called once even though several gears are skipped.
			if(gearNo>gear){	//UP
				gear=gearNo;

				GamePlay.vehicleControl.ShiftUp();


			}else if(gearNo<gear){	//DOWN
				gear=gearNo;
				GamePlay.vehicleControl.ShiftDown();
			}else{		//SAME
				gear=gearNo;
			}

			GameObject.Find("Gear"+button.name).GetComponent<Image>().color=Color.white;
			// Only the pressed button stays highlighted: Gear<name> turns white and every other
			// Gear1..Gear7 image becomes fully transparent. A digit found in the button name skips
			// that index.
			for(int i=1;i<=7;i++){
				if(button.name.Contains(i.ToString()))
					continue;
				GameObject.Find("Gear"+i.ToString()).GetComponent<Image>().color=new Color(0,0,0,.0f);
			}

			if(!isTutorialComplete)
			if(PlayerPrefs.GetInt("LevelID")==1){
				GameObject.Find("Gear").transform.GetChild(0).gameObject.SetActive(false);
				ShowHint("NOW PRESS CAMERA TO SWITCH CAMERA.");
				GameObject.Find("Camera").transform.GetChild(0).gameObject.SetActive(true);
			}

			// A completed shift releases the clutch directly rather than through OnClutchClicked,
			// so that method's tutorial branch does not run.
			clutch = !clutch;
			GameObject.Find ("Clutch").GetComponent<Image> ().sprite=Resources.Load<Sprite> ("2D/GamePlay/Clutch1");
		
		
		}else{
			if(!GameObject.Find("Arrow"))
				ShowHint("PLEASE PRESS CLUTCH TO SWITCH GEAR.");
		}
	}

	public void OnRightIndicatorClicked(){
	
		// The indicators exclude each other: switching one on turns the other off and cancels its
		// invokes before new ones start.
		rightIndicator = !rightIndicator;
		if (rightIndicator) {
		

			turn="Right";
			GameObject.Find ("IndicatorR").GetComponent<Image> ().sprite=Resources.Load<Sprite> ("2D/GamePlay/RightIndicator2");
			GameObject.Find("IndicatorLights").transform.GetChild(1).gameObject.SetActive(true);

			if(leftIndicator){
				GameObject.Find ("IndicatorL").GetComponent<Image> ().sprite=Resources.Load<Sprite> ("2D/GamePlay/LeftIndicator1");
				GameObject.Find("IndicatorLights").transform.GetChild(0).gameObject.SetActive(false);
				leftIndicator=!leftIndicator;
				CancelInvoke("WaitForTurn");
				CancelInvoke("IndicatorAnimation");
			}

			// The countdown makes 15 one-second ticks after a 1 s delay, so the turn must be
			// finished within about 15 seconds. The lamp starts blinking at once, every half
			// second.
			turnTimer=15;
			InvokeRepeating("WaitForTurn",1,1);
			InvokeRepeating("IndicatorAnimation",0,.5f);


		} else {


			// Switching off returns turn to Straight and stops both the countdown and the
			// blinking.
			turn="Straight";
			GameObject.Find ("IndicatorR").GetComponent<Image> ().sprite=Resources.Load<Sprite> ("2D/GamePlay/RightIndicator1");
			GameObject.Find("IndicatorLights").transform.GetChild(1).gameObject.SetActive(false);
			
			CancelInvoke("WaitForTurn");
			CancelInvoke("IndicatorAnimation");
		}
	}

	public void OnLeftIndicatorClicked(){
		
		// Mirrors OnRightIndicatorClicked, with child 0 of IndicatorLights as the left lamp.
		leftIndicator = !leftIndicator;
		if (leftIndicator) {


			GameObject.Find ("IndicatorL").GetComponent<Image> ().sprite=Resources.Load<Sprite> ("2D/GamePlay/LeftIndicator2");
			GameObject.Find("IndicatorLights").transform.GetChild(0).gameObject.SetActive(true);
			turn="Left";
			if(rightIndicator){
				GameObject.Find ("IndicatorR").GetComponent<Image> ().sprite=Resources.Load<Sprite> ("2D/GamePlay/RightIndicator1");
				GameObject.Find("IndicatorLights").transform.GetChild(1).gameObject.SetActive(false);
				rightIndicator=!rightIndicator;
				CancelInvoke("WaitForTurn");
				CancelInvoke("IndicatorAnimation");
			}

			turnTimer=15;
			InvokeRepeating("WaitForTurn",1,1);
			InvokeRepeating("IndicatorAnimation",0,.5f);


		} else {


			turn="Straight";
			GameObject.Find ("IndicatorL").GetComponent<Image> ().sprite=Resources.Load<Sprite> ("2D/GamePlay/LeftIndicator1");
			GameObject.Find("IndicatorLights").transform.GetChild(0).gameObject.SetActive(false);
			
			CancelInvoke("WaitForTurn");
			CancelInvoke("IndicatorAnimation");
		}
	}

	void WaitForTurn(){
		// Starting from 15, the 15th call reaches 0; it stores Violation2 as the game-over reason
		// and loads the scene after the current one.
		turnTimer--;

		if (turnTimer == 0) {
			CancelInvoke("WaitForTurn");
			PlayerPrefs.SetString("GameOver","Violation2");
			Application.LoadLevel (Application.loadedLevel + 1);
		}
	}

	public void OnPause(){

		pauseDialog.SetActive (true);
		// A timeScale of 0 freezes physics and timed invokes; OnResume, OnHome and OnRestart set
		// it back to 1.
		Time.timeScale = 0;

	}

	public void OnCamera(){
		cameraPressed = true;
		if(!isTutorialComplete)
		if (PlayerPrefs.GetInt ("LevelID") == 1)
		if (GameObject.Find ("Camera").transform.GetChild (0).gameObject.activeSelf) {
			GameObject.Find("Camera").transform.GetChild (0).gameObject.SetActive(false);
			ShowHint ("NOW PRESS RACE AND USE TILT TO STEER.");
			GameObject.Find("Race").transform.GetChild (0).gameObject.SetActive(true);
		}
	}

	public void OnHome(){
		// Shows an interstitial ad before loading scene 0.
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		Application.LoadLevel (0);
		Time.timeScale = 1;
	}

	public void OnResume(){
		pauseDialog.SetActive (false);
		Time.timeScale = 1;

	}

	public void OnRestart(){
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1;

	}

	void ShowObjective(int levelID){

		// Level ids 1 to 10 each have a text; any other id leaves the dialog text unchanged.
		switch (levelID) {
		case 1:{
			objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE CAR TO THE PARKING SPOT WHILE FOLLOWING ALL TRAFFIC LAWS.";
			break;
		}case 2:{
			objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE CAR TO RESTAURANT AND THEN DRIVE TO PARKING SPOT.";
			break;

			}case 3:{
				objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE CAR TO REPAIR SHOP AND THEN DRIVE TO PARKING SPOT.";
				break;
				
			}case 4:{
				objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE CAR TO REFUEL STATION AND THEN DRIVE TO OFFICE BUILDING.";
				break;
				
			}case 5:{
				objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE CAR TO SHOPPING MALL AND THEN DRIVE TO PARKING SPOT.";
				break;
				
			}case 6:{
				objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE CAR TO RESTAURANT, THEN DRIVE TO OFFICE BUILDING AND THEN DRIVE TO PARKING SPOT.";
				break;
				
			}case 7:{
				objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE CAR TO REFUEL STATION, THEN DRIVE TO SHOPPING MALL AND THEN PARK AT PARKING SPOT.";
				break;
				
			}case 8:{
				objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE CAR TO REPAIR SHOP, THEN DRIVE TO OFFICE BUILDING AND THEN DRIVE TO REPAIR SHOP AGAIN.";
				break;
				
			}case 9:{
				objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE CAR TO SHOPPING MALL, THEN DRIVE TO REFUEL STATION AND THEN DRIVE TO PARKING SPOT.";
				break;
				
			}case 10:{
				objectiveDialog.transform.GetChild(0).GetComponent<Text>().text="DRIVE TO OFFICE BUILDING, THEN DRIVE TO REFUEL STATION, THEN DRIVE TO REPAIR SHOP. AND THEN PARK AT PARKING SPOT.";
				break;
				
			}
		}

	}

	public void OnObjectiveOK(){
		// Closes the parent of whichever active object is named OK, which is the dialog currently
		// showing its OK button. Then it enables Canvas children 1 to 6 and starts the level
		// timer.
		GameObject.Find ("OK").transform.parent.gameObject.SetActive (false);
		for (int i=1; i<=6; i++) {
			GameObject.Find("Canvas").transform.GetChild(i).gameObject.SetActive(true);		
		}
		if(!isTutorialComplete)
		if (PlayerPrefs.GetInt ("LevelID") == 1) {
			ShowHint ("PLEASE PRESS CLUTCH.");
			GameObject.Find ("Clutch").transform.GetChild (0).gameObject.SetActive (true);		
		}
		GetComponent<TimeCounter> ().startTimer ();

	}

	void ShowHint(string hintText){

		hintDialog.SetActive (true);
		hintDialog.transform.GetChild (0).GetComponent<Text> ().text = hintText;


	}

	public void OnHintOK(){
		// Uses the same OK lookup, so it closes whichever dialog has an active OK button.
		GameObject.Find ("OK").transform.parent.gameObject.SetActive (false);
		GameObject.Find("IndicatorL").transform.GetChild (0).gameObject.SetActive(false);
	}

	void ResetStaticVariables(){
	
		race = 0;
		brake = false;
		gear = -1;
		turn = "Straight";
		cameraPressed = false;
	}

	void IndicatorAnimation(){
	
		// Each call flips the lamp of the indicator that is on; at 0.5 s intervals the lamp
		// changes state twice a second.
		if (leftIndicator) {
			GameObject.Find ("IndicatorLights").transform.GetChild (0).gameObject.SetActive (!GameObject.Find ("IndicatorLights").transform.GetChild (0).gameObject.activeSelf);
		}

		if (rightIndicator) {
			GameObject.Find ("IndicatorLights").transform.GetChild (1).gameObject.SetActive (!GameObject.Find ("IndicatorLights").transform.GetChild (1).gameObject.activeSelf);
		}
	
	}

	public void updateLives(int livesLeft){
		// Indexed by the remaining count: with 2 lives left, lives[2] is hidden.
		lives [livesLeft].SetActive (false);
	}

	void showBackViewMirror(bool enable){
		// CarID is 1-based: car 1 uses backViewMirrors[0].
		backViewMirrors [PlayerPrefs.GetInt ("CarID") - 1].SetActive (enable);
	}

}
