/*
 * Plays a grinding sound while the mouse is held: a press starts it from a random offset, other
 * scripts feed SoundVolume, and a release fades it out until it stops.
 */
using UnityEngine;

public class GrindingSOundControl : MonoBehaviour
{
    [HideInInspector]
	public AudioSource MySound; // Loads audio source
	[HideInInspector]
	public float SoundVolume;
	private float TheVolume;

	[HideInInspector]
	public bool LowerVolume;
	[HideInInspector]
	public bool StartPPlay;

	void Start ()
	{
		MySound = GetComponent<AudioSource>();
	}

	void Update ()
	{
		if(Input.GetMouseButtonDown(0) && !MySound.isPlaying)
		{
			// Integer arguments give a whole-second start of 1 to 4, since the upper bound is
			// excluded.
			float RandomTime = Random.Range(1,5);
			MySound.time = RandomTime;
			MySound.Play();
			LowerVolume = false;
		}

		// && binds tighter than ||, so StartPPlay alone also applies the volume.
		if(Input.GetMouseButton(0) && MySound.isPlaying || StartPPlay)
		{
			if(SoundVolume > 1)
			{
				SoundVolume = 1;
			}
			// Lerping as this stops to much jumpy volume changes
			TheVolume = Mathf.Lerp(MySound.volume, SoundVolume, 0.5f);
			MySound.volume = TheVolume;
			if(MySound.time > 12)
			{
				MySound.time = 1;
			}
		}

		if(Input.GetMouseButtonUp(0) && MySound.isPlaying)
		{
			LowerVolume = true;
		}

		// Lowers sound
		if(LowerVolume)
		{
			// Lerping as this stops to much jumpy volume changes
			TheVolume = Mathf.Lerp(MySound.volume, 0, 0.3f);
			MySound.volume = TheVolume;

			if(MySound.volume < 0.01f)
			{
				MySound.Stop();
				SoundVolume = 0;
				LowerVolume = false;
			}
		}
	}
}
