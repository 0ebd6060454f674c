using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tap-driven meter. Taps raise TotalAmount (0 to 1), which moves each target from its start pose
/// towards MoveTo and RotateTo. Once the smoothed Timer reaches FinishBefore, the peer completes,
/// holds for EndDelay, returns to the start pose and then disables this component.
/// </summary>
public class TapToPeer : MonoBehaviour
{
	#region Inspector

	// Settings
	public Sequence[] TheTargets;						[Tooltip("Main Camera the player clicks from")]
	public Camera TheCamera;
	/// <summary>
	/// Deactivated DelayTrigger seconds after completion, once per peer.
	/// </summary>
	public GameObject MelmelinTriggerOff;
	[Tooltip("X = Min, Y = Max. Glow size at the Start and end of the peer")]
	public Vector2 GlowMinMax = new Vector2(0.1f,3); 		[Tooltip("X = Max, Y = Min. Power of a tap at the start and end of the peer")]
	public Vector2 IncreaseMaxMin = new Vector2(5,1); 		[Tooltip("Constant push back force")]
	public float Decrease = 2; 				
	[Tooltip("Delay before MELMELIN Trigger")]
	public float DelayTrigger;
	/// <summary>
	/// Private, so the inspector never shows it. It is the fraction of the gap Timer closes towards
	/// TotalAmount each frame: 0.05 means 5% per frame, so the catch-up speed depends on frame
	/// rate.
	/// </summary>
	[Range(0,1)]private float Smoothing = 0.05f;	
	[Range(0,1)][Tooltip("Finish before, Removes smooth finish")]
	public float FinishBefore = 1; 			
	[Tooltip("Delay before TheTarget moves back to start position")]
	public float EndDelay = 1; 				
	public float ReturnSpeed = 0.5f;
	
	[Tooltip("Small break between receiving another tap")]
	public float TapBreak = 0.1f;				
	[Tooltip("This is the flash behind")]
	public UITextureSliced BackGlow;

	// Toggle feature
	[Header("Toggle During")]
	[Tooltip("Toggles gameobject during peer")]
	public Sequence2[] ToggleObjets;

	// Enabled at end
	[Header("Enabled when finished")]
	public Behaviour[] Components;
	public GameObject[] GameObjects;
	[Space(10f)]
	public UI2DSprite[] TapRings;
	public TapPeerFeedback FeedbackScript;

	#endregion
	#region Private

	private UITextureSliced MyTexture;
	private BoxCollider MyBox;

	/// <summary>
	/// Once set, it blocks new taps, decay and the forward pose, and switches LateUpdate to the
	/// return branch.
	/// </summary>
	private bool IsComplete;
	/// <summary>
	/// After the meter fills, further taps still restart TapWait but add nothing.
	/// </summary>
	private bool LastFlash;
	/// <summary>
	/// Each tap adds Lerp(IncreaseMaxMin.x, IncreaseMaxMin.y, TotalAmount) / 100. With 5 and 1 that
	/// is 0.05 when empty, 0.03 at half and about 0.01 near full.
	/// </summary>
	private float TotalAmount;
	private float Timer;
	private bool FadedIn;
	/// <summary>
	/// Set by each accepted tap and cleared TapBreak seconds later. Taps in between are ignored, so
	/// only one tap counts per frame.
	/// </summary>
	private bool IsWorking;

	#endregion
	#region Sequencing

	/// <summary>
	/// The hidden fields are filled in Start from the target's scene pose, so whatever is typed
	/// into them is overwritten.
	/// </summary>
	[Serializable]
	public class Sequence
	{
		[Tooltip("This is the object that will be Moving")]
		public GameObject TheTarget;
		public Vector3 MoveTo;
		[HideInInspector]
		public Vector3 MoveFrom;
		public Vector3 RotateTo;
		[HideInInspector]
		public Quaternion RotateToQ;
		[HideInInspector]
		public Quaternion RotateFrom;
	}

	[Serializable]
	public class Sequence2
	{
		[HideInInspector]
		public string ObjectName;
		public GameObject TheObject;
		[HideInInspector]
		public bool BeenToggled;
		[Tooltip("Will reset if peer falls back under 'ToggleOver' value")]
		public bool WillReset;
		/// <summary>
		/// Compared against TotalAmount, not Timer, so a toggle follows the raw meter without
		/// smoothing.
		/// </summary>
		[Range(0.1f,1)]
		[Tooltip("Object will be enabled when peer is over this percent")]
		public float ToggleOver = 0.5f;
	}

	#endregion

	// Use this for initialization
	void Start ()
	{
		// Sets everything up
		MyTexture = GetComponent<UITextureSliced>();
		MyBox = GetComponent<BoxCollider>();
		// TotalAmount is 0 here, so targets start exactly at their captured pose.
		Timer = TotalAmount;

		// Gets the target positions
		foreach(Sequence Sec in TheTargets)
		{
			// Getting all settings
			Sec.MoveFrom = Sec.TheTarget.transform.localPosition;
			Sec.RotateToQ = Quaternion.Euler(Sec.RotateTo);
			Sec.RotateFrom = Sec.TheTarget.transform.localRotation;
		}
	}

