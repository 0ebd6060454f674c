using UnityEngine;

/// <summary>
/// This script is supposed to be attached on the root of the scene, contain the reference of remote camera
/// when the object is initiate, it will get component for the camera play, and when the scene is start, 
/// it will play your shake.
/// </summary>


public class ShakeScreen : MonoBehaviour
{	
		[Space(10)]
	
		/// <summary>
		/// When u want the shake to start.
		/// </summary>
		public float Delay;
		/// <summary>
		/// The remote camera
		/// </summary>
		public Camera MainCamera;
		/// <summary>
		/// Internal references
		/// </summary>
		CameraShake TheShake;
		float StartTime;
		
		public float ShakeDuration = 0.5f;
	
		public Vector3 ShakePower = new Vector3(20f, 5f, 0);

	// Use this for initialization
	void Start ()
	{
		// Without a camera the component disables itself and never shakes.
		if(MainCamera == null)
		{
			enabled = false;
			return;
		}
		
		// The camera must carry a CameraShake, otherwise Update throws.
		TheShake = MainCamera.GetComponent<CameraShake>();
		// Delay is measured from Start, and the shake fires once on the first frame past it.
		StartTime = Time.time;
		
		return;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.time - StartTime > Delay)
		{
			TheShake.Shake(ShakeDuration, ShakePower);
			enabled = false;
		}
	}

	}
