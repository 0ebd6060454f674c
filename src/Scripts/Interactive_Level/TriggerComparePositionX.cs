/*
 * Activates when every object in CompareObjects is within XTolerance of the first one's local x,
 * or farther than XTolerance when IsEquals is false. TryActivate is called only on a state change.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerComparePositionX : TriggerBase
{
	public List<GameObject> CompareObjects = new List<GameObject>();
	public bool IsEquals = true;
	public int XTolerance = 5;
	
	public override void OnUpdate(LayerController layer)
	{
		if (!Application.isPlaying)
		{
			return;
		}
		
		base.OnUpdate(layer);
		
		bool activate = false;

		float compareX = CompareObjects[0].transform.localPosition.x;

		activate = CompareObjects.TrueForAll(el =>
		{
			if (el == CompareObjects[0])
			{
				return true;
			}

			if (IsEquals)
			{
				// Floor comes before Abs. A difference of -5.2 floors to -6 and fails a tolerance
				// of 5, while +5.2 floors to 5 and passes.
				return Mathf.Abs(Mathf.FloorToInt(el.transform.localPosition.x - compareX)) <= XTolerance;
			}
			else 
			{
				return Mathf.Abs(Mathf.FloorToInt(el.transform.localPosition.x - compareX)) > XTolerance;
			}
		});

		if (activate != Activated)
		{
			TryActivate(activate);
		}
	}
}
