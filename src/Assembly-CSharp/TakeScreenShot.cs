/*
 * When ShortCut is pressed, saves a numbered PNG into the data folder at XSize times screen
 * resolution, then advances the number.
 */
using UnityEngine;

public class TakeScreenShot : MonoBehaviour {
	
	[Range(1,5)]
	public int XSize = 1;
	public string ShortCut = "P";
	public int ImageNumber = 1;

	// Update is called once per frame
	void Update () {
		if ( Input.GetKeyDown(ShortCut.ToLower()) )
		{
			Application.CaptureScreenshot (Application.dataPath + "/ScreenShot"+ImageNumber+".png", XSize);
			print(Application.dataPath + "/ScreenShot"+ImageNumber+".png" + "   Saved");
			
			ImageNumber ++;
		}
		
	
	}
}
