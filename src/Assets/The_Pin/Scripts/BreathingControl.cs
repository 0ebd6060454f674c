using UnityEngine;

public class BreathingControl : MonoBehaviour
{
	[Range(0,3)]
	public float Breathing; // Value we can use from anothe script to control the intensity of the breath
	private float BreathingX; // This is our final value we use for alter
	public float StartX; // Stops us from moving on the X

	private float OldZ;

	void Start ()
	{

	}

	void Update ()
	{
		// Creates our breathing value 
		BreathingX = Mathf.SmoothStep(Breathing, -Breathing, Mathf.PingPong(Time.time/3, 1));

		// This allows us do go back to round, so it we are flipping around, we trigger more based on is speed
		float MovingX = Mathf.MoveTowardsAngle(transform.localEulerAngles.x, StartX + BreathingX, Breathing);

		// Allows movement
		transform.localEulerAngles = new Vector3(MovingX, transform.localEulerAngles.y, transform.localEulerAngles.z);

	}
}
