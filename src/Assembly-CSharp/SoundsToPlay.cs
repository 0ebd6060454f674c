/*
 * Plays tiered sounds as pins are set correctly. Half a second after Start, it gathers the
 * PinChange components on child UITextures that show TextureToMatch. UpdateStats recounts correct
 * pins after a tenth of a second and plays the matching PinCorrectSounds tier. Update sees the
 * count change and switches to the matching ChoirOverlay clip, or stops it at zero.
 */
using UnityEngine;
using System;
using System.Collections;

public class SoundsToPlay : MonoBehaviour {
	private PinChange[] AllPins;
	private int TotalCorrect;
	public Texture TextureToMatch;
	private SoundManager TheSoundGuy;
	public Sequence1[] PinCorrectSounds;
	public Sequence2[] ChoirOverlay;
	private int OldCorrect;
	private AudioSource MyAudio;
	
	private bool IsWorking;
	
    [Serializable]
    public class Sequence1
    {
		public SFX PinCorrectSound;
        public int MinCorrect;
    }
	
	[Serializable]
    public class Sequence2
    {
		public AudioClip ChoirTrack;
        public int MinCorrect;
		[Range(0,1)]
		public float MyVolume = 1;
    }

	// Use this for initialization
	void Start ()
	{
		TheSoundGuy = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		MyAudio = gameObject.AddComponent<AudioSource>();
		// Holds at most 15 pins; BuildArray later trims the array to the number found.
		AllPins = new PinChange[15];
		StartCoroutine(BuildArray());
		OldCorrect = TotalCorrect;
	}

	// Update is called once per frame
	private void Update ()
	{
		if ( TotalCorrect != OldCorrect )
		{
			if ( TotalCorrect > 0 )
			{
				for ( int I = 0; I < ChoirOverlay.Length; I ++ )
				{
					// The first tier whose MinCorrect is at least the count wins. For example,
					// with tiers 3, 6 and 15, a count of 4 picks 6. A count above every tier
					// leaves the audio unchanged.
					if ( TotalCorrect <= ChoirOverlay[I].MinCorrect )
					{
						MyAudio.Stop();
						
						MyAudio.clip = ChoirOverlay[I].ChoirTrack;
						MyAudio.volume = ChoirOverlay[I].MyVolume;
						
						MyAudio.Play();
						
						break;
					}
		 		}
			}
			else
			{
				MyAudio.Stop();
			}
			
			OldCorrect = TotalCorrect;
		}
	}
	
	public void UpdateStats(bool Correct)
	{
		// Calls that arrive while a recount is pending are dropped; IsWorking clears only at the
		// end of PlayPinSound.
		if ( !IsWorking )
		{
			IsWorking = true;
		
        	StartCoroutine(UpdateDelay(Correct));
		}
	}
	
	private IEnumerator UpdateDelay(bool Correct)
	{
		yield return new WaitForSeconds (.1f);
		
		TotalCorrect = 0;

		int I = 0;
		while ( I < AllPins.Length )
		{
			 if ( AllPins[I].Correct )
			 	{	
					AllPins[I].MySounds = this;
					TotalCorrect++;	
				}
		
			I++;
		}

		PlayPinSound();
	}
	
	private void PlayPinSound()
	{
		SFX CorrectSound = null;
		for ( int I = 0; I < PinCorrectSounds.Length; I ++ )
		{
			
			if ( TotalCorrect <= PinCorrectSounds[I].MinCorrect )
			{
				CorrectSound = PinCorrectSounds[I].PinCorrectSound;
				break;
			}
		
		}
		
		if ( CorrectSound != null )
		{
			print(CorrectSound.Clip.name);
		}
		
		TheSoundGuy.PlaySound(CorrectSound);
		
		IsWorking = false;
	}
	
	private IEnumerator BuildArray ()
	{
		yield return new WaitForSeconds (.5f);
		
		int PinCount = 0;
		UITexture[] ChildTextures = GetComponentsInChildren<UITexture>();
		int I = 0;
		while ( I < ChildTextures.Length )
		{
			if ( ChildTextures[I].mainTexture == TextureToMatch )
			{	
				AllPins[PinCount] = ChildTextures[I].gameObject.GetComponent<PinChange>();
				AllPins[PinCount].MySounds = this;
				
				PinCount++;	
			}
		
			I++;
		}
		Array.Resize(ref AllPins, PinCount);
	}
}
