/*
 * Draws a debug overlay that persists across scenes: the current scene name, a red loading status,
 * buttons that load the previous, next or sixth-next scene by build index, and a hold button for
 * 8x time. IsWorking blocks further loads until OnLevelWasLoaded clears it and looks up the camera
 * named Camera3D again.
 */
using UnityEngine;

public class PrintCurrentScene : MonoBehaviour
{
	private float Wait;
	private Camera MainCam;
	
	private bool IsWorking;
	private string Loading;

    void Start()
    {
		// Kept alive through scene loads so the overlay and its load lock carry over.
		DontDestroyOnLoad(gameObject);
    }

	void FindCamera ()
	{
		MainCam = GameObject.Find("Camera3D").GetComponent<Camera>();
	}

	void OnLevelWasLoaded()
	{
		FindCamera();
		IsWorking = false;
		// A new scene clears the pending-load lock and replaces the status text.
		Loading = " ";
	}
        
	void Update ()
	{
		// Gets camera
		if(MainCam == null)
		{
			FindCamera();
			return;
		}
	}

    void OnGUI()
    {
		// Creates a style for our GUI objects
		GUIStyle BigL = GUI.skin.GetStyle("Label");
		BigL.alignment = TextAnchor.UpperLeft;
		// Font size follows the screen diagonal: 1920x1080 gives about 2203 / 90, rounded to 24.
		BigL.fontSize = Mathf.RoundToInt(Vector2.Distance(new Vector2(0,0), new Vector2(Screen.width,Screen.height))/90);

		// Title
		GUI.Label(new Rect(10,10,200,50),"" + Application.loadedLevelName, BigL);
		GUI.Label(new Rect(Screen.width/2 - 30,10,200,50),"<color=red>" + Loading  + "</color>", BigL);

        // This is usefull for before build testing!

        // Previous scene
        if (GUI.Button(new Rect(5, Screen.height - (Screen.height / 15) - 5, Screen.width / 15, Screen.height / 15), "<<"))
        {
		    // Presses count only with at most one touch or while the mouse is held.
		    if(Input.touchCount <= 1 || Input.GetMouseButton(0))
		    {
			    // Index 0 has no previous scene to load.
			    if(!IsWorking && Application.loadedLevel > 0)
			    {
    				Application.LoadLevelAsync(Application.loadedLevel - 1);
					Loading = "Loading";
					IsWorking = true;
			    }
		    }
		}

        // Time scale returns to normal on every GUI pass unless the hold button raises it.
        Time.timeScale = 1;
		// Go forward a scene, speed up time speed
		while(GUI.RepeatButton(new Rect(Screen.width - (Screen.width / 15) - 5, 5, Screen.width / 15, Screen.height / 15), "x8"))
		  {
			if(!IsWorking)
			{
				Time.timeScale = 8;
			}
		}

        // Next scene
        if (GUI.Button(new Rect(Screen.width - (Screen.width / 15) - 5, Screen.height - (Screen.height / 15) - 5, Screen.width / 15, Screen.height / 15), ">>"))
        {
		    if(Input.touchCount <= 1 || Input.GetMouseButton(0))
		    {
			    if(!IsWorking)
			    {
				    AsyncOperation NextScene = Application.LoadLevelAsync(Application.loadedLevel + 1);

				    // A null operation leaves IsWorking false, so another press can try again.
				    if(NextScene == null)
				    {
					    Loading = "Level Not Found";
					    return;
				    }
				    else
				    {
					    Loading = "Loading";
					    IsWorking = true;
				    }
			    }
		    }
	    }

		// Loads a character select level, quickly
        if (GUI.Button(new Rect(Screen.width - (Screen.width / 15) - 5, Screen.height - (Screen.height / 15) - (Screen.height / 15) - 10, Screen.width / 15, Screen.height / 15), ">>>>"))
        {
		    if(Input.touchCount <= 1 || Input.GetMouseButton(0))
		    {
			    if(!IsWorking)
			    {
				    // Jumps six build indices ahead.
				    AsyncOperation NextScene = Application.LoadLevelAsync(Application.loadedLevel + 6);

				    if(NextScene == null)
				    {
					    Loading = "Level Not Found";
					    return;
				    }
				    else
				    {
					    Loading = "Loading";
					    IsWorking = true;
				    }
			    }
		    }
        }
    }
}
