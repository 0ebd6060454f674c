/*
 * Command that logs the layer name and asks the player controller to play Clip on the camera with
 * the given wrap mode and playback speed.
 */
using UnityEngine;

public class CommandCameraAnimationPlay : CommandBase
{
    public AnimationClip Clip;
	public WrapMode WrapMode = WrapMode.Loop;
	public float Speed = 1f;

    public override void Run(LayerController layer)
    {
        base.Run(layer);
		
        Debug.Log("Play Camera Animation " + layer.name);
		
        GameData.Instance.PlayerController.PlayCameraAniimation(Clip, WrapMode, Speed);
    }
	
    
	public override string GetDesc()
    {
        return "Play Camera Animation";
    }		
}
