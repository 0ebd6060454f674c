/*
 * Command that maps the chosen Puzzles value to a scene name and loads that scene through
 * SceneLoader together with ParamsPrefab. When the value has no entry, it logs an error instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandLoadPuzzle : CommandBase 
{
	public enum Puzzles
	{
		RotatingRings,
		PinsAndLights,
		LightTracing
	}

	/// <summary>
	/// Each enum member needs an entry here. A puzzle without one makes Run log an error and load
	/// nothing.
	/// </summary>
	Dictionary<Puzzles, string> levelDic = new Dictionary<Puzzles, string>()
	{
		{ Puzzles.RotatingRings, 	"room_puzzle_rings" },
		{ Puzzles.PinsAndLights, 	"room_puzzle_pins_and_lights" },
		{ Puzzles.LightTracing,  	"room_puzzle_light_tracing" }
	};

	public Puzzles Type = Puzzles.RotatingRings;
	public string ParamsPrefab = string.Empty;

	public override void Run(LayerController layer)
    {
        base.Run(layer);
		string level = levelDic.GetValueOrDefault(Type, null);
		if (level != null)
		{
			SceneLoader.LoadLevel(level, ParamsPrefab, -1);
		}
		else
		{
			Debug.LogError("no scene for " + Type);
		}
    }
	
    public override string GetDesc()
	{
        return "Load Puzzle " + Type;
	}		
}
