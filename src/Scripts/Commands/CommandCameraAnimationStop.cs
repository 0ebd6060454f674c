/*
 * Command that logs the layer name and tells the player controller to stop its camera animation.
 */
using UnityEngine;

public class CommandCameraAnimationStop : CommandBase
{
    public AnimationClip Clip;

    public override void Run(LayerController layer)
    {
        base.Run(layer);
		
        Debug.Log("Stop Camera Animation " + layer.name);
		
        GameData.Instance.PlayerController.StopCameraAniimation();
    }
	
    
	public override string GetDesc()
    {
        return "Stop Camera Animation";
    }		
}
