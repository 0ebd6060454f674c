using UnityEngine;

public class LoadLevelFromSave : MonoBehaviour {
	private int LevelToLoad = 0;
	
	[Tooltip("start of the staute room to the end. (from the load order)")]
	public Vector2 StatueRoomsRange;
	
	[SpaceAttribute(10)]
	[Tooltip("If there is a save equal to. (from the load order)")]
	public int LevelNumber = 3;
	
	// Use this for initialization
	void Start () {
		// Without a saver Update would dereference it, so the component switches off before its
		// first frame.
		if(SavingScenes.Saver == null) {
			enabled = false;
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		/*Loop through the level from the end this is needed as the player can jump back and forth in levels
		need to find the guaranteed level the player has been to */
		bool FoundLevel = false;
		if(SavingScenes.Saver.LevelsCompleted != null) {
			if(SavingScenes.Saver.LevelsCompleted[LevelNumber]) {
				// Scans from the highest index down; index 0 is never checked and indices of 75 or
				// above are passed over.
				for(int i = SavingScenes.Saver.LevelsCompleted.Length - 1; i > 0; i--) {
			 		if(SavingScenes.Saver.LevelsCompleted[i] && i < 75) {
						LevelToLoad = i;
						// Both ends of the range are inclusive.
						if(LevelToLoad >= StatueRoomsRange.x && LevelToLoad <= StatueRoomsRange.y && !FoundLevel) {
							//dont allow the player to load a level that is one of the statue rooms
							LevelToLoad = SavingScenes.Saver.LastLevelOpen;
						} 
						FoundLevel = true;
			 			break;
			 		}
			 	}
				if(FoundLevel) {
					SceneLoader.LoadLevel(null, null, LevelToLoad);
					enabled = false;
				} else {
					enabled = false;
				}
			} else {
				enabled = false;
			}
		} else {
			enabled = false;
		}
	}
}
