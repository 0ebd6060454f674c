/*
 * Animates one letter tile of an anagram and its detached child graphic. MoveNow carries the tile
 * from MyStartPos to MyGoalPos, and CorrectPlace then plays a scale pulse. ReturnNow carries it
 * back. MoveNow, ReturnNow and CorrectPlace each advance a single frame, so a caller must invoke
 * them every frame. Timer is the shared 0 to 1 progress for both moves, and it is zeroed by Reset,
 * which also clears the tap and finish flags.
 */
using UnityEngine;

public class WordAnagramChild : MonoBehaviour {
	public Vector3 MyStartPos;
	public bool Tapped = false;
	public Vector3 MyGoalPos;
	public Vector3[] MyGoalsPos = new Vector3[0];
	public float Timer = 0.0f;
	public Vector2 Adjustment;
	public float MoveSpeed;
	public float SoundVolume = 1.0f;
	public int[] MyIndex = new int[0];
	public GameObject MyChild;
	private Vector3 MyChildLocalPos;
	public TweenAlpha MyAlpha;
	public ScalingControl MyScale;
	public float ResetAlpha;
	public AudioSource MySound;
	public bool ToReset = false;
	public bool IsFinished = false;
	private BoxCollider MyBox;
	public Vector3 BoxPointEdge = new Vector3(0.0f, 0.0f, 0.0f);
	public bool EndFloatUp = false;
	private Vector3 StartScale = new Vector3(0.0f, 0.0f, 0.0f);
	private bool ScaleDown = false;
	private float ScaleTimer = 0.0f;
	
	
	// Use this for initialization
	void Start () {
		MySound = gameObject.AddComponent<AudioSource>();
		MySound.volume = SoundVolume;
		
		MyChild = gameObject.transform.GetChild(0).gameObject;
		
		if( MyChild == null ) {
			print ("A letter needs a moth child");	
		}
		MyScale = MyChild.GetComponent<ScalingControl>();
		StartScale = transform.localScale;
		MyStartPos = transform.position;
		MyChildLocalPos = MyChild.transform.localPosition;
		// Reparents the child to this tile's parent so it no longer follows the tile; its offset
		// is kept in MyChildLocalPos for ResetPos.
		MyChild.transform.parent = transform.parent;
	    MyBox = GetComponent<BoxCollider>();
		if (MyBox != null) {
			MyBox.enabled = true;
			// Top-right corner of the collider bounds, at the tile's own depth.
			BoxPointEdge = new Vector3(MyBox.bounds.max.x, MyBox.bounds.max.y, transform.position.z);
		}
		Reset();
	}
	
	public void CorrectPlace() {
		if(ScaleDown) {
			// Eases the scale from 1.3 times StartScale back to StartScale over 0.5 seconds after
			// MoveNow arrives.
			transform.localScale = Vector3.Lerp(StartScale*1.3f, StartScale, Mathf.SmoothStep(0, 1, (Time.time - ScaleTimer) / 0.5f));
			
			if(Time.time - ScaleTimer >= 0.5f) {
				transform.localScale = StartScale;
				ScaleDown = false;
			}
		}
	}
	
	public void ResetPos() {
		MyStartPos = transform.position;
		BoxPointEdge = new Vector3(MyBox.bounds.max.x, MyBox.bounds.max.y, transform.position.z);
		// Reattaching, setting the local position and detaching again puts the child back at its
		// original offset from where the tile now is.
		MyChild.transform.parent = transform;
		MyChild.transform.localPosition = MyChildLocalPos;
		MyChild.transform.parent = transform.parent;
	}
	
