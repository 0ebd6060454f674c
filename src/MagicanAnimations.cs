/*
 * Plays the Animations entries in order on TargetAnimation, waiting each entry's Delay before
 * starting it and wrapping to the first after the last. Update starts the next entry once nothing
 * is playing, and the Waiting flag stops it from queuing a second start while a delayed coroutine
 * is pending. An entry with WaitForEnable disables the component right after its clip starts; if
 * it is re-enabled while that clip still plays, the next entry is cross-faded in after its Delay
 * instead of waiting for the end.
 */
using UnityEngine;
using System.Collections;

public class MagicanAnimations : MonoBehaviour
{

	public Animation TargetAnimation;
	
	[System.Serializable]
	public class Sequence
	{
		public float Delay;
		public AnimationClip PlayAnimation;
		public bool WaitForEnable = false;
    }
	// Animation Timings
	public Sequence[] Animations;
	/// <summary>
	/// Index of the entry to start next; both play paths advance it and wrap it to 0.
	/// </summary>
	private int NextAni;
	private bool ForcePlay = false;
	private bool WaitNext = false;
	/// <summary>
	/// Starts true so Update does nothing until LoadInAnimations has added the clips.
	/// </summary>
	private bool Waiting = true;

	void OnDrawGizmosSelected ()
	{
		if(TargetAnimation == null)
		{
			if(gameObject.GetComponent<Animation>() != null)
			{
				TargetAnimation = gameObject.GetComponent<Animation>();
			}else{
				Debug.LogWarning("I need an Animation Component");
			}
		}
	}
	void Start ()
	{
		if(TargetAnimation == null)
		{
		if(gameObject.GetComponent<Animation>() != null)
			{
			TargetAnimation = gameObject.GetComponent<Animation>();
			}else{
				Debug.LogWarning("I need an Animation Component");
			}
		}


		if (Animations.Length < 1) {
			enabled = false;
			return;
		}
		LoadInAnimations ();
	}

    // Sets up the First animation
	void LoadInAnimations ()
	{
		TargetAnimation.clip = null;
		for (int i = 0; i < Animations.Length; i++) {
			// Clips are added under their own names so CrossFade can find them by name.
			TargetAnimation.AddClip (Animations [i].PlayAnimation, Animations [i].PlayAnimation.name);
		}
		Waiting = false;
	}

	void Update ()
	{
		if(!Waiting){
		if(!TargetAnimation.isPlaying && Waiting == false)
		{
			Waiting = true;
			StartAniQuee();
		} else if (TargetAnimation.isPlaying && ForcePlay == true) {
			Waiting = true;
			StartCoroutine(StartAnimForce(Animations[NextAni].Delay));
			}
		}
	}

	void StartAniQuee()
	{
				ForcePlay = false;
				WaitNext = false;
				WaitNext = Animations [NextAni].WaitForEnable;
				StartCoroutine (ReadyNextClip (Animations [NextAni].PlayAnimation, Animations[NextAni].Delay));
	}

	
	IEnumerator StartAnimForce (float WaitTime)
	{
		yield return new WaitForSeconds (WaitTime);
		ForcePlayAnimation ();

	}

	void ForcePlayAnimation ()
	{
		ForcePlay = false;
		WaitNext = false;
		// Is the next setting a wait to force play
			WaitNext = Animations [NextAni].WaitForEnable;
		
		// The fade lasts half the clip, capped at one second: a 0.6 s clip fades over 0.3 s, and a
		// 4 s clip over 1 s.
		float CrossFadeTime = Mathf.Clamp (Animations [NextAni].PlayAnimation.length / 2, 0, 1);
		TargetAnimation.CrossFade (Animations [NextAni].PlayAnimation.name,CrossFadeTime);
		NextAni ++;
		if (NextAni >= Animations.Length) {
			NextAni = 0;
		}
		if (WaitNext == true) {
			ForcePlay = true;
			enabled = false;
		}
		Waiting = false;
	}

	IEnumerator ReadyNextClip (AnimationClip NextClip, float WaitTime)
	{
		yield return new WaitForSeconds (WaitTime);
		PlayAnimation (NextClip);
	}

	void PlayAnimation (AnimationClip NextClip)
	{
		TargetAnimation.Stop ();
		TargetAnimation.clip = NextClip;
		TargetAnimation.Play ();
		NextAni ++;
		if (NextAni >= Animations.Length) {
			NextAni = 0;
		}
		if (WaitNext == true) {
			ForcePlay = true;
			enabled = false;
		}
		Waiting = false;
	}
}
