/*
 * Passed checkpoints are hidden, touching traffic ends the run as a crash, and other solid hits
 * are reported to GamePlay at most once per cooldown.
 */
using UnityEngine;

public class VehicleCollision : MonoBehaviour {

	bool collisionDetectionStart;
	bool collisionOccured;
	public GamePlay gamePlay;

	void Start(){
	
		collisionDetectionStart = false;
		// Contacts in the first half second, such as at spawn, are ignored.
		Invoke ("enableCollisionDetection", .5f);
	}

	void enableCollisionDetection(){
		collisionDetectionStart = true;
	}

	void OnTriggerEnter(Collider collider){

		// Triggers named 1st to 4th are skipped; any other trigger without a Traffic tag is
		// treated as a checkpoint and hidden along with its parent.
		if (collider.name != "1st" && collider.name != "2nd" && collider.name != "3rd" && collider.name != "4th") {
			Debug.Log ("CheckPoint");
			if(!collider.transform.tag.Contains("Traffic")){
				collider.gameObject.SetActive(false);
				collider.transform.parent.gameObject.SetActive(false);
			}

				if(collider.transform.tag.Contains("Traffic")){
					Debug.Log ("Traffic");
					PlayerPrefs.SetString("GameOver","Crashed");
					Application.LoadLevel (Application.loadedLevel + 1);
				}

		}
	}

	void OnCollisionEnter(Collision collision){
	
		if (!collisionDetectionStart)
						return;
		// After one report, further hits are ignored until collisionCoolDown runs 2 seconds later.
		if (collisionOccured)
						return;
		if (collision.gameObject.tag.Equals ("Road") || collision.gameObject.tag.Equals ("SideWalk"))
			return;
		collisionOccured = true;
		Invoke ("collisionCoolDown", 2);

		gamePlay.collisionOccured ();

		Debug.Log ("Collision Occur with "+ collision.gameObject.name);

	}

	void collisionCoolDown(){
		collisionOccured = false;
	}

}
