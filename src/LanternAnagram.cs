/*
 * Runs a puzzle where flames must be tapped in a set order, with each flame standing for one or
 * more letter positions. Start attaches a LanternAnagramChild to each flame listed in WordLength.
 * Each child gets paired lists of the positions and letter objects it can stand for. Each
 * LateUpdate tests new taps against untapped flames and passes hits to CheckTappedObj, which
 * either advances NextLetterToPress or, after at least one right tap, raises ResetAll. The rest of
 * LateUpdate slides revealed letters home, fades and resets everything while ResetAll holds, and
 * finishes once every flame is tapped.
 */
using UnityEngine;
using System.Linq;
using System;

public class LanternAnagram : MonoBehaviour 
{
	public Camera TheCamera; 
	public GameObject MelmelinTriggerOff; //Assign your MelmelinTriggerOff here

	public AudioClip WrongSound;
	public SFX WrongSoundSFX;
	/// <summary>
	/// Filled in Start from the children of the object named "Layers", not from WordLength;
	/// completion waits for every entry here to be tapped.
	/// </summary>
	private LanternAnagramChild[] LAChild;
	/// <summary>
	/// One entry per letter position, in tap order; the array index is the value compared with
	/// NextLetterToPress.
	/// </summary>
	public Sequence[] WordLength;
	public GameObject[] AlsoFadeOut;
	/// <summary>
	/// Index into WordLength of the position the next right tap must fill; it returns to 0 only
	/// when a reset ends.
	/// </summary>
	int NextLetterToPress;
	private bool IsComplete;

	[System.Serializable]
	public class Sequence 
	{
		[HideInInspector]
		public string LetterName;
		public GameObject Letter;
		[HideInInspector]
		public UILabel MyLable;
		/// <summary>
		/// Read from the label in Start; right letters are tinted with it and reset fades lerp from
		/// clear back toward it.
		/// </summary>
		[HideInInspector]
		public Color MyLableColour;
		/// <summary>
		/// Fade weight during a reset, counting down from 1 at 2.5 per second; under 0.1 an active
		/// letter is hidden.
		/// </summary>
		[HideInInspector]
		public float ColourTimer;
		/// <summary>
		/// Home position read in Start; a revealed letter slides from its flame back to here.
		/// </summary>
		[HideInInspector]
		public Vector3 LetterPos;
		/// <summary>
		/// Slide progress from StartPos to LetterPos, advancing 2 per second, so the slide takes
		/// half a second.
		/// </summary>
		public float Timer;
		/// <summary>
		/// Vector3.zero means not yet captured; the first LateUpdate after the letter appears
		/// records its position here.
		/// </summary>
		[HideInInspector]
		public Vector3 StartPos;
		public AudioClip RightSound;
		/// <summary>
		/// A flame listed under several entries gets one child component that holds all their
		/// indices.
		/// </summary>
		public GameObject[] PossibleFlames;
	}

	/// <summary>
	/// Handed to each child as FloatScale, which multiplies the size of its wrong-letter float.
	/// </summary>
	public float WrongLetterScale = 1;
	public AnimationClip FlameStartAnim;
	public AnimationClip FlameLoopAnim;
	public AnimationClip FlameTappedAnim;
	public AnimationClip FlameWrongAnim;

