using UnityEngine;
using System.Collections;

/// <summary>
/// Fades groups of objects one after another. Each target gets a coroutine that waits, then sets up
/// a one-second TweenAlpha from its current alpha to the group's FadeTo.
/// </summary>
public class MultiTweenAlpha : MonoBehaviour {

	[System.Serializable]
	public class Sequence
	{
		public float Pause;
		
		public GameObject[] AllTargets;
		public float DelayBetweenEach;
		public float FadeTo;
	}
	[Space(10)]
	public Sequence[] TargetGroups;
	float AllDelays;
	// Use this for initialization
	void Start () {
		for(int i = 0; i < TargetGroups.Length; i ++)
		{
			for(int j = 0; j < TargetGroups[i].AllTargets.Length; j ++)
			{
				// The wait is the running total of DelayBetweenEach over all earlier targets plus
				// this group's own Pause, which is not accumulated. Example: group A (Pause 0,
				// step 0.5, two targets) waits 0 and 0.5; group B's first target with Pause 1
				// waits 1 + 1 = 2.
				StartCoroutine(StartFade (TargetGroups[i].AllTargets[j], AllDelays + TargetGroups[i].Pause, TargetGroups[i].FadeTo));
				AllDelays += TargetGroups[i].DelayBetweenEach;
			}
		}
		// Disabling only stops Update; the coroutines already started keep running.
		enabled = false;
	}
	
	IEnumerator StartFade(GameObject GO, float WaitDelay, float _FadeTo)
	{
		yield return new WaitForSeconds(WaitDelay);

		TweenAlpha TA = GO.GetComponent<TweenAlpha>();
		if(TA == null)
		{TA = GO.AddComponent<TweenAlpha>();}

		TA.duration = 1f;
		TA.SetStartToCurrentValue();
		TA.to = _FadeTo;
		TA.ignoreTimeScale = false;


	}
	

}
