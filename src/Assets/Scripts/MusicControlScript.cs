using UnityEngine;

/// <summary>
/// Crossfades from a main track into an end loop shortly before the main clip ends. When a scene
/// loads, it fades both tracks out and destroys itself.
/// </summary>
public class MusicControlScript : MonoBehaviour {

	public bool DontDestory;

	public AudioSource MainMusic;
	float MainVolume;

	public AudioSource EndLoop;
	float LoopVolume;
	public float CutOff = 1;

	public float FadingSpeed = 1f;
	bool FadeInEndLoop;
	float TimeUntilEndLoop;

	bool FadeOutNow;


	// Use this for initialization
	void Start ()
	{
		if(DontDestory)
			DontDestroyOnLoad(gameObject);

		// A 60 s clip with CutOff 1 counts down 59 s; a clip shorter than CutOff + 1 still waits 1
		// s.
		TimeUntilEndLoop = Mathf.Clamp(MainMusic.clip.length - CutOff, 1, Mathf.Infinity);
		MainVolume = MainMusic.volume;

		EndLoop.Stop ();
		// LoopVolume starts at 0 to match, and the crossfade stops once it reaches 1.
		EndLoop.volume = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!FadeOutNow)
		{
			if(!FadeInEndLoop)
			{
				if(TimeUntilEndLoop <= 0)
				{
					FadeInEndLoop = true;
				}
				else
				{TimeUntilEndLoop -= Time.deltaTime;}
			}

			else if (FadeInEndLoop && LoopVolume < 1)
			{
				if(EndLoop.isPlaying == false)
					EndLoop.Play();

				// Both volumes move at FadingSpeed per second in opposite directions, so at speed
				// 1 the crossfade takes one second.
				MainVolume -= Time.deltaTime * FadingSpeed;
				MainMusic.volume = Mathf.Clamp(MainVolume, 0, 1);

				LoopVolume += Time.deltaTime * FadingSpeed;
				EndLoop.volume = Mathf.Clamp(LoopVolume, 0 , 1);
			}
		}

		else if(FadeOutNow)
		{
			if(MainVolume > 0)
			{
				MainVolume -= Time.deltaTime * FadingSpeed;
				MainMusic.volume = Mathf.Clamp(MainVolume, 0, 1);
			}

			if(LoopVolume > 0)
			{
				LoopVolume -= Time.deltaTime * FadingSpeed;
				EndLoop.volume = Mathf.Clamp(LoopVolume, 0 , 1);
			}

			// Destruction waits until both tracks are silent.
			if(MainVolume <= 0 && LoopVolume <= 0)
				Destroy(gameObject);
		}


	}
	
	void OnLevelWasLoaded ()
	{
		FadeOutNow = true;
	}
}