	private float VolumeForMotifs = 0.8f;
	/// <summary>
	/// Use this for Initialization
	/// </summary>
	private void Start () 
	{
		for(int i = 0; i < WordLength.Length; ++i)
		{
			foreach(var obj in WordLength[i].PossibleFlames)
			{
				var LACObj = obj.GetComponent<LanternAnagramChild>();
		
				// A flame already set up by an earlier entry keeps that setup and only gains
				// another index below.
				if(LACObj == null)
				{
					LACObj = obj.AddComponent<LanternAnagramChild>();
					
					LACObj.MyBox = obj.GetComponent<BoxCollider>();
					LACObj.MyAnimation = obj.GetComponent<Animation>();
					LACObj.MyAudio = obj.GetComponent<AudioSource>();
					LACObj.MyAudio.volume = VolumeForMotifs;
					LACObj.MyStartPos = obj.transform.position;
					
					// The wrong-letter float is a copy of the Letter of the first entry that lists
					// this flame, parented here and hidden until TappedWrong.
					var WrongLetter = Instantiate(WordLength[i].Letter, transform.position, transform.rotation) as GameObject;
					WrongLetter.transform.parent = gameObject.transform;
					
					LACObj.FloatScale = WrongLetterScale;
					LACObj.WrongLetterFloat = WrongLetter.GetComponent<UILabel>();
					LACObj.WrongColor = LACObj.WrongLetterFloat.color;
					LACObj.TheCamera = TheCamera.gameObject;
					WrongLetter.SetActive(false);
				}
				
				// MyIndex and RightLetter grow together, so the same slot in both refers to one
				// WordLength entry; CheckTappedObj relies on that pairing.
				Array.Resize(ref LACObj.MyIndex, LACObj.MyIndex.Length + 1);
				LACObj.MyIndex[LACObj.MyIndex.Length - 1] = i;
				
				Array.Resize(ref LACObj.RightLetter, LACObj.RightLetter.Length + 1);
				LACObj.RightLetter[LACObj.RightLetter.Length - 1] = WordLength[i].Letter;
			}
			
			WordLength[i].ColourTimer = 1;
			WordLength[i].LetterPos = WordLength[i].Letter.transform.position;
			WordLength[i].MyLable = WordLength[i].Letter.GetComponent<UILabel>();
			WordLength[i].MyLableColour = WordLength[i].MyLable.color;
		}
		
		LAChild = GameObject.Find("Layers").GetComponentsInChildren<LanternAnagramChild>();
		
		foreach(Sequence Word in WordLength)
		{
			// Letters start hidden and are shown one at a time as their flame is tapped in order.
			if(Word.Letter.activeSelf){Word.Letter.SetActive(false);}
		}
		
		WrongSoundSFX.Clip = WrongSound;
	}

	bool ResetAll = false;
	bool NoneRight = true;

