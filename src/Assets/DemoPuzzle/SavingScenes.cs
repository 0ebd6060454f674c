using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

public class SavingScenes : MonoBehaviour {
	public static SavingScenes Saver;//this is a static reference to this script, which other scripts can use

	[Header("Statue Puzzle")]
	public bool PuzzleOpened01;
	public bool PuzzleOpened02;
	public bool PuzzleOpened03;
	public bool PuzzleOpened04;
	public int LastLevelOpen;
	
	[Space(10)]
	public bool DebugMode;
	int LastLevel;

	int LevelPoolSize = 80;

	[Space(10)]
	public bool[] LevelsCompleted = new bool[100];

	void OnGUI() {
		if (DebugMode) {
			//FontSize
			GUIStyle GuiStyle = GUI.skin.GetStyle("Label");//Set Font Size
			GuiStyle.alignment = TextAnchor.UpperLeft;
			// Font size is the screen diagonal in pixels, so 1920x1080 gives about 2203.
			GuiStyle.fontSize = Mathf.RoundToInt(Vector2.Distance(new Vector2(0, 0), new Vector2(Screen.width, Screen.height)));

			//Clear Save
			if (GUI.Button (new Rect(Screen.width / 2.5f, Screen.height-Screen.height / 15-5, Screen.width / 5, Screen.height / 15),"LastLevel "+LastLevel)) {
				// The button label shows LastLevel, which is only kept up to date while DebugMode
				// is on.
				ClearSave();
				Debug.Log("### Save Cleared");
			}
		}
	}


