/*
 * Activates the trigger of the last progress entry whose level threshold is reached by the highest
 * completed level in the save.
 */
using UnityEngine;

public class RecapScreenController : MonoBehaviour {
	[System.Serializable]
	public class Sequence {
		public string Label;
		[Tooltip("If the player has played past this level (Load Order)")]
		public int LevelCompleted;
		public GameObject Trigger;
	}
	
	[SpaceAttribute(10)]
	public Sequence[] CurrentProgress;
	
	// Use this for initialization
	void Start () {
		int LastLevelPlayed = 0;
		if(SavingScenes.Saver != null && SavingScenes.Saver.LevelsCompleted != null) {
			// Stops above index 0, so LastLevelPlayed stays 0 unless a higher flag is set.
			for(int i = SavingScenes.Saver.LevelsCompleted.Length - 1; i > 0; i--) {
				if(SavingScenes.Saver.LevelsCompleted[i]) {
					LastLevelPlayed = i;
					break;
				}
			}
			// Searched from the end, so with ascending thresholds 0, 5, 10 and last level 7, the
			// entry with threshold 5 fires.
			for(int i = CurrentProgress.Length - 1; i >= 0; i--) {
				if(LastLevelPlayed >= CurrentProgress[i].LevelCompleted) {
					CurrentProgress[i].Trigger.SetActive(true);
					break;
				}
			}
			enabled = false;
		} else {
			Debug.LogError("Saving Manager is missing, can not continue");
			enabled = false;
		}
	}
}
