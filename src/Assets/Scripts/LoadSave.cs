using UnityEngine;

public class LoadSave : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Waits frame by frame until the saver exists, then loads the save exactly once.
		if(SavingScenes.Saver == null) {
			return;
		}
		Debug.Log("Save File - Progress Loaded");
		SavingScenes.Saver.LoadSave();
		enabled = false;
	}
}