	/// <summary>
	/// The array is sized to LevelPoolSize before LoadSave runs, because LoadSave only accepts a
	/// save whose array has this same length (80).
	/// </summary>
	void Awake () {
		//Reset the LevelsCompleted Array
		LevelsCompleted = new bool[LevelPoolSize];


		//if called SavingScenes does not exist, make it and store a reference to it because it does not already exist
		if (Saver == null) {
			//This means that it will persist between scenes
			DontDestroyOnLoad (gameObject);
			Saver = this;
			
			//Load the Save
			LoadSave ();
			Debug.Log("Save Loaded");
		}
		//If an object called SavingScenes exitsts but the script is not called Saver, destroy this copy
		else if (Saver != this) {
			Destroy (gameObject);
		}
	}
	
	
	
	
	public void SaveGame(int Level) {
		// Level must be between 0 and LevelPoolSize-1; anything else throws here, before the save
		// file is created.
		LevelsCompleted[Level]=true;//Set the Level that has just been completed

		BinaryFormatter bf = new BinaryFormatter ();//To serialize the Data
		FileStream file = File.Create(Application.persistentDataPath + "/CurrentUserProgress.dat");
		
		
		UserProgress UserInfo = new UserProgress ();//Make an instance of 'UserProgress' class
		// Both fields refer to the same array, so what gets written is the live progress.
		UserInfo.LevelsCompleted = LevelsCompleted;//Save the actual level progress from 'LevelsCompleted' which is a bool[] Array
		
		
		
		
		//Save Puzzle States
		UserInfo.PuzzleOpened01 = PuzzleOpened01;
		UserInfo.PuzzleOpened02 = PuzzleOpened02;
		UserInfo.PuzzleOpened03 = PuzzleOpened03;
		UserInfo.PuzzleOpened04 = PuzzleOpened04;
		

		// LastLevelOpen only moves for level 60 and above; lower levels keep the value it already
		// had.
		if (Level >= 60) {
			LastLevelOpen=Level;
		}
		UserInfo.LastLevelOpen = LastLevelOpen;

		bf.Serialize (file, UserInfo);//Then will give the Serialization binary formataer the 'SaveFile' called 'file', along with the data 'UserInfo'
		file.Close ();//Stop using this file once serialization has been complete
		
		//For Debugging purposes
		if (DebugMode) {
			//When the Game saves, store the latest completed level to show onscreen for debugging purposes
			for (int i = LevelsCompleted.Length-1; i > 0; i--) {	//Run through the array Backwards
				if(LevelsCompleted[i]) {							//Looking the lastest level that has been completed
					LastLevel=i;
					break;
				}
			}
		}
	}
	
	
	
	
	public void LoadSave () {
		//If the file exists, run the following script
		if (File.Exists (Application.persistentDataPath + "/CurrentUserProgress.dat")) {
			//This class translates the binary data inside the .dat file into the correct type that it was saved as.  (ie. int, float, bool etc)
			BinaryFormatter bf = new BinaryFormatter ();
			// The binder only accepts UserProgress and bool[]; any other type throws
			// SerializationException, which leaves LoadSave and Awake.
			bf.Binder = new UserProgressBinder ();

			//Opens the file and reads the data that has been stored
			FileStream file = File.Open (Application.persistentDataPath + "/CurrentUserProgress.dat", FileMode.Open);
			UserProgress UserInfo;
			try {
				UserInfo = (UserProgress)bf.Deserialize (file);
			} catch {
				file.Close ();//A refused file must not stay open, or no save can be written again
				throw;
			}


			//Only load this save if the amount of levels(spaces in the array to save trues & falses) is the same
			//ie. We don't want to run a level save that hasn't been made for x amount of levels  
			if(UserInfo.LevelsCompleted.Length==LevelsCompleted.Length) {
				//Load the levels
				LevelsCompleted = UserInfo.LevelsCompleted;

				
				//Load Puzzle States
				PuzzleOpened01 = UserInfo.PuzzleOpened01;
				PuzzleOpened02 = UserInfo.PuzzleOpened02;
				PuzzleOpened03 = UserInfo.PuzzleOpened03;
				PuzzleOpened04 = UserInfo.PuzzleOpened04;
				
				LastLevelOpen = UserInfo.LastLevelOpen;
	
				file.Close ();
			}

			//If it's not the correct amount of levels saved, clear the save and run 'SaveGame();' with no levels completed
			//ie. This will run when a new version of the game is made available with extra levels 
			else {
				// The file has to be closed first, because SaveGame calls File.Create on the same
				// path. SaveGame(0) writes the in-memory state, which is all false, and marks
				// level 0 complete.
				file.Close ();
				SaveGame(0);
			}
		}
		
		//For Debugging purposes
		if (DebugMode) {
			//When the Game saves, store the latest completed level to show onscreen for debugging purposes
			for (int i = LevelsCompleted.Length-1; i > 0; i--) {	//Run through the array Backwards
				if(LevelsCompleted[i]) {							//Looking the lastest level that has been completed
					LastLevel=i;
					break;
				}
			}
		}
	}
	
	
	
	
	public void ClearSave() {
		// With no save file, nothing is reset, not even the values in memory.
		if (File.Exists(Application.persistentDataPath + "/CurrentUserProgress.dat"))  {
			
			BinaryFormatter bf = new BinaryFormatter ();//Reset the Bianry Formatter which is used to 'Decode' or 'Translate' binary
			FileStream file = File.Create(Application.persistentDataPath + "/CurrentUserProgress.dat");//Create a new .dat file
			
			//Delete the Save
			UserProgress UserInfo = new UserProgress ();//Make a new instance of UserProgress class
			UserInfo.LevelsCompleted = new bool[LevelPoolSize];
			LevelsCompleted = new bool[LevelPoolSize];


			UserInfo.PuzzleOpened01 = false;
			UserInfo.PuzzleOpened02 = false;
			UserInfo.PuzzleOpened03 = false;
			UserInfo.PuzzleOpened04 = false;

			PuzzleOpened01 = false;
			PuzzleOpened02 = false;
			PuzzleOpened03 = false;
			PuzzleOpened04 = false;
			
			UserInfo.LastLevelOpen = 0;
			LastLevelOpen = 0;
			
			bf.Serialize (file, UserInfo);//Serialize the New UserProgress 'file'
			file.Close ();
		}
		
		//Clear the last level displayed
		if (DebugMode) {
			LastLevel = 0;
		}
	}



	//Code to run once a new scene is loaded
	void OnLevelWasLoaded()
	{
		// The loaded scene's build index is saved as completed, so every scene index must fit
		// inside LevelsCompleted.
		SaveGame(Application.loadedLevel);
		Debug.Log("### Level "+Application.loadedLevel+" Saved");
	}
}


//This class exists to save the users progress
//In order for Binary Formatter to be able to work with an instance of this class, it must be serializable (For it to be able to be saved)
[Serializable]
class UserProgress {
	//A bool array that holds which levels have been completed
	public bool[] LevelsCompleted;

	//Puzzle state
	public bool PuzzleOpened01;
	public bool PuzzleOpened02;
	public bool PuzzleOpened03;
	public bool PuzzleOpened04;

	public int LastLevelOpen;
	

}


//Only allows the types of the save file to be read back
sealed class UserProgressBinder : SerializationBinder {
	/// <summary>
	/// Only the type name is compared; assemblyName is ignored.
	/// </summary>
	public override Type BindToType(string assemblyName, string typeName) {
		if (typeName == typeof(UserProgress).FullName) {
			return typeof(UserProgress);
		}
		if (typeName == typeof(bool[]).FullName) {
			return typeof(bool[]);
		}
		throw new SerializationException("Unexpected type in save file: " + typeName);
	}
}
