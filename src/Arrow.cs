using UnityEngine;

public class Arrow : MonoBehaviour {
	
	private Transform objectToLookAt;
	
	// Update is called once per frame
	void Update () 
	{
		// Aims only while a Task-tagged object exists; otherwise it keeps its last heading.
		if(GameObject.FindWithTag("Task"))
		{
			objectToLookAt = GameObject.FindWithTag("Task").transform;	
		
			transform.LookAt(objectToLookAt);
		}
		
	}
}
