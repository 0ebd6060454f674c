using UnityEngine;

/// <summary>
/// Plays ChangeFaces once or looping; an entry with WaitForEnable stops the script after its fade
/// until something enables it again.
/// </summary>
public class MagFaceChange : MonoBehaviour
{
	
	private UI2DSprite Face01, Face02;
	[System.Serializable]
	public class Sequence
	{
        // How long until to start the blend
		public float DelayBeforeChnage;
        // What is the next image
		public Sprite NextFace;
        // How speedy should the blend be
		public float SpeedChange;
		/// <summary>
		/// Read for the current entry in SetUp; re-enabling then resumes with the following entry.
		/// </summary>
		public bool WaitForEnable;
	}
	// Animation Sequences
	[Space(10)] public Sequence[] ChangeFaces;
	private float StartTime;
	private int CurrentFace; 
	[Tooltip("Loop Sequence")][Space(10)] public bool Looping;
	private bool NeedsReset = false;
	private bool Pause = false;
	void Start ()
	{

        FindMagFaces MagicianHolder = GetComponentInChildren<FindMagFaces>();
		if(MagicianHolder == null)
		{
			Debug.LogWarning("Magician Holder is missing FindMagFaces");
			Debug.Break();
		}
		// Get face set
		Face01 = MagicianHolder.MagFace01;
		Face02 = MagicianHolder.MagFace02;


		if (ChangeFaces.Length > 0) {
			SetUp ();
        } else {
			enabled = false;
		}
	}
    // Setup the Magican with the given Settings
	private void SetUp ()
	{
        // Reset the timer
		StartTime = Time.time;
		// Face01 is left alone here, so FaceReset must run first or Face01 would not cover the new
		// sprite.
		Face02.sprite2D = ChangeFaces [CurrentFace].NextFace;
		Pause = ChangeFaces [CurrentFace].WaitForEnable;
	}
	// Magican has been disabled, Reset him
	private void FaceReset ()
	{
		Face01.sprite2D = Face02.sprite2D;
		// Adding 1 - a sets alpha to exactly 1, even when the last fade went below zero.
		Face01.color += new Color (0, 0, 0, 1 - Face01.color.a);
	}

	void Update ()
	{
        // Do we need to reset?
		if (NeedsReset) { 
			// Restarting here makes the delay count from the re-enable rather than from when the
			// script stopped.
			SetUp();
			NeedsReset = false;
			return;
		}
        // Has the correct time passed?
		if (Time.time - StartTime > ChangeFaces[CurrentFace].DelayBeforeChnage) {
			// Remove one set of eyes from the screen
			if (Face01.color.a > 0) { 
				Face01.color -= new Color (0, 0, 0, ChangeFaces[CurrentFace].SpeedChange * Time.smoothDeltaTime);
			} else if (Face01.color.a <= 0) {
				// We've faded the Image we need to shuffle it along
				CurrentFace ++;
				// Have we hit the last image
				if(CurrentFace == ChangeFaces.Length)
				{
                    // Reset the array
					CurrentFace = 0;
                    // Do we loop
					if(!Looping)
					{
						// CurrentFace is already 0, so enabling again replays the sequence from
						// the start.
						enabled = false;
						NeedsReset = true;
						FaceReset();
                    }// We're looping, Should we wait for the SCript to be enabled
					else if(Pause){
						NeedsReset = true;
						enabled = false;
						FaceReset();
					}else{	// We're looping we can just carry on
						FaceReset();
						SetUp();
					}
				}// We hit a point where we need to stop
				else if (Pause)
                {
                    // Turn off the script
					enabled = false;
                    // Reset the Magican on the next trigger, This way we dont end up stuck in a half-state
					NeedsReset = true;
                    // Reset the images   
					FaceReset();
				}else{// We hit a point but dont need the stop, so just loop again
					// FaceReset must precede SetUp: it copies the sprite just revealed onto Face01
					// before Face02 takes the next one.
					FaceReset();
					SetUp();
				}
			}
		}
	}
}
