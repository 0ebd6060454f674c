/*
 * Command that logs the layer name and has the player controller shake the camera for Duration
 * seconds, with Scale setting the strength on each axis.
 */
using UnityEngine;

public class CommandCameraShake : CommandBase
{
	public float Duration = 2f;
	public Vector3 Scale = new Vector3(100f, 100f, 100f);

	public override void Run(LayerController layer)
	{
		base.Run(layer);
		
		Debug.Log("Play Camera Shake " + layer.name);
		
		GameData.Instance.PlayerController.PlayCameraShake(Duration, Scale);
	}
	
	public override string GetDesc()
	{
		return "Camera Shake";	
	}		
}
