/*
 * Hides every ExternalInOrder object on Awake, then in Start, if the shared tracker exists, shows
 * the one at index (opened puzzle count − 1).
 */
using UnityEngine;

public class StatuePuzzleExternal : MonoBehaviour {
	StatuePuzzleTrackerScript SPTS;
	public GameObject[] ExternalInOrder;

	void Awake () {
		foreach(GameObject GO in ExternalInOrder){
			GO.SetActive(false);
		}
	}

	void Start () {
		if(StatuePuzzleTrackerScript.SPTS != null){
			SPTS = StatuePuzzleTrackerScript.SPTS;
			CurrentProgress();
		}
		print(SPTS);
	}

	  
       
	void CurrentProgress(){
		// Example: puzzles 1 and 3 opened gives Progress 1, the second object; none opened leaves
		// -1 and shows nothing.
		int Progress = -1;
		
		if(SPTS.PuzzleOpened01){
			Progress ++;
		}if(SPTS.PuzzleOpened02){
			Progress ++;
		}if(SPTS.PuzzleOpened03){
			Progress ++;
		}if(SPTS.PuzzleOpened04){
			Progress ++;
		}
		
		if(Progress >= 0){
			ExternalInOrder[Progress].SetActive(true);
		}
	}
}
