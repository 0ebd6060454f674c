/*
 * Fades a GameObject's alpha over Duration seconds. It activates the object before a fade-in and
 * deactivates it after a fade-out, so the fade stays visible; a Duration of zero or less switches
 * it instantly.
 */
using UnityEngine;
using System.Collections;

public class EnableStrategySimple : EnableStrategyBase
{
	public float Duration = .5f;
	
	public override IEnumerator Run(GameObject go, bool enable)
	{
		if (enable)
		{
			go.SetActive(true);	
			
			if (Duration > 0)
			{
				TweenAlpha.Begin(go, Duration, 1f).from = 0;
				yield return new WaitForSeconds(Duration);
			}
		}
		else 
		{
			if (Duration > 0)
			{			
				TweenAlpha.Begin(go, Duration, 0f).from = 1;
				yield return new WaitForSeconds(Duration);
			}
			go.SetActive(false);
		}
	}
}
