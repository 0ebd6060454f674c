/*
 * Command that logs the layer name and has the player controller move the camera to the next
 * sprite at Speed.
 */
using UnityEngine;

public class CommandMoveCamera : CommandBase 
{
	public float Speed = 100f;
	
	public override void Run(LayerController layer)
	{
		base.Run(layer);
		
		Debug.Log("Move Camera " + layer.name);
		
		GameData.Instance.PlayerController.MoveToNextSprite(Speed);
	}
	
		
	public override string GetDesc()
	{
		return "Move Camera";	
	}
	
}
