/*
 * A trigger that fires only when code calls Run.
 */
using UnityEngine;

public class TriggerPuzzleFinished : TriggerBase
{
	public void Run()
	{
		TryActivate();
	}

	public override string GetDesc()
	{
		return "Puzzle Finished";
	}
}
