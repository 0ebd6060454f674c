using UnityEngine;

public class TriggerTapScreen : TriggerBase
{
	public override void OnUpdate(LayerController layer)
	{
		base.OnUpdate(layer);

		bool tapped = Input.GetMouseButtonDown(0);

		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				tapped = true;
			}
		}

		if (tapped)
		{
			TryActivate();
		}
	}

	public override string GetDesc()
	{
		return "Player Taps Screen";
	}
}
