using UnityEngine;

/// <summary>
/// Needs PuzzleRotatingRings and ResetRings on the same object.
/// </summary>
public class RingSpinBack : MonoBehaviour
{
	private PuzzleRotatingRings TheRings;
	private ResetRings LockRings;

	void Start ()
	{
		TheRings = GetComponent<PuzzleRotatingRings>();
		LockRings = GetComponent<ResetRings>();
	}

	void Update ()
	{
		// Checks for the screen to be up, then forces a check and a rest for the pins
		if(Input.GetMouseButtonUp(0) && !TheRings.IsSolved)
		{
			// Runs on every mouse release while the puzzle is unsolved.
			LockRings.RingReset();
		}
	}
}
