/*
 * Fires its trigger when the given button is clicked, and hooks the click only while its layer is
 * active.
 */
using UnityEngine;

public class TriggerPlayerTapsArea : TriggerBase
{
	public UIButton Button;

	[System.NonSerialized]
	EventDelegate clickDelegate;

	public override void OnActivateLayer(LayerController layer, bool active)
	{
		base.OnActivateLayer(layer, active);

		if (active)
		{
			// The null check keeps repeated activations from adding the delegate twice, and Remove
			// needs the same instance kept.
			if (clickDelegate == null)
			{
				clickDelegate = new EventDelegate(() => TryActivate());
				Button.onClick.Add(clickDelegate);
			}
		}
		else if (clickDelegate != null)
		{
			Button.onClick.Remove(clickDelegate);
			clickDelegate = null;
		}
	}

	public override string GetDesc()
	{
		string desc = "Player Taps ";

		if (Button != null)
		{
			desc += "'" + Button.name + "'";
		}
		else
		{
			desc += "<Area>";
		}

		return desc;
	}
}
