/*
 * On each mouse release, waits about 0.1 seconds and then calls Check once on the sibling
 * PuzzleRotatingRings; a new release restarts the countdown.
 */
using UnityEngine;

public class ForceCheck : MonoBehaviour
{
	private float Wait;
	private bool Checking;

	private PuzzleRotatingRings MyCheck;

	void Start ()
	{
		MyCheck = GetComponent<PuzzleRotatingRings>();
	}

	void Update ()
	{
		if(Input.GetMouseButtonUp(0))
		{
			Wait = 0.1f;
			Checking = true;
		}

		if(Checking)
		{
			if(Wait > 0)
			{
				Wait -= Time.deltaTime;
			}
			else if(Wait <= 0)
			{
				MyCheck.Check();
				Checking = false;
			}
		}
	}
}
