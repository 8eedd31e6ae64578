/*
 * Works out which turn the car made from the order in which it enters two numbered trigger cubes.
 * The run ends with a violation when that turn differs from UIManager.turn.
 */
using UnityEngine;

public class VehicleIndicator : MonoBehaviour {

	/// <summary>
	/// Tags of the first and second cube entered, with 0 meaning empty; cube tags must parse as
	/// integers.
	/// </summary>
	int[] cubeIds=new int[2]{0,0};

	void OnTriggerEnter(Collider collider){
	
		if (!collider.transform.parent.tag.Contains ("Task")) {
		
			if(cubeIds[0]==0){
				cubeIds[0]=int.Parse(collider.tag);
			}else if(cubeIds[1]==0){
				cubeIds[1]=int.Parse(collider.tag);
			}

			// With only one cube recorded, Turn returns Straight. Example: cubes 1 then 3 give
			// Right, which fails unless turn is Right.
			if(!(UIManager.turn.Contains(Turn())) && !Turn().Contains("Straight")){
				PlayerPrefs.SetString("GameOver","Violation1");
				Application.LoadLevel (Application.loadedLevel + 1);
			}

		}

	}

	void OnTriggerExit(Collider collider){
	
		if (!collider.transform.parent.tag.Contains ("Task")) {

			// Clears only once both slots are filled, so leaving the first cube keeps its id for
			// the pair.
			if(cubeIds[0]!=0 && cubeIds[1]!=0){
				cubeIds[0]=0;
				cubeIds[1]=0;
			}
			
		}
	}

	string Turn(){
	
		//For Right Turn
		if (cubeIds [0] == 1 && cubeIds [1] == 3 || cubeIds [0] == 2 && cubeIds [1] == 4 || cubeIds [0] == 3 && cubeIds [1] == 2 || cubeIds [0] == 4 && cubeIds [1] == 1) {
		
			return "Right";
		}

		//For Left Turn
		if (cubeIds [0] == 3 && cubeIds [1] == 1 || cubeIds [0] == 4 && cubeIds [1] == 2 || cubeIds [0] == 2 && cubeIds [1] == 3 || cubeIds [0] == 1 && cubeIds [1] == 4) {
			
			return "Left";
		}

		return "Straight";
	}
}
