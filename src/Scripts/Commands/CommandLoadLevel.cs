/*
 * Command that asks SceneLoader to load the scene named LevelName.
 */
using UnityEngine;

public class CommandLoadLevel : CommandBase 
{
	public string LevelName;
	
	
	public override void Run(LayerController layer)
    {
        base.Run(layer);
        SceneLoader.LoadLevel(LevelName, null, -1);
    }

    public override string GetDesc()
	{
		return "Load Level";	
	}		
}
