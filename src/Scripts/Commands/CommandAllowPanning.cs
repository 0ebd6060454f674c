/*
 * A sequenced command that copies its four panning limits and the allow flag onto the player's
 * touch handler, so later touch input pans within these bounds.
 */
using UnityEngine;

public class CommandAllowPanning : CommandBase 
{
	/// <summary>
	/// Written onto the touch handler after the limits. False turns panning off while still
	/// updating the stored limits.
	/// </summary>
	public bool AllowPanning = true;

	public float Up = 100;
	public float Down = 100;
	public float Right = 300;
	public float Left = 300;
	
	public override void Run(LayerController layer)
	{
		base.Run(layer);
		
		GameData.Instance.PlayerController.TouchHandler.PanningUp = Up;
        GameData.Instance.PlayerController.TouchHandler.PanningDown = Down;
        GameData.Instance.PlayerController.TouchHandler.PanningRight = Right;
        GameData.Instance.PlayerController.TouchHandler.PanningLeft = Left;

        GameData.Instance.PlayerController.TouchHandler.AllowPanning = AllowPanning;
	}
	
		
	public override string GetDesc()
	{
		return "Allow Panning";	
	}
	
}
