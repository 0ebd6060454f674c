using UnityEngine;
using System.Collections;

/// <summary>
/// Plays one SFX through the scene's SoundManager after Delay seconds. It disables itself if no
/// object named SoundManager with that component is found.
/// </summary>
public class PlaySoundWithDelay : MonoBehaviour {

	public float Delay;
	public SFX MySound;
	SoundManager TheSoundGuy;
	bool Working;
	// Use this for initialization
	void Start () 
	{
		GameObject SoundObject = GameObject.Find ("SoundManager");
		if(SoundObject != null)
			TheSoundGuy = SoundObject.GetComponent<SoundManager> ();
		if(TheSoundGuy == null)
			enabled = false;
	}
	
	void Update () 
	{
		// Working makes sure the delayed coroutine is started only once.
		if(!Working)
		{
			StartCoroutine (SendSound ());
			Working = true;
		}
	}

	IEnumerator SendSound()
	{
		yield return new WaitForSeconds (Delay);
		TheSoundGuy.PlaySound (MySound);
		// Disabling afterward stops Update for good.
		enabled = false;
	}


}
