using UnityEngine;

public class MoveCameraToPointsChild : MonoBehaviour {

	//Added and driven by MoveCameraToPoints, which sets where to go next

	[HideInInspector]
	public MoveCameraToPoints MyParent;
	[HideInInspector]
	public float DistanceToNode;
	[HideInInspector]
	public Vector3 NextPos;
	[HideInInspector]
	public float MaxSpeed;
	[HideInInspector]
	public float Smoothing;
	[HideInInspector]
	public bool ShouldIWait;
	[HideInInspector]
	public bool LastPoint;

	private float CurrentSpeed;
	private bool ParentCalled;


	void Update () 
	{
		float Distance = Vector3.Distance(transform.position, NextPos);

		//Speed up to MaxSpeed over Smoothing seconds, and slow down to a stop on arriving
		if(Smoothing > 0)
		{
			float Acceleration = MaxSpeed / Smoothing;

			CurrentSpeed = Mathf.MoveTowards(CurrentSpeed, MaxSpeed, Acceleration * Time.deltaTime);
			CurrentSpeed = Mathf.Min(CurrentSpeed, Mathf.Sqrt(2f * Acceleration * Distance));
		}
		else
		{
			CurrentSpeed = MaxSpeed;
		}

		transform.position = Vector3.MoveTowards(transform.position, NextPos, CurrentSpeed * Time.deltaTime);

		//The parent turns itself off again once it has sent the next point
		if(ParentCalled && !MyParent.enabled)
			ParentCalled = false;

		if(!ParentCalled && !ShouldIWait && !LastPoint && Vector3.Distance(transform.position, NextPos) <= DistanceToNode)
		{
			ParentCalled = true;
			MyParent.enabled = true;
		}
	}
}
