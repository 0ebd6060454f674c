using UnityEngine;

/// <summary>
/// Moves this object in a figure-of-eight bob whose size and speed follow the player's current
/// speed relative to its target speed.
/// </summary>
public class WalkingController : MonoBehaviour
{
	public float SpeedPower = 1; // Speed that can be altered
	public float MovingSpeed; // Current speed
	/// <summary>
	/// Speed ratio from 0 up to 1.1. The 1.1 factor puts the ratio at full target speed slightly
	/// above 1.
	/// </summary>
	private float MS; // value for Mathf.lerp at the bottom

	/// <summary>
	/// Stride progress. It reaches 1 after 2 / TotalSpeed seconds, then waits for movement to start
	/// the next stride.
	/// </summary>
	private float WalkCylce; // Holds the cycle to understand where its currently at

	private bool Stepped; // True if we have started our Walking cycle

	/// <summary>
	/// Rounded to a whole number. 0.5 becomes floor(1.5) / 3 = 0.333, rounded to 0, while 0.7
	/// becomes 0.667, rounded to 1. A value of 0 freezes the bob.
	/// </summary>
	public float TotalSpeed; // The speed you are walking at

	public float XValue;
	public float YValue;

	private float XV; // used to pass along localposition data for the X
	private float YV; // used to pass along localposition data for the Y

	private float WalkingTimer; // Used with the Sine function to determine where we are

	private Vector3 OldPos;

	// Use this for initialization
	void Start ()
	{
		WalkingTimer = 0;
		OldPos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Player movement
		if(transform.position != OldPos)
		{
			// Sets movingspeed
			MS = Mathf.InverseLerp(0, GameData.Instance.PlayerController.currSpeedTarget, 
				GameData.Instance.PlayerController.currSpeed) * 1.1f;
		}
		// If we're not moving
		else
		{
			MS = 0;
		}


		// Keeps our speed at a nice level
		MovingSpeed = Mathf.Lerp(MovingSpeed, MS, 0.1f); // the lower the smooth value (0.1f), the more jumpy the animation


		// Moving After the start
		if(WalkCylce < 1)
		{
			// Total speed
			TotalSpeed = MovingSpeed * SpeedPower;

			// Removes stuttering/ glitches and makes movement more smoother
			TotalSpeed = Mathf.RoundToInt(Mathf.Floor(TotalSpeed * 3f)/3f);

			// Walking timers
			WalkingTimer += Time.deltaTime * TotalSpeed; // if Time stopped, the effect would stop

			// Using X and Y in a figure of 8 motion
			XV = Mathf.Lerp(0, 1, Mathf.SmoothStep( 0, 1, Mathf.PingPong(WalkingTimer/2, 1)));
			// Y ping-pongs twice as fast as X, which traces the figure of eight.
			YV = Mathf.Lerp(0, 1, Mathf.SmoothStep( 0, 1, Mathf.PingPong(WalkingTimer, 1)));


			// Actual walking motion
			transform.localPosition = new Vector3(XV * XValue * (MovingSpeed/2), YV * YValue * (MovingSpeed/1.3f), transform.localPosition.z);

			// Walking Cylce
			WalkCylce += Time.deltaTime * TotalSpeed/2;
		}
		// Allows us to glide at the end of the stride is we are still hitting enough speed
		else if(MovingSpeed > 0)
		{
			if(!Stepped)
			{
				Stepped = true;
			}

			// Gets us ready for the next Stride.
			if(MS > 0)
			{
				// A new stride begins only if the player is still moving this frame.
				WalkCylce = 0;
				Stepped = false;
			}
		}
		// Allows us to end
		else
		{
			if(!Stepped)
			{
				Stepped = true;
			}
		}

		// Recorded after the bob is applied, so next frame's comparison only sees movement from
		// elsewhere.
		OldPos = transform.position;
	}
}
