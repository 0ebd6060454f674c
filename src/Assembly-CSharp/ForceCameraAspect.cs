/*
 * Keeps one instance alive across scenes and stops the screen from sleeping. At startup and after
 * each load, it letterboxes or pillarboxes the Camera3D camera to Width:Height.
 */
using UnityEngine;

public class ForceCameraAspect : MonoBehaviour {	
	
	public static ForceCameraAspect BlackBoarder;
	
	private UnityEngine.Camera MainCamera;
	
	public float Width = 16;
	public float Height = 9;
	
	// Use this for initialization
	private void Awake () {
		if ( BlackBoarder != null )
		{
			Destroy(gameObject);
			return;
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		BlackBoarder = this;
		DontDestroyOnLoad(gameObject);
		
		CameraResize();
	}
	
	
	private void OnLevelWasLoaded()
	{
		CameraResize();
	}
	
	private void CameraResize()
	{
		MainCamera = GameObject.Find("Camera3D").GetComponent<UnityEngine.Camera>();
		
		float Target = Width / Height;
    		float Window = (float)Screen.width / (float)Screen.height;
   		float Scale = Window/Target;
		
		// A Scale below 1 means the window is narrower than the target, so bars go top and bottom.
		// For example, 4:3 against 16:9 gives 0.75, a viewport 0.75 high starting at y 0.125.
		if(Scale<1.0f)
	    	{
			Rect rect = MainCamera.rect;
		
		        rect.width = 1.0f;
		        rect.height = Scale;
		        rect.x = 0;
		        rect.y = (1.0f - Scale)/2.0f;
		        MainCamera.rect = rect;
	        }
	    	else
	    	{
	        	float scalewidth = 1.0f/Scale;
				Rect rect = MainCamera.rect;
		
		        rect.width = scalewidth;
		        rect.height = 1.0f;
		        rect.x = (1.0f - scalewidth)/2.0f;
		        rect.y = 0;
		        MainCamera.rect = rect;
	    	}
	}
}