	void LateUpdate ()
	{
		// If player taps
		if(Input.touchCount >= 1 && !IsComplete)
		{
			Touch[] Taps = Input.touches;

			foreach(Touch Tap in Taps)
			{
				if(Tap.phase == TouchPhase.Began)
				{
					var ScreenPos = TheCamera.WorldToScreenPoint(transform.position);
					
					// The tap counts when it lands within TapRange pixels of this object's screen
					// position.
					if(Vector2.Distance(ScreenPos, Tap.position) < TapRange() && !IsComplete && !IsWorking)
					{
						// Has been tapped!
						BeenTapped();
					}
				}
			}
		}
		// If player uses mouse inside editor
		else if(Input.GetMouseButtonDown(0) && !IsComplete)
		{
			// Only reached when there are no touches this frame, so touch input takes priority
			// over the mouse.
			var ScreenPos = TheCamera.WorldToScreenPoint(transform.position);

			if(Vector2.Distance(ScreenPos, Input.mousePosition) < TapRange() && !IsComplete && !IsWorking)
			{
				// Has been tapped!
				BeenTapped();
			}
		}

		// Fade in
		if(!FadedIn)
		{
			// Alpha rises by 1 per second, so fading in from 0 takes about half a second.
			if(MyTexture.color.a >= 0.5f)
			{
				FadedIn = true;
			}
			else
			{
				// Fades in the texture
				MyTexture.color += new Color(0,0,0,Time.deltaTime);
			}
		}
		// Fade out background texture
		if(BackGlow.color.a > 0)
		{
			// BeenTapped resets alpha to 1, so each glow flash lasts about one second.
			BackGlow.color -= new Color(0,0,0,Time.deltaTime);
		}

		// While not completed, hold the texture back!
		if(!IsComplete)
		{
			// Moves the texture on your locked position
			Timer = Mathf.Lerp(Timer,TotalAmount, Smoothing);

			// Moves the texture on your locked position
			foreach(Sequence Sec in TheTargets)
			{
				Sec.TheTarget.transform.localPosition = Vector3.Lerp(Sec.MoveFrom, Sec.MoveTo, 	Timer);
				Sec.TheTarget.transform.localRotation = Quaternion.Lerp(Sec.RotateFrom, Sec.RotateToQ, Timer);
			}

			// Fills up the lock on screen
			foreach(UI2DSprite Img in TapRings)
			{
				// Mathf.Lerp clamps its t value, so the ring fill never goes past 0.25, even while
				// Timer passes FinishBefore.
				Img.fillAmount = Mathf.Lerp(0, 0.25f, Timer/FinishBefore);
			}

			// If finished before this over, then complete, easier to combat no smooth finish
			if(Timer >= FinishBefore)
			{
				// Pinning Timer and TotalAmount to FinishBefore holds the pose. IsComplete keeps
				// StartFinished from starting twice.
				IsComplete = true;
				Timer = FinishBefore;
				StartCoroutine(StartFinished());
				TotalAmount = FinishBefore;
				// Returning skips the toggle pass for this frame.
				return;
			}
			// If slowly coming down
			if(TotalAmount > 0 && TotalAmount < FinishBefore)
			{
				// Decay runs only strictly between 0 and FinishBefore. Decrease 2 drains 0.2 per
				// second.
				TotalAmount -= Decrease * Time.smoothDeltaTime/10f;
				TotalAmount = Mathf.Clamp(TotalAmount, 0, 1);
			}
		}
		// When the peer has been completed
		else if(IsComplete)
		{
			// Waits a given time, then takes the position away
			EndDelay -= Time.deltaTime;

			// If there is no delay, start taking it away
			if(EndDelay <= 0)
			{
				// Timer drops from FinishBefore to 0 at ReturnSpeed per second: 1 / 0.5 takes 2
				// seconds.
				Timer -= ReturnSpeed * Time.deltaTime;

				// Moves the texture back to its origin
				foreach(Sequence Sec in TheTargets)
				{
					// MoveTo and RotateToQ were overwritten during the delay with the held pose,
					// so this eases from that pose back to the start.
					Sec.TheTarget.transform.localPosition = Vector3.Lerp(Sec.MoveFrom, Sec.MoveTo, 	Mathf.SmoothStep(0,1,Timer));
					Sec.TheTarget.transform.localRotation = Quaternion.Lerp(Sec.RotateFrom, Sec.RotateToQ, Mathf.SmoothStep(0,1,Timer));
				}

				// Removes the script when the texture is in its starting position
				if(Timer <= 0)
				{
					// Disabling stops LateUpdate, so the snap below runs once.
					enabled = false;

					// Just makes sure it is completely at the start
					foreach(Sequence Sec in TheTargets)
					{
						Sec.TheTarget.transform.localPosition = Sec.MoveFrom;
						Sec.TheTarget.transform.localRotation = Sec.RotateFrom;
					}
					return;
				}
			}
			// Sets so its ready for the return
			else
			{
				// Moves the texture back to its origin
				foreach(Sequence Sec in TheTargets)
				{
					// Recaptured every frame of the delay so the return starts from wherever the
					// targets currently sit.
					Sec.MoveTo = Sec.TheTarget.transform.localPosition;
					Sec.RotateToQ = Sec.TheTarget.transform.localRotation;
				}
			}
		}

		// This allows objects to fade in or fade out during the peer

		// Toggles items when the touch reaches a certain number
		if(ToggleObjets != null)
		{
			for(int i = 0; i < ToggleObjets.Length; i++)
			{	
				if(!ToggleObjets[i].BeenToggled) 
				{
					if(TotalAmount >= ToggleObjets[i].ToggleOver)
					{
						// Flips the object's current state rather than setting it, so an object
						// active in the scene is switched off. BeenToggled stops it flipping every
						// frame.
						ToggleObjets[i].TheObject.SetActive(!ToggleObjets[i].TheObject.activeSelf);
						ToggleObjets[i].BeenToggled = true;
					}
				}
				else if(ToggleObjets[i].WillReset && TotalAmount < ToggleObjets[i].ToggleOver)
				{
					// Only objects with WillReset flip back, and only when the meter falls under
					// their threshold.
					ToggleObjets[i].TheObject.SetActive(!ToggleObjets[i].TheObject.activeSelf);
					ToggleObjets[i].BeenToggled = false;
				}
			}
		}
	}

