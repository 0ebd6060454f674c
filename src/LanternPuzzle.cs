/*
 * Runs a puzzle where every flame must be out at the same time. A tap or click near a lit flame
 * puts it out, and each unlit flame relights after its own delay. Start caches each flame's audio,
 * animation and box into arrays indexed like Flames. LateUpdate tests input and sets this object's
 * volume from the share of flames out. It then either finishes when all are out, or counts down
 * relight timers and keeps lit flames on the loop clip.
 */
using UnityEngine;

public class LanternPuzzle : MonoBehaviour 
{
	public Camera TheCamera; 
	public GameObject MelmelinTriggerOff; //Assign your MelmelinTriggerOff here

	public AudioClip FlameOut;
	private AudioSource MyAudioSource;

	public GameObject[] Flames;
	/// <summary>
	/// One delay in seconds per flame, read with the same index as Flames, so it needs at least as
	/// many entries.
	/// </summary>
	public float[] ReigniteDelays;
	
	private bool[] IsOn;
	private float[] Timer;
	private AudioSource[] MyAudio;
	private Animation[] MyAnimation;
	private BoxCollider[] MyBox;
	
	/// <summary>
	/// Number of flames currently out; raised on each tap and lowered on each relight.
	/// </summary>
	private int TotalFlamesOut;

	private bool IsComplete;
	public AnimationClip FlameStartAnim;
	public AnimationClip FlameLoopAnim;
	public AnimationClip FlameTappedAnim;

	/// <summary>
	/// Use this for Initialization
	/// </summary>
	private void Start () 
	{
		MyAudioSource = GetComponent<AudioSource>();
		MyAudioSource.volume = 1;
		
		IsOn = new bool[Flames.Length];
		Timer = new float[Flames.Length];
		MyAudio = new AudioSource[Flames.Length];
		MyAnimation = new Animation[Flames.Length];
		MyBox = new BoxCollider[Flames.Length];
		
		for(int i = 0; i < Flames.Length; ++i)
		{
			Timer[i] = ReigniteDelays[i];
			
			MyAudio[i] = Flames[i].GetComponent<AudioSource>();
			
			IsOn[i] = true;
			
			MyAnimation[i] = Flames[i].GetComponent<Animation>();
			MyBox[i] = Flames[i].GetComponent<BoxCollider>();
		}
	}

	/// <summary>
	/// Checks for when Update is finished incase the display is removed in the Update function
	/// </summary>
	private void LateUpdate()
	{
		if (Input.touchCount >= 1 && !IsComplete)
		{
			Touch[] MyTouches;
			MyTouches = Input.touches;

			foreach (Touch T in MyTouches)
			{
				if (T.phase == TouchPhase.Began)
				{
					Vector3 TappedPoint = TappedPos(T.position);
					for (int i = 0; i < Flames.Length; ++i)
					{
						if (IsOn[i])
						{
							Vector3 FlameScreenPos = TheCamera.WorldToScreenPoint(Flames[i].transform.position);

							if (Vector2.Distance(FlameScreenPos, TappedPoint) < TapRange(MyBox[i], Flames[i].transform.position))
							{
								IsOn[i] = false;
								
								MyAnimation[i].Stop();
								MyAnimation[i].clip = FlameTappedAnim;
								MyAnimation[i].Play();	
								
								MyAudio[i].Stop();
								MyAudio[i].clip = FlameOut;
								MyAudio[i].Play();
								
								TotalFlamesOut += 1;
							}
						}
					}
				}
			}
		}else if (Input.GetMouseButtonDown(0) && !IsComplete)
		{
			Vector2 TappedPoint = TappedPos(Input.mousePosition);
			for (int i = 0; i < Flames.Length; ++i)
			{
				if (IsOn[i])
				{
					Vector2 FlameScreenPos = TheCamera.WorldToScreenPoint(Flames[i].transform.position);

					if (Vector2.Distance(FlameScreenPos, TappedPoint) < TapRange(MyBox[i], Flames[i].transform.position))
					{
						IsOn[i] = false;
						
						MyAnimation[i].Stop();
						MyAnimation[i].clip = FlameTappedAnim;
						MyAnimation[i].Play();	
						
						MyAudio[i].Stop();
						MyAudio[i].clip = FlameOut;
						MyAudio[i].Play();
						
						TotalFlamesOut += 1;
					}
				}
			}
		}
		
		// Volume falls as flames go out: with 4 flames and 1 out it is 0.75, reaching 0 when all
		// are out.
		MyAudioSource.volume = 1 -(TotalFlamesOut / (Flames.Length * 1.0f));
		
		// Checked after input and before the timers, so tapping the last lit flame completes the
		// puzzle that frame; disabling the component stops further LateUpdate calls.
		if(!IsComplete && TotalFlamesOut >= Flames.Length)
		{
			IsComplete = true;
			
			MelmelinTriggerOff.SetActive(false);
			enabled = false;
		}else{
			
			for(int i = 0; i < Flames.Length; ++i)
			{
				if(!IsOn[i])
				{
					Timer[i] -= Time.deltaTime;
					
					if(Timer[i] <= 0)
					{
						// The timer refills from its delay, ready for the next time this flame is
						// put out.
						Timer[i] = ReigniteDelays[i];

						IsOn[i] = true;
						MyAnimation[i].Stop();
						MyAnimation[i].clip = FlameStartAnim;
						MyAnimation[i].Play();	
						
						TotalFlamesOut -= 1;
					}
				}
				
				// Switches a lit flame to the loop clip once its current clip has ended, such as
				// the start clip after a relight.
				if(!MyAnimation[i].isPlaying && IsOn[i])
				{
					MyAnimation[i].Stop();
					MyAnimation[i].clip = FlameLoopAnim;
					MyAnimation[i].Play();
				}
			}
		}
	}

	/// <summary>
	/// Returns the tap radius in pixels, measured on screen from the flame's projected position to
	/// the projected max corner of its box at the flame's depth.
	/// </summary>
	private float TapRange(BoxCollider Box, Vector3 Pos)
	{
		Box.enabled = true;

		//Works out the distance the touch has to be away from the flame to be considered a tap
		Vector3 Max = new Vector3(Box.bounds.max.x, Box.bounds.max.y, Box.gameObject.transform.position.z);
		Vector2 MaxEdgeScreenPos = TheCamera.WorldToScreenPoint(Max);
		Vector2 CenterScreenPos = TheCamera.WorldToScreenPoint(Pos);
		return Vector3.Distance(CenterScreenPos, MaxEdgeScreenPos);
	}

	private Vector3 TappedPos(Vector2 InputPos)
	{
		return InputPos;
	}
}
