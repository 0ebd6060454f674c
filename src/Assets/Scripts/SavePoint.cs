/*
 * On start, saves progress under the current scene's build index, once.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Debug.Log("Save File - Progress Saved");
		SavingScenes.Saver.SaveGame(Application.loadedLevel);
		enabled = false;
	}
}
