using UnityEngine;

/// <summary>
/// Keeps a music source alive through a scene load. Once the next scene loads, it lowers the volume
/// by FadeOutSpeed per second and destroys itself at silence.
/// </summary>
public class MusicBetweenScenes : MonoBehaviour {

	public AudioSource MainMusic;
	float MusicVolume;

	public float FadeOutSpeed = 1f;
	bool FadeOutNow;
	bool IveBeenLoad;

	void Start () 
	{
		DontDestroyOnLoad(gameObject);
		IveBeenLoad = true;
	}
	

	void Update () 
	{
		if(FadeOutNow)
		{
			MusicVolume = MainMusic.volume;
			
			if(MusicVolume > 0)
			{
				MusicVolume -= Time.deltaTime * FadeOutSpeed;
				MainMusic.volume = Mathf.Clamp(MusicVolume, 0, 1);
			}
			
			if(MusicVolume <= 0)
				Destroy(gameObject);
		}
	}

	void OnLevelWasLoaded ()
	{
		// IveBeenLoad means only loads after Start has run begin the fade.
		if(IveBeenLoad)
			FadeOutNow = true;
	}
}
