/*
 * Animates one letter piece. Start records its starting transform, and outside code then calls
 * MoveNow or ReturnNow each frame, which step Timer from 0 to 1. MoveNow carries the piece to
 * MyGoalPos and RotateToQ, then leaves it at 1.3 times its size with ScaleDown set so repeated
 * CorrectPlace calls ease it back. ReturnNow eases it home and ends in Reset, and Completed fades
 * it away.
 */
using UnityEngine;

public class FindLetterJumbleChild : MonoBehaviour
{

	public Vector3 MyStartPos;
	public float StartAngle;
	private Quaternion RotateStartQ;
	public Quaternion RotateToQ;
	public bool Tapped;
	public Vector3 MyGoalPos;
	public float Timer;
	public float MoveSpeed;
	public float ResetAlpha;
	public AudioSource MySound;
	
	public bool ToReset;
	public bool IsFinished;
	[HideInInspector]public BoxCollider MyBox;
	[HideInInspector]public GameObject Myblocker;
	public Vector3 BoxPointEdge;
	public bool EndFloatUp;
	private Vector3 StartScale;
	private bool ScaleDown;
	private float ScaleTimer;
	void Start () 
	{
		RotateStartQ = this.transform.rotation;
		MySound = this.gameObject.AddComponent<AudioSource>();
		StartScale = this.transform.localScale;
		MyStartPos = this.transform.position;
		StartAngle = this.transform.localEulerAngles.z;
		MyBox = this.GetComponent<BoxCollider>();
		if(MyBox!=null)
		{
			MyBox.enabled = true;
			// Top-right corner of the collider's world bounds, kept at the piece's own depth.
			BoxPointEdge = new Vector3(MyBox.bounds.max.x,MyBox.bounds.max.y, this.transform.position.z);
		}

	}
	public void CorrectPlace()
	{
		if(ScaleDown)
		{
			// Runs over the half second after MoveNow finishes, so it only completes if it keeps
			// being called each frame.
			this.transform.localScale = Vector3.Lerp(StartScale * 1.3f,StartScale,Mathf.SmoothStep(0, 1, (Time.time - ScaleTimer)/ 0.5f));
			if(Time.time - ScaleTimer >= 0.5f)
			{
				this.transform.localScale = StartScale;
				ScaleDown = false;
			}
		}
	}
	public void MoveNow()
	{
		this.transform.position = Vector3.Lerp(MyStartPos, MyGoalPos, Mathf.SmoothStep(0, 1, Timer));
		this.transform.rotation = Quaternion.Lerp(RotateStartQ, RotateToQ, Mathf.SmoothStep(0, 1, Timer));
		// PingPong rises to 0.5 and falls back, so the scale dips mid-flight and recovers; at
		// Timer 0.5 it is Lerp(S, S/10, 0.5), or 0.55 times S.
		this.transform.localScale = Vector3.Lerp(StartScale,StartScale /10, Mathf.SmoothStep(0, 1, Mathf.PingPong(Timer, 0.5f)));
		Timer += Time.deltaTime * MoveSpeed;
		if(Timer >= 1f)
		{
			IsFinished = true;
			this.transform.position = MyGoalPos;
			this.transform.rotation = RotateToQ;
			this.transform.localScale = StartScale * 1.3f;
			ScaleDown = true;
			ScaleTimer = Time.time;
		}
	}
	public void ReturnNow()
	{
		this.transform.position = Vector3.Lerp(MyGoalPos, MyStartPos, Mathf.SmoothStep(0, 1, Timer));
		this.transform.rotation = Quaternion.Lerp(RotateToQ, RotateStartQ, Mathf.SmoothStep(0, 1, Timer));
		this.transform.localScale = StartScale;
		// Half of MoveNow's rate, so the return takes twice as long.
		Timer += Time.deltaTime * MoveSpeed /2;
		if(Timer >= 1f)
		{
			this.transform.position = MyStartPos;
			this.transform.rotation = RotateStartQ;
			Reset();
		}
	}
	public void Reset()
	{
		Timer = 0f;
		IsFinished = false;
		ToReset = false;
		Tapped = false;
		this.transform.localScale = StartScale;
		ScaleDown = false;
	}
	public void Completed()
	{
		TweenAlpha Alpha = gameObject.AddComponent <TweenAlpha>();
		Alpha.duration = 1.0f;
		Alpha.delay = 0.5f;
		Alpha.from = 1.0f;
		Alpha.to = 0.0f;
		TweenRotation Rotate = gameObject.AddComponent <TweenRotation>();
		Rotate.duration = 1.5f;
		Rotate.from = new Vector3(0,0,0);
		// With int arguments this picks a whole angle from -50 to 49.
		Rotate.to = new Vector3(0,0,Random.Range(-50,50));
		TweenPosition Pos = gameObject.AddComponent <TweenPosition>();
		Pos.duration = 1.5f;
		Pos.from = this.transform.localPosition;
		// EndFloatUp decides whether the 70-unit local drift goes up or down.
		if(EndFloatUp)
			Pos.to = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y + 70,this.transform.localPosition.z);
		else
			Pos.to = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y - 70,this.transform.localPosition.z);
	}

}
