using UnityEngine;

public class ClearWordJumbleMusic : MonoBehaviour {
	
	public UnityEngine.AudioSource MusicPlayer;
	public float FadingSpeed = .8f;	
	public float LingerTime = .5f;
	public float VolumePerSwipe = .01f;
	public float MinVolume = .1f;
	private bool FadeIn = false;
	private float StartTime;
	private float V;
	
	[Space(10)]
	public SFX SoundPerLetter;
	public float DelayBetweenNotes;
	private SoundManager TheSoundGuy;
	private float NoteDelay;

	private void Update()
	{
		if ( MusicPlayer != null )
		{
			if ( FadeIn )
			{
				if ( ( Time.time - StartTime ) < LingerTime )
				{
					V += FadingSpeed * Time.deltaTime;
				}		
				else
				{
					FadeIn = false;
				}	
			}
			else
			{
				if ( V > 0 )
				{
					V -= FadingSpeed * Time.deltaTime;
				}	
			}
			
			if ( V < MinVolume )
			{
				V = MinVolume;
			}
			
			
			
			MusicPlayer.volume = V;
		}
	
	}

	public void LetterSwiped ()
	{
		V += VolumePerSwipe;
		FadeIn = true;
		StartTime = Time.time;
		
		if ( V > 1 )
		{
			V = 1;
		}
		
		if ( Time.time-NoteDelay > DelayBetweenNotes )
		{
			if ( TheSoundGuy == null )
			{
				TheSoundGuy = GameObject.Find("SoundManager").GetComponent<SoundManager>();
			}
		
			if ( TheSoundGuy != null && SoundPerLetter != null )
			{
				TheSoundGuy.PlaySound(SoundPerLetter);
			}
			
			NoteDelay = Time.time;
		}
		
	}

}
