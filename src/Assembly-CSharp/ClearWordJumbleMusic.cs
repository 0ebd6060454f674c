/*
 * Raises a music source's volume as letters are cleared and lets it decay again. LetterSwiped
 * bumps the volume and opens a LingerTime window. During the window, Update ramps the volume up,
 * then lets it sink, never below MinVolume.
 */
using UnityEngine;

public class ClearWordJumbleMusic : MonoBehaviour {
	
	public UnityEngine.AudioSource MusicPlayer;
	public float FadingSpeed = .8f;	
	public float LingerTime = .5f;
	public float VolumePerSwipe = .01f;
	public float MinVolume = .1f;
	private bool FadeIn = false;
	private float StartTime;
	private float Volume;
	
	[Space(10)]
	public SFX SoundPerLetter;
	public float DelayBetweenNotes;
	private SoundManager TheSoundGuy;
	private float LastNoteTime;

	private void Update()
	{
		if ( MusicPlayer != null )
		{
			if ( FadeIn )
			{
				if ( ( Time.time - StartTime ) < LingerTime )
				{
					Volume += FadingSpeed * Time.deltaTime;
				}		
				else
				{
					FadeIn = false;
				}	
			}
			else
			{
				if ( Volume > 0 )
				{
					Volume -= FadingSpeed * Time.deltaTime;
				}	
			}
			
			if ( Volume < MinVolume )
			{
				Volume = MinVolume;
			}
			
			
			
			MusicPlayer.volume = Volume;
		}
	
	}

	public void LetterSwiped ()
	{
		Volume += VolumePerSwipe;
		FadeIn = true;
		StartTime = Time.time;
		
		if ( Volume > 1 )
		{
			Volume = 1;
		}
		
		// Notes are throttled: a swipe within DelayBetweenNotes of the last note changes the
		// volume but plays no sound. The SoundManager is looked up on first need.
		if ( Time.time-LastNoteTime > DelayBetweenNotes )
		{
			if ( TheSoundGuy == null )
			{
				TheSoundGuy = GameObject.Find("SoundManager").GetComponent<SoundManager>();
			}
		
			if ( TheSoundGuy != null && SoundPerLetter != null )
			{
				TheSoundGuy.PlaySound(SoundPerLetter);
			}
			
			LastNoteTime = Time.time;
		}
		
	}

}
