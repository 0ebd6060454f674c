using UnityEngine;

/// <summary>
/// Repeats ChangeFaces forever by fading a copy of the current sprite out over the next one.
/// </summary>
public class MagFaceBlink : MonoBehaviour
{
	
	private UI2DSprite Face01, Face02;
	// Have we attached a MagFaceChange script
	private MagFaceChange MainFaceChanger;

	[System.Serializable]
	public class Sequence
	{
        // How long until to start the blend
		public float DelayBeforeChnage;
        // What is the next image
		public Sprite NextFace;
        // How speedy should the blend be
		public float SpeedChange;
	}
	// Animation Sequences
	[Space(10)] public Sequence[] ChangeFaces;
	private float StartTime;
	private int CurrentFace; 
	private bool Looping;
	void Start ()
	{
        // Is there a MagFaceChanger attached, this makes the script a sub-script of it
		MainFaceChanger = gameObject.GetComponent<MagFaceChange> ();

		// GetComponentInChildren also searches this object itself.
		FindMagFaces MagicianHolder = GetComponentInChildren<FindMagFaces>();
		if(MagicianHolder == null)
		{
			Debug.LogWarning("Magician Holder is missing FindMagFaces");
			Debug.Break();
		}
		// Get face set
		Face01 = MagicianHolder.MagFace01;
		Face02 = MagicianHolder.MagFace02;

        // We have a valid List
		if (ChangeFaces.Length > 0) {
			// SetUp puts Face02's sprite on Face01 at full alpha and loads the next sprite into
			// Face02, so fading Face01 out reveals it.
			SetUp ();
        } else {// We dont have a valid List, Block;
			// With no entries Update would index an empty array, so the script stays off.
			enabled = false;
		}
	}
    // Setup the Magican with the given Settings
	private void SetUp ()
	{
        // Reset the timer
		StartTime = Time.time;
        // Blend both Imagess together
		Face01.sprite2D = Face02.sprite2D;
        // Set the first face to be invisable
		Face01.color += new Color (0, 0, 0, 1 - Face01.color.a);
        // Set the next Image
		Face02.sprite2D = ChangeFaces [CurrentFace].NextFace;

	}


	/// <summary>
	/// Alpha drops by SpeedChange per second, so SpeedChange 2 fades from alpha 1 in about 0.5 s.
	/// </summary>
	void Update ()
	{
        // Are we attached to a Magican Change Script, If so we are a sub-script of it
		if (MainFaceChanger != null) {
            // The MagFaceChanger is in a Idle/Blink Situation
			if (!MainFaceChanger.enabled) {
                // Has it been long enough to trigger a blend over
				if (Time.time - StartTime > ChangeFaces[CurrentFace].DelayBeforeChnage)
                {
                    // Has the Blend finished?
					if (Face01.color.a > 0) {
                        // Nope, Keep going
						Face01.color -= new Color (0, 0, 0, ChangeFaces[CurrentFace].SpeedChange * Time.smoothDeltaTime);
					} else if (Face01.color.a <= 0) {
                        // It has, next Image
						CurrentFace ++;
						// Wrap to the first entry so the sequence repeats.
						if(CurrentFace == ChangeFaces.Length)
						{
							CurrentFace = 0;
						}
                        // Reset
						SetUp();
                    }
                }
            } else {// MagFaceChanger is still playing, Freeze the timer
				// Moving StartTime by the frame time keeps the elapsed delay frozen while
				// MagFaceChange runs, so it resumes where it stopped.
				StartTime += Time.deltaTime;
			}
        } else { // We're a standalone script
            // Has it been long enough to trigger a blend over
			if (Time.time - StartTime > ChangeFaces[CurrentFace].DelayBeforeChnage)
            {
                // Has the Blend finished?
				if (Face01.color.a > 0) {
                    // Nope, Keep going
					Face01.color -= new Color (0, 0, 0, ChangeFaces[CurrentFace].SpeedChange * Time.smoothDeltaTime);
				} else if (Face01.color.a <= 0) {
						// It has, next Image
						CurrentFace ++;
						if(CurrentFace == ChangeFaces.Length)
						{
							CurrentFace = 0;
						}
						// Reset
						SetUp();
						
				}
			}
		}
	}

}
