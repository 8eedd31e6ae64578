/*
 * Lets the player switch between two cars shown under the main camera, spinning the shown car
 * every frame and saving the choice as CarID in PlayerPrefs for later scenes. The scenes before
 * and after are reached by build index minus or plus one.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {

	/// <summary>
	/// carID starts at 1, so car N is camera child N-1 and canvas child N+4: car 1 uses children 0
	/// and 5, car 2 uses children 1 and 6.
	/// </summary>
	int carID = 1;
	public float carRotationSpeed = 90f;

	// Use this for initialization
	void Start () 
	{
		SetDefaultCar();
		GoogleAnalytics.instance.SendlogForView(GameAnalytics_Views._2);

	}
	
	// Update is called once per frame
	void Update () 
	{
		RotateCar();
	}

	//set car view to default view
	void SetDefaultCar()
	{
		GameObject.Find("Main Camera").transform.GetChild(carID-1).gameObject.SetActive(true);
		GameObject.Find ("Canvas").transform.GetChild(carID+4).gameObject.SetActive(true);
		PlayerPrefs.SetInt("CarID", carID);
	}

	//rotate car
	void RotateCar()
	{
		GameObject.Find("Main Camera").transform.GetChild(carID-1).Rotate(0, Time.deltaTime * carRotationSpeed, 0);
	}

	//next button
	public void OnNext()
	{
		// There are only two cars, so Next works only from car 1. Going from 1 to 2 hides camera
		// child 0 and canvas child 5, then shows children 1 and 6.
		if(carID < 2)
		{
			carID++;
			GameObject.Find("Main Camera").transform.GetChild(carID-2).gameObject.SetActive(false);
			GameObject.Find ("Canvas").transform.GetChild(carID+3).gameObject.SetActive(false);
			
			GameObject.Find("Main Camera").transform.GetChild(carID-1).gameObject.SetActive(true);
			GameObject.Find ("Canvas").transform.GetChild(carID+4).gameObject.SetActive(true);
			
			PlayerPrefs.SetInt("CarID", carID);
		}
    }

	//prev button
	public void OnPrev()
	{
		if(carID > 1)
		{
			carID--;
			// After the decrement carID is the new car, so GetChild(carID) and carID+5 are the old
			// car's children. Going from 2 to 1 hides children 1 and 6, then shows children 0 and
			// 5.
			GameObject.Find("Main Camera").transform.GetChild(carID).gameObject.SetActive(false);
			GameObject.Find ("Canvas").transform.GetChild(carID+5).gameObject.SetActive(false);
			
			GameObject.Find("Main Camera").transform.GetChild(carID-1).gameObject.SetActive(true);
			GameObject.Find ("Canvas").transform.GetChild(carID+4).gameObject.SetActive(true);
			
			PlayerPrefs.SetInt("CarID", carID);
		}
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