	/// <summary>
	/// Checks for when Update is finished incase the display is removed in the Update function
	/// </summary>
	private void LateUpdate()
	{
		// Touch input takes priority, and the mouse branch runs only when no finger is down. Input
		// is ignored while a reset is in progress or after completion.
		if (Input.touchCount >= 1 && !ResetAll && !IsComplete)
		{
			Touch[] MyTouches;
			MyTouches = Input.touches;

			foreach (Touch T in MyTouches)
			{
				if (T.phase == TouchPhase.Began)
				{
					// Screen input is used as is; the flame's screen depth is dropped because the
					// distance is taken in 2D.
					Vector3 TappedPoint = TappedPos(T.position);
					for (int i = 0; i < LAChild.Length; ++i)
					{
						if (!LAChild[i].Tapped)
						{
							Vector3 FlameScreenPos = TheCamera.WorldToScreenPoint(LAChild[i].MyStartPos);

							// The loop does not stop at the first hit, so a tap inside the range
							// of several untapped flames calls CheckTappedObj on each in array
							// order.
							if (Vector2.Distance(FlameScreenPos, TappedPoint) < TapRange(LAChild[i]))
							{
								CheckTappedObj(LAChild[i]);
							}
						}
					}
				}
			}
		}else if (Input.GetMouseButtonDown(0)  && !ResetAll && !IsComplete)
		{
			Vector2 TappedPoint = TappedPos(Input.mousePosition);
			for (int i = 0; i < LAChild.Length; ++i)
			{
				if (!LAChild[i].Tapped)
				{
					Vector2 FlameScreenPos = TheCamera.WorldToScreenPoint(LAChild[i].MyStartPos);

					if (Vector2.Distance(FlameScreenPos, TappedPoint) < TapRange(LAChild[i]))
					{
						CheckTappedObj(LAChild[i]);
					}
				}
			}
		}
		
		foreach(Sequence obj in WordLength)
		{
			if(obj.Letter.activeSelf)
			{
				// A letter shown this frame still has StartPos zero, so its place at the tapped
				// flame is stored and the loop breaks, leaving later letters for the next frame.
				if(obj.StartPos == Vector3.zero)
				{
					obj.StartPos = obj.Letter.transform.position;
					break;
				}else if(obj.Timer < 1)
				{
					// SmoothStep eases the move; with Timer at 0.25 the letter is about 16% of the
					// way home.
					obj.Letter.transform.position = Vector3.Lerp(obj.StartPos, obj.LetterPos, Mathf.SmoothStep(0,1,obj.Timer));
					obj.Timer += Time.deltaTime * 2;
				}else if(obj.Timer >= 1)
				{
					obj.Letter.transform.position = obj.LetterPos;
				}
			}
		}
		
		foreach(LanternAnagramChild obj in LAChild)
		{
			if(obj.WrongLetterFloat.gameObject.activeSelf){obj.UpdateWrongFloat();}
		}
		
		if(ResetAll)
		{
			foreach(Sequence obj in WordLength)
			{
				// Letters fade from their colour toward clear; once ColourTimer drops under 0.1 an
				// active letter is hidden and its slide and fade state are restored for the next
				// round.
				if(obj.Letter.activeSelf && obj.ColourTimer < 0.1f)
				{
					obj.Letter.SetActive(false);
					obj.Timer = 0;
					obj.ColourTimer = 1;
					obj.StartPos = Vector3.zero;
				}else{
					obj.MyLable.color = Color.Lerp(Color.clear, obj.MyLableColour, obj.ColourTimer);
					obj.ColourTimer -= Time.deltaTime * 2.5f;
				}
			}
			
			int FlamesLooping = 0;
			foreach(LanternAnagramChild obj in LAChild)
			{
				// Flames tapped this round replay the start clip and show their wrong-letter
				// float, then become tappable again.
				if(obj.Tapped)
				{
					obj.MyAnimation.Stop();
					obj.MyAnimation.clip = FlameStartAnim;
					obj.MyAnimation.Play();	
					obj.TappedWrong();
					obj.Tapped = false;
				}else if(!obj.Tapped)
				{
					if(obj.MyAnimation.clip == FlameStartAnim || obj.MyAnimation.clip == FlameWrongAnim)
					{
						if(!obj.MyAnimation.isPlaying)
						{
							obj.MyAnimation.Stop();
							obj.MyAnimation.clip = FlameLoopAnim;
							obj.MyAnimation.Play();
						}
					}
				}
				
				if(obj.MyAnimation.clip == FlameLoopAnim){FlamesLooping += 1;}
			}
			
			// The reset ends only when every flame is on the loop clip, and the sequence then
			// starts again from position 0.
			if(FlamesLooping >= LAChild.Length)
			{
				NextLetterToPress = 0;
				NoneRight = true;
				ResetAll = false;
			}
		}else
		{
			foreach(LanternAnagramChild obj in LAChild)
			{
				// Outside a reset, a finished wrong animation hands back to the loop clip.
				if(obj.MyAnimation.clip == FlameWrongAnim && !obj.MyAnimation.isPlaying)
				{
					obj.MyAnimation.Stop();
					obj.MyAnimation.clip = FlameLoopAnim;
					obj.MyAnimation.Play();
				}
			}
			
			int TotalNumTapped = 0;
			for(int i = 0; i < LAChild.Length; ++i)
			{
				if(LAChild[i].Tapped){TotalNumTapped += 1;}
			}
			if(TotalNumTapped == LAChild.Length && !IsComplete)
			{			
				MelmelinTriggerOff.SetActive(false);
				//Fade Out
				for(int i = 0; i < AlsoFadeOut.Length; ++i)
				{
					if(AlsoFadeOut[i] != null)
					{
						// Each fade is a new TweenAlpha from 1 to 0 over one second, added to the
						// object.
						TweenAlpha FadeOut = AlsoFadeOut[i].AddComponent<TweenAlpha>();
						FadeOut.duration = 1;
						FadeOut.from = 1;
						FadeOut.to = 0;
					}
				}
				
				IsComplete = true;
	
				// IsComplete already blocks further input; removing the child components ends
				// per-flame tracking.
				foreach(var Component in LAChild)
				{
					Destroy(Component);
				}
			}
		}
	}
	
