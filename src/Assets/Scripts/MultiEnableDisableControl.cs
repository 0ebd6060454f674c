using UnityEngine;

/// <summary>
/// Runs a timed show and hide schedule for several objects, measured from Start. Each Target is
/// activated once its Delay passes, and gets a TweenAlpha fade-in when Delay is positive. If
/// DisableDelay is positive, the object then fades out and is deactivated. The component disables
/// itself once every entry is active with no fade or disable step still pending.
/// </summary>
public class MultiEnableDisableControl : MonoBehaviour {



	[System.Serializable]
	public class Sequence
	{
		[HideInInspector]
		public string MyName;


		public float Delay;
		public GameObject Target;
		[Tooltip("Time taken to fade in")]
		public float InDuration;
		[Tooltip("Time Spent Enabled. If 0, Wont Disable")]
		public float DisableDelay;
		[HideInInspector] public bool WaitingForFade;
		[HideInInspector] public bool WaitingForDisable;
		[Tooltip("Time taken to fade out")]
		public float OutDuration; 
		[HideInInspector] public TweenAlpha MyAlphaTween;
		[HideInInspector] public bool Finished;
	}

	public Sequence[] GObjects;
	float StartTime;
	void Start ()
	{	

		foreach(Sequence S in GObjects)
		{
			if(S.DisableDelay > 0)
			{
				S.WaitingForDisable = true;
				S.WaitingForFade = true;
				// Turns the value into the time since Start when the fade-out begins. With Delay
				// 2, DisableDelay 5 and OutDuration 1 this gives 6, so the fade runs from 6 to 7 s
				// and the object is hidden at 2 + 5 = 7 s.
				S.DisableDelay = S.DisableDelay + S.Delay - S.OutDuration;
			}
		}

		StartTime = Time.time;
	}

	void Update () 
	{

		int NumberDone = 0;

		for(int i = 0; i < GObjects.Length; i ++)
		{
			//Turn on sequence
			if(GObjects[i].Finished == false)
			{
				if(GObjects[i].Target.activeSelf == false)
				{
					if(Time.time - StartTime > GObjects[i].Delay)
					{
						// Fade-out is guarded by the same Delay > 0 test, so MyAlphaTween is only
						// used on entries where this call created it.
						if(GObjects[i].Delay > 0)
						{
							AddTween (GObjects[i].Target, GObjects[i].InDuration, i);
						}

						GObjects[i].Target.SetActive(true);
					}
				}
				else
				
				//Turn off sequence
				if(GObjects[i].WaitingForFade == true)
				{
					if(Time.time - StartTime > GObjects[i].DisableDelay)
					{
						if(GObjects[i].Delay > 0)
						{
							FadeOut(GObjects[i].OutDuration, GObjects[i].MyAlphaTween);
						}
					
						GObjects[i].WaitingForFade = false;
					}

				}
				else
				if(GObjects[i].WaitingForDisable == true)
				{
					// Deactivation waits for the whole fade-out to finish.
					if(Time.time - StartTime > GObjects[i].DisableDelay + GObjects[i].OutDuration)
					{
						GObjects[i].WaitingForDisable = false;

						GObjects[i].Target.SetActive(false);
						GObjects[i].Finished = true;

					}
				}
				else
					{NumberDone ++;}
			}
		}

		if(NumberDone == GObjects.Length)
		{enabled = false;}
	}

	void AddTween(GameObject GO, float Dur, int i)
	{
		TweenAlpha Comp = GO.AddComponent<TweenAlpha>();

		Comp.from = 0;
		Comp.to = 1;
		Comp.duration = Dur;
		Comp.ignoreTimeScale = false;

		GObjects[i].MyAlphaTween = Comp;
	}
	
	/// <summary>
	/// Plays the fade-in tween in reverse, taking alpha from 1 back toward 0.
	/// </summary>
	void FadeOut(float Dur, TweenAlpha TA)
	{
		TA.enabled = true;
		TA.PlayReverse();
		TA.duration = Dur;
	}



}
