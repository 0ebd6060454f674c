using UnityEngine;

public class KnockSound : MonoBehaviour
{
    [HideInInspector]
	public AudioSource MySound; // Loads audio source
	private bool SoundPlay;
	private float AccuracyInDegrees;

	void Start ()
	{
		MySound = GameObject.Find("KnockSound").GetComponent<AudioSource>();
		AccuracyInDegrees = GameObject.Find("Puzzle").GetComponent<PuzzleRotatingRings>().AccuracyInDegrees;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// If the next knock triggers is good!
		if(Input.GetMouseButtonUp(0) && name != "Ring00")
		{
			// localEulerAngles.z is in 0 to 360, so the window is 180 plus or minus
			// AccuracyInDegrees.
			if(transform.localEulerAngles.z > 180 - AccuracyInDegrees && transform.localEulerAngles.z < 180 + AccuracyInDegrees)
			{
				if(!SoundPlay)
				{
					MySound.Play();
					// Plays once per entry into the window. It is re-armed only by a release made
					// outside it.
					SoundPlay = true;
				}
			}
			// Reset so you can play sound again
			else
			{
				SoundPlay = false;
			}
		}
	}
}