	private void PlayRightSound(AudioSource AS, AudioClip AC)
	{
		AS.Stop();
		AS.clip = AC;
		AS.Play();
	}
	
	private void PlayWrongSound()
	{
		Singleton<SoundManager>.Instance.PlaySound(WrongSoundSFX);
	}
	
	/// <summary>
	/// Matches the flame's indices against NextLetterToPress. On a match, it reveals the paired
	/// letter at the flame, plays that entry's sound and the tapped clip, marks the flame and
	/// advances. Otherwise it gives wrong feedback, unless the wrong clip is already set. It starts
	/// a reset only if a right tap has happened since the last reset, so a wrong first tap costs
	/// nothing.
	/// </summary>
	private void CheckTappedObj(LanternAnagramChild TappedObj)
	{
		bool TotalWrong = true;
		for(int i = 0; i < TappedObj.MyIndex.Length; ++i)
		{
			if(TappedObj.MyIndex[i] == NextLetterToPress)
			{
				PlayRightSound(TappedObj.MyAudio, WordLength[TappedObj.MyIndex[i]].RightSound);
				
				TappedObj.RightLetter[i].transform.position = TappedObj.transform.position;
				TappedObj.RightLetter[i].SetActive(true);
				TappedObj.RightLetter[i].GetComponent<UILabel>().color = WordLength[NextLetterToPress].MyLableColour;
				
				WordLength[NextLetterToPress].ColourTimer = 1;
				
				TappedObj.MyAnimation.Stop();
				TappedObj.MyAnimation.clip = FlameTappedAnim;
				TappedObj.MyAnimation.Play();
				TappedObj.Tapped = true;
				
				NextLetterToPress++;
				
				TotalWrong = false;
				NoneRight = false;
				
				// Only the first matching index is used, so one tap fills a single position even
				// if the flame holds several.
				break;
			}
		}
		
		if(TotalWrong)
		{
			if(TappedObj.MyAnimation.clip != FlameWrongAnim)
			{
				TappedObj.MyAnimation.Stop();
				TappedObj.MyAnimation.clip = FlameWrongAnim;
				TappedObj.MyAnimation.Play();
				
				PlayWrongSound();
				// The flame also plays the motif of its first listed entry alongside the wrong
				// sound.
				PlayRightSound(TappedObj.MyAudio, WordLength[TappedObj.MyIndex[0]].RightSound);
				
				TappedObj.TappedWrong();
			}
			
			if(!NoneRight)
			{
				ResetAll = true;
			}
		}
	}

	/// <summary>
	/// Returns a radius in pixels around the flame's projected start position, taken as the screen
	/// distance to the projected max corner of its box at the flame's depth.
	/// </summary>
	private float TapRange(LanternAnagramChild Flame)
	{
		Flame.MyBox.enabled = true;
		
		//Works out the distance the touch has to be away from the flame to be considered a tap
		Vector2 MaxEdgeScreenPos = TheCamera.WorldToScreenPoint(new Vector3(Flame.MyBox.collider.bounds.max.x, Flame.MyBox.collider.bounds.max.y, Flame.gameObject.transform.position.z));
		Vector2 CenterScreenPos = TheCamera.WorldToScreenPoint(Flame.MyStartPos);
		return Vector3.Distance(CenterScreenPos, MaxEdgeScreenPos);
	}

	private Vector3 TappedPos(Vector2 InputPos)
	{
		return InputPos;
	}
}
