using UnityEngine;
using System;
using System.Collections;

// Wont work with animations enabled already
public class AnimationFade: MonoBehaviour
{
	/// <summary>
	/// Each section cross-fades its clips in order. Needs an Animation component on this object.
	/// </summary>
	public Sequence[] ClipSections;

	private int AniNo;
	private int CurrentClip;

	private bool Working;

	[Serializable]
	public class Sequence
	{
		public AnimationClip[] AnimationClips;
	}

	void Start ()
	{

	}

	void Update ()
	{

		// Removes the script once we are at the end
		if(AniNo >= ClipSections.Length)
		{
			enabled = false;
		}
		else
		{
			if(!Working)
			{
				Working = true;
				// Working stops a second chain from starting while one is running.
				StartCoroutine(StartFade());
			}
		}
	}

	IEnumerator StartFade ()
	{
		// Sets animation playing
		animation.CrossFade(ClipSections[AniNo].AnimationClips[CurrentClip].name);

		// Waits the length of the clip
		yield return new WaitForSeconds(ClipSections[AniNo].AnimationClips[CurrentClip].length);

		// If we still have clips
		if(CurrentClip + 1 < ClipSections[AniNo].AnimationClips.Length)
		{
			CurrentClip ++;
			// Chains to the next clip once the current clip's length has elapsed.
			StartCoroutine(StartFade());
		}
		// Moves to next fade out sectioin
		else
		{
			AniNo ++;
			CurrentClip = 0;
			Working = false;
			// Disables itself after each section. The next section starts only when something
			// re-enables the component.
			enabled = false;
		}
	}
}
