/*
 * Moves the camera, through a MoveCameraToPointsChild component on Target, along a list of
 * waypoints by handing the child one node's position, speed, smoothing and wait flag at a time.
 * Start finds or adds the child, sends the first point and disables itself. Each time this
 * component is enabled again, Update advances NextPoint, sends that point and disables itself
 * again. Past the last point it wraps to 0 when Loop is set; otherwise it marks the child's last
 * point, toggles the listed behaviours, colliders and objects, and disables the child one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class MoveCameraToPoints : MonoBehaviour {

	//This script requires MoveCameraToPointsChild

	public GameObject Target; 
	[System.Serializable]
	public class Sequence
	{   
		public Transform Node;
		public float Speed = 1f;
		public float Smoothing = 1f;
		public bool WaitForEnable;
	}
	public Sequence[] MovePoints;
	[HideInInspector]
	public int NextPoint;
	public bool Loop;
	public float DistanceToNode = 0.5f;
	public Color GizmoColor = Color.magenta;

	private MoveCameraToPointsChild MyChild;
	private bool Cancel;
	private float MyTimer;


	[Space(10)]
	[Header("Toggle When Finished")]
	[Tooltip("Turn on if off and turn off if on")]
	public Behaviour[] Componets;
	public Collider[] Colliders;
	public GameObject[] GameObjects;

	bool IsWorking;
	bool TurningOff;



	void Start () 
	{
		if(MovePoints.Length == 0)
			enabled = false;

		MyChild = Target.GetComponent <MoveCameraToPointsChild>();
		if(MyChild == null)
			MyChild = Target.AddComponent <MoveCameraToPointsChild>();

		MyChild.DistanceToNode = DistanceToNode;

		SendInfo ();

		enabled = false;
	}


	void Update () 
	{
		NextPoint ++;
		SendInfo ();
		enabled = false;
	}


	void SendInfo()
	{
		// IsWorking stays true after the end-of-list path until Finished clears it, so calls in
		// that second are ignored.
		if(!IsWorking)
		{
			IsWorking = true;
			TurningOff = false;

			if(!MyChild.enabled)
				MyChild.enabled = true;
			
			if(NextPoint >= MovePoints.Length)
			{
				if(Loop)
				{
					NextPoint = 0;
				}
				else
				{
					// -1 makes the next Update's increment land on 0 if the sequence is started
					// again.
					NextPoint = -1;
					MyChild.LastPoint = true;
					TurnOff ();
					return;
				}
			}
			
			MyChild.MyParent = this;
			MyChild.LastPoint = false;
			
			
			MyChild.NextPos = MovePoints[NextPoint].Node.position;
			MyChild.MaxSpeed = MovePoints[NextPoint].Speed;
			MyChild.Smoothing = MovePoints[NextPoint].Smoothing;
			MyChild.ShouldIWait = MovePoints[NextPoint].WaitForEnable;
			IsWorking = false;
		}
	}

	public void TurnOff()
	{
		// TurningOff is reset only by the next successful SendInfo, so repeated calls cannot
		// toggle everything back.
		if(!TurningOff)
		{
			TurningOff = true;

			foreach(Behaviour MS in Componets)
			{
				if(MS != null)
					MS.enabled = !MS.enabled;
			}		
			
			foreach(Collider MS in Colliders)
			{
				if(MS != null)
					MS.enabled = !MS.enabled;
			}
			
			foreach(GameObject MS in GameObjects)
			{
				if(MS != null)
					MS.SetActive(!MS.activeSelf);
			}

			StartCoroutine (Finished ());
		}
	}

	IEnumerator Finished()
	{
		yield return new WaitForSeconds (1f);

		IsWorking = false;
		MyChild.enabled =false;
	}
}