	// This is fired whenever the user taps successfully!
	void BeenTapped()
	{
		// Sets so they can't tap endlessly to cheat!
		IsWorking = true;

		// Only add to the meter when not flashing at the end of a full peer
		if(!LastFlash)
		{
			// Spawns feedback sprite for each tap
			FeedbackScript.SpawnFeedBack();

			// Adds a little more power to the end of each tap
			TotalAmount += Mathf.Lerp(IncreaseMaxMin.x/100f, IncreaseMaxMin.y/100f, TotalAmount);

			// If peer is not finished
			if(!IsComplete)
			{
				// If peer is finished
				if(TotalAmount >= 1)
				{
					// Last flash
					LastFlash = true;

					// If completed, does something
					HasFinished();

					// Does a flash
					MyTexture.color = new Color(MyTexture.color.r, MyTexture.color.g, MyTexture.color.b, 0.8f);

					// Added once, because LastFlash blocks later passes. It fades alpha from 0.8
					// to 0 over 0.8 seconds after a 1 second delay.
					TweenAlpha Fade = gameObject.AddComponent<TweenAlpha>();
					Fade.from = 0.8f;	
					Fade.to = 0;
					Fade.duration = 0.8f;
					Fade.delay = 1;
				}

				// This is the pulsing glow
				BackGlow.gameObject.transform.localScale = new Vector3(Mathf.Lerp(GlowMinMax.x, GlowMinMax.y, TotalAmount),Mathf.Lerp(GlowMinMax.x, GlowMinMax.y, TotalAmount),Mathf.Lerp(GlowMinMax.x, GlowMinMax.y, TotalAmount));
				// Glow scale follows the meter between GlowMinMax.x and GlowMinMax.y. Alpha 1
				// restarts the fade in LateUpdate.
				BackGlow.color = new Color(BackGlow.color.r, BackGlow.color.g, BackGlow.color.b, 1);
			}
		}

		// Sets can tap again
		StartCoroutine(TapWait());
	}

	// If this peer completes, start something
	void HasFinished()
	{
		// Starts one of the components, only used when one is needed
		if(Components != null && Components.Length > 0)
		for(int i = 0; i < Components.Length; i++)
		{
			if(Components[i] != null)
			{
				// Inverts each component's enabled state, so one already enabled in the scene ends
				// up disabled. Null entries are skipped.
				Components[i].enabled = !Components[i].enabled;
			}
		}

		// Same as Above
		if(GameObjects != null && GameObjects.Length > 0)
		for(int i = 0; i < GameObjects.Length; i++)
		{
			if(GameObjects[i] != null)
			{
				// Inverts active state, the same as the components above.
				GameObjects[i].SetActive(!GameObjects[i].activeSelf);
			}
		}
	}

	// Small wait so the texture doesn't glitch
	IEnumerator TapWait()
	{
		yield return new WaitForSeconds(TapBreak);
		IsWorking = false;
	}

	/// <summary>
	/// Started once, on the frame the peer completes.
	/// </summary>
	IEnumerator StartFinished()
	{
		yield return new WaitForSeconds(DelayTrigger);
		MelmelinTriggerOff.SetActive(false);
	}

	/// <summary>
	/// Returns the screen distance from the object's centre to the box's max x/y corner at the
	/// object's depth. The tap radius therefore tracks the box's on-screen size as the camera
	/// moves. Needs a BoxCollider on this object.
	/// </summary>
	float TapRange()
	{
		Vector3 EdgeBox = new Vector3(MyBox.bounds.max.x, MyBox.bounds.max.y, transform.position.z);
		Vector2 MaxEdgeScreenPos = TheCamera.WorldToScreenPoint(EdgeBox);

		Vector2 CenterScreenPos = TheCamera.WorldToScreenPoint(transform.position);

		return Vector3.Distance(CenterScreenPos, MaxEdgeScreenPos);
	}
}
