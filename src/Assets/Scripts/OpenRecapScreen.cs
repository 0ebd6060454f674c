/*
 * On its first frame, loads the recap scene when the saved completion flag at index LevelNumber is
 * set, then disables itself so the check runs only once.
 */
using UnityEngine;

public class OpenRecapScreen : MonoBehaviour {
	[SpaceAttribute(10)]
	public string RecapSceneName = "RecapScene";
	
	[Tooltip("If there is a save greater than. (from the load order)")]
	public int LevelNumber = 2;
	
	// Use this for initialization
	void Start () {
		// Without a save manager, Update never runs.
		if(SavingScenes.Saver == null) {
			enabled = false;
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(SavingScenes.Saver.LevelsCompleted != null) {
			if(SavingScenes.Saver.LevelsCompleted[LevelNumber]) {
				SceneLoader.LoadLevel(RecapSceneName, null, -1);
			}
		}
		enabled = false;
	}
}