	public void MoveNow () {
		transform.position = Vector3.Lerp(MyStartPos, MyGoalPos, Mathf.SmoothStep(0, 1, Timer));
		// PingPong peaks at 0.5 when Timer is 0.5, giving SmoothStep 0.5 and a scale of 0.55 times
		// StartScale; at Timer 1 it is back to full size.
		transform.localScale = Vector3.Lerp (StartScale, StartScale/10.0f, Mathf.SmoothStep(0, 1, Mathf.PingPong(Timer, 0.5f)));
		// MoveSpeed is in whole moves per second, so 2 finishes in about half a second.
		Timer += Time.deltaTime * MoveSpeed;
		// Snaps exactly to the goal and hands off to the CorrectPlace scale pulse.
		if (Timer >= 1.0f) {
			IsFinished = true;
			transform.position = MyGoalPos;
			transform.localScale = StartScale*1.3f;
			ScaleDown = true;
			ScaleTimer = Time.time;
		}
	}
	
	public void ReturnNow () {
		// Mirrors MoveNow without the shrink; on arrival, Reset restores the flags, the scale and
		// the child's alpha.
		transform.position = Vector3.Lerp(MyGoalPos, MyStartPos, Mathf.SmoothStep(0, 1, Timer));
		Timer += Time.deltaTime * MoveSpeed;
		if (Timer >= 1.0f) {
			transform.position = MyStartPos;
			Reset();
		}
	}
	
	public void TappedRight() {
		MyAlpha = MyChild.GetComponent<TweenAlpha>();
		if(MyAlpha == null) {
			MyAlpha = MyChild.AddComponent<TweenAlpha>();
		}
		// Fades the child from its current alpha to 0; rewinding between the two PlayForward calls
		// restarts the tween even if it already ran.
		MyAlpha.SetStartToCurrentValue();
		MyAlpha.to = 0;
		MyAlpha.PlayForward();
		MyAlpha.ResetToBeginning();
		MyAlpha.PlayForward();
	}
	
	public void TappedWrong() {
		if(MyScale != null) {
			// Switching the child's ScalingControl on lets that component play its effect.
			MyScale.enabled = true;
		}
	}
	
	public void Reset() {
		MyAlpha = MyChild.GetComponent<TweenAlpha>();
		if(MyAlpha == null) {
			MyAlpha = MyChild.AddComponent<TweenAlpha>();
		}
		// Fades the child to ResetAlpha over half a second.
		MyAlpha.duration = 0.5f;
		MyAlpha.SetStartToCurrentValue();
		MyAlpha.to = ResetAlpha;
		MyAlpha.PlayForward();
		MyAlpha.ResetToBeginning();
		MyAlpha.PlayForward();
	    Timer = 0.0f;
		IsFinished = false;
		ToReset = false;
		Tapped = false;
		transform.localScale = StartScale;
		ScaleDown = false;
	}
	
	public void Completed () {
		// Unlike the tap fades, this fades the tile itself, after a half-second delay.
		TweenAlpha OwnAlpha = gameObject.GetComponent<TweenAlpha>();
		if (OwnAlpha == null) {
			OwnAlpha = gameObject.AddComponent<TweenAlpha>();
		}
		OwnAlpha.duration = 1.0f;
		OwnAlpha.delay = 0.5f;
		OwnAlpha.SetStartToCurrentValue();
		OwnAlpha.to = 0;
		OwnAlpha.PlayForward();
		OwnAlpha.ResetToBeginning();
		OwnAlpha.PlayForward();
		
		// New rotation and position tweens are added on each call: a tilt between -50 and 49
		// degrees (integer Random.Range excludes the top) and a 70-unit drift up or down per
		// EndFloatUp, both over 1.5 seconds.
		TweenRotation MyRotate = gameObject.AddComponent<TweenRotation>();
		MyRotate.duration = 1.5f;
		MyRotate.from = new Vector3(0.0f, 0.0f, 0.0f);
		MyRotate.to = new Vector3(0.0f, 0.0f, Random.Range(-50, 50));
		
		TweenPosition MyPos = gameObject.AddComponent<TweenPosition>();
		MyPos.duration = 1.5f;
		MyPos.from = transform.localPosition;
		if (EndFloatUp) {
			MyPos.to = new Vector3(transform.localPosition.x, transform.localPosition.y + 70, transform.localPosition.z);
		}
		else {
			MyPos.to = new Vector3(transform.localPosition.x, transform.localPosition.y - 70, transform.localPosition.z);
		}
	}
	
	
}
