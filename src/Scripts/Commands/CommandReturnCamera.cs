/*
 * Command that has the player controller return the camera over Duration seconds. It also clears
 * the touch handler's AllowPanning flag that CommandAllowPanning sets.
 */
using UnityEngine;

public class CommandReturnCamera : CommandBase
{
	public float Duration = 2.5f;
	
	public override void Run(LayerController layer)
	{
		base.Run(layer);
		
		Debug.Log("Return Camera " + layer.name);
		
		GameData.Instance.PlayerController.ReturnCamera(Duration);
		GameData.Instance.PlayerController.TouchHandler.AllowPanning = false;
	}
    
	public override string GetDesc()
	{
		return "Return Camera";	
	}		
}
