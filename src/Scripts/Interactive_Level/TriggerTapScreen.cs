/*
 * Fires in any updated frame in which a click or touch begins.
 */
using UnityEngine;

public class TriggerTapScreen : TriggerBase
{
	public override void OnUpdate(LayerController layer)
	{
		base.OnUpdate(layer);

		if (LayerController.Tapped())
		{
			TryActivate();
		}
	}

	public override string GetDesc()
	{
		return "Player Taps Screen";
	}
}
