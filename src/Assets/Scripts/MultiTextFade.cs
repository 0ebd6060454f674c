using UnityEngine;
using System.Collections;

/// <summary>
/// Schedules staggered alpha tweens on a list of labels. Start turns each Delay into a time from
/// Start by adding the previous label's result. It then starts a coroutine that, after that wait,
/// sets up a one-second TweenAlpha from the label's current alpha to FadeTo. When ReturnDelay is
/// positive, a second coroutine later reverses that tween.
/// </summary>
public class MultiTextFade : MonoBehaviour {
	
	[System.Serializable]
	public class Sequence
	{
		[HideInInspector]
		public string MyName;

		public UILabel TheText;
		[HideInInspector]
		public float StartAlpha;
		[Tooltip("Delay after previous letter started fading in")]
		public float Delay;
		[Range(0, 1)] public float FadeTo;
		[Tooltip("If 0, will not fade out")]
		public float ReturnDelay;

		[HideInInspector]
		public TweenAlpha MyTweener;
	}
	public Sequence[] TextObject;

	float TotalDelay;
	// Use this for initialization
	void Start ()
	{
		for(int i = 0; i < TextObject.Length; i ++)
		{
			if(TextObject[i].TheText != null)
			{
				// Delays of 0.5, 0.5 and 1 become 0.5, 1 and 2, so each label waits relative to
				// the one before it.
				TextObject[i].Delay += TotalDelay;
				TextObject[i].StartAlpha = TextObject[i].TheText.color.a;
				
				StartCoroutine(FadeIn (i, TextObject [i].Delay, TextObject [i].StartAlpha, TextObject [i].FadeTo));
				if(TextObject[i].ReturnDelay > 0)
				{
					// Counts from the end of the one-second fade-in. Delay 1 and ReturnDelay 2
					// toggle at 4 s, which is after FadeIn has set MyTweener.
					TextObject[i].ReturnDelay += TextObject[i].Delay + 1f;
					StartCoroutine(FadeOut (i, TextObject[i].ReturnDelay));
				}
				TotalDelay = TextObject[i].Delay;
			}
		}
	}
	
	IEnumerator FadeIn(int Index, float WaitDelay, float AlphaFrom, float AlphaTo)
	{
		yield return new WaitForSeconds(WaitDelay);

		TextObject[Index].MyTweener = TextObject[Index].TheText.gameObject.GetComponent<TweenAlpha>();
		if(TextObject[Index].MyTweener == null)
		{TextObject[Index].MyTweener = TextObject[Index].TheText.gameObject.AddComponent<TweenAlpha>();}

		TextObject[Index].MyTweener.duration = 1f;
		TextObject[Index].MyTweener.from = AlphaFrom;
		TextObject[Index].MyTweener.to = AlphaTo;
	}
	
	IEnumerator FadeOut(int Index, float WaitDelay)
	{
		yield return new WaitForSeconds(WaitDelay);

		// Runs the tween in the opposite direction, back toward the starting alpha.
		TextObject[Index].MyTweener.Toggle ();
	}

}
