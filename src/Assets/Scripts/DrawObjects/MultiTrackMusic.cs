/*
 * Plays a list of music clips as the player's local z passes each clip's threshold, crossfading
 * between two audio sources that take turns holding the new clip. Update advances at most one
 * track per frame. It fades the new source up to the track's volume and the old one down from the
 * volume it had at the switch, then writes both volumes out every frame. The object survives scene
 * loads. After a load it stops switching tracks and, once ExtendLevel further loads have passed,
 * fades both sources out and destroys itself.
 */
using UnityEngine;

public class MultiTrackMusic : MonoBehaviour {
	[System.Serializable]
	public class Sequence
	{
		public float PlayerZ;
		public AudioClip MusicClip;
		public float VolumeLevel;
		public float FadeSpeed;
	}

	[Space(10)]
	[Tooltip("Put the main Player in here")]
	public Transform ThePlayer;
	public AudioSource AudioA;
	public AudioSource AudioB;
	float VolumeA;
	float VolumeB;
	bool IsA;
	float Timer;
	float OldVolume;
	float OldVolume2;
	public Sequence[] Tracks;
	int Track;
	bool LevelEnd;
	[Space(10)]
	[Tooltip("Pospone fadeout for X levels. Will contine playing last track")]
	public int ExtendLevel;
	[Tooltip("Fade out when new level is loaded")]
	public float MainFadeOut;
	bool IveBeenLoad;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		IveBeenLoad = true;
		// Starting at 1 keeps both fade blocks idle until the first track switches, so
		// Tracks[Track - 1] is never read while Track is still 0.
		Timer = 1;

		if(Tracks.Length <= 0){
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!LevelEnd){
			if(Track < Tracks.Length){
				if(ThePlayer.localPosition.z > Tracks[Track].PlayerZ){
					IsA = !IsA;

					if(IsA == true){
						AudioA.Stop ();
						AudioA.clip = Tracks[Track].MusicClip;
						AudioA.Play ();
						OldVolume = AudioB.volume;
					}else if(IsA == false){
						AudioB.Stop ();
						AudioB.clip = Tracks[Track].MusicClip;
						AudioB.Play();
						OldVolume = AudioA.volume;
					}

					Timer = 0;
					Track ++;
				}
			}

		if(IsA){
			if(Timer < 1){
				// Example: FadeSpeed 0.5 gives a two-second crossfade; the clamp makes the last
				// step land exactly on the target volumes.
				Timer += Time.deltaTime * Tracks[Track -1].FadeSpeed;
				Timer = Mathf.Clamp (Timer, 0,1);
				VolumeA = Mathf.Lerp (0, Tracks[Track -1].VolumeLevel, Timer);
				VolumeB = Mathf.Lerp (OldVolume, 0, Timer);
			}
		}else{
			if(Timer < 1){
				Timer += Time.deltaTime * Tracks[Track -1].FadeSpeed;
				Timer = Mathf.Clamp (Timer, 0,1);
				VolumeB = Mathf.Lerp (0, Tracks[Track -1].VolumeLevel, Timer);
				VolumeA = Mathf.Lerp (OldVolume, 0, Timer);
			}
		}

		}else{
			if(ExtendLevel <= 0){
				if(Timer < 1){
					Timer += Time.deltaTime * MainFadeOut;
					Timer = Mathf.Clamp (Timer, 0,1);
					VolumeA = Mathf.Lerp (OldVolume, 0, Timer);
					VolumeB = Mathf.Lerp (OldVolume2, 0, Timer);
				}

				if(VolumeA <= 0 && VolumeB <= 0){
					Destroy (gameObject);
				}
			}
		}

		AudioA.volume = VolumeA;
		AudioB.volume = VolumeB;
	}
	
	void OnLevelWasLoaded(){
		if(ExtendLevel > 0){
			ExtendLevel --;
		}
		if(IveBeenLoad){
			if(!LevelEnd){
				Timer = 0;
				OldVolume = AudioA.volume;
				OldVolume2 = AudioB.volume;
				LevelEnd = true;
			}
		}
	}
}
