using UnityEngine;
using System.Collections;

public class LockCenterRing : MonoBehaviour
{
	[HideInInspector]
	public bool DeBug;

	private PuzzleRotatingRings MyParent;
	
	public float[] StartingAngle;
	private bool Working;

	private GameObject[] AllRings;

	private float WaitTime;

	void Start ()
	{
		// Sets debug, if in debug, will load rings upwardly
		MyParent = GameObject.Find("Puzzle").GetComponent<PuzzleRotatingRings>();
		DeBug = MyParent.DeBug;
		WaitTime = 1;
		StartCoroutine(StartWait());
	}

	public void Reset ()
	{
		StartCoroutine(StartWait());
	}

	/// <summary>
	/// Working stops overlapping runs. The first run waits 1 second, later runs wait 0.1 seconds.
	/// </summary>
	IEnumerator StartWait ()
	{
		// Working setup, help for a reset back to start
		if(!Working)
		{
			Working = true;
			yield return new WaitForSeconds(WaitTime);
		
			// Finds all the ring tagged objects
			AllRings = GameObject.FindGameObjectsWithTag("AllRings");
		
			for(int i = 0; i < AllRings.Length; i ++)
			{
				// Sets can't be pressed
				AllRings[i].GetComponent<PuzzleRingsItemCollider>().isPressed = true;
			
				// Starts the ring rotating to its original position
				AllRings[i].GetComponent<RingsRotateTo>().enabled = true;
                AllRings[i].GetComponent<RingsRotateTo>().StartUp();

				if(!DeBug)
                {
                    // Indexed in FindGameObjectsWithTag order, so StartingAngle needs at least as
                    // many entries as tagged rings.
                    AllRings[i].GetComponent<RingsRotateTo>().RotateTo = StartingAngle[i];
                }
                else
                {
                    // In debug mode every ring turns to 180.
                    AllRings[i].GetComponent<RingsRotateTo>().RotateTo = 180;
                }


				AllRings[i].GetComponent<RingsRotateTo>().RotateNow = true;
			}

			// Reset wait
			WaitTime = 0.1f;

			// Removes script
			Working = false;
		}

    	// Disables itself once the run is over, or straight away if a run was already in progress.
    	enabled = false;
	}
}
