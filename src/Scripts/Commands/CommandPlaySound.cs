/*
 * Command that logs the layer name and hands its SFX settings to the SoundManager singleton for
 * playback.
 */
using UnityEngine;

public class CommandPlaySound : CommandBase
{	
	public SFX sound = new SFX();

	public override void Run(LayerController layer)
	{
		base.Run(layer);
		
		Debug.Log("Play Sound " + layer.name);
		
		Singleton<SoundManager>.Instance.PlaySound(sound);
	}
	
	
	public override string GetDesc()
	{
		return "Play Sound";	
	}
	
}
