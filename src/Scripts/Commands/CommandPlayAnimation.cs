/*
 * Command that enables Anim, sets its speed and optionally plays the AnimationName state. When
 * Duration is positive, it disables the animator again after Duration seconds.
 */
using UnityEngine;
using System.Collections;

public class CommandPlayAnimation : CommandBase
{
	public float Duration = 0f;
	public string AnimationName;
	public Animator Anim;
	public float Speed = 1f;

	public override void Run(LayerController layer)
	{
		base.Run(layer);
		
		Debug.Log("Play Animation " + layer.name);
		
		layer.StartCoroutine(Play());
	}

	IEnumerator Play()
	{
		// An animator with no layers is treated like a missing one and only logs an error.
		if (Anim != null && Anim.layerCount > 0)
		{	
			Anim.enabled = true;
			Anim.speed = Speed;
			
			if (!string.IsNullOrEmpty(AnimationName))
			{
				Debug.Log("Started with state:" + AnimationName);
				Anim.Play(AnimationName);
			}
			
			yield return new WaitForSeconds(Duration);
			if (Duration > 0)
			{
				Anim.enabled = false;	
			}
		}
		else
		{
			Debug.LogError("there is no animation assigned");
			yield break;
		}
	}
	
	public override string GetDesc()
	{
		return "Play Animation";	
	}
}
