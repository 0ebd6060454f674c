/*
 * Turns the object each frame toward TargetAngle on all three axes at Speed × 10 degrees per
 * second. Once a frame leaves the angles unchanged, it snaps exactly to the target and disables
 * itself.
 */
using UnityEngine;

public class RotateToAngle : MonoBehaviour {
	
	public Vector3 TargetAngle;
	Vector3 CurrentAngle;
	
	Vector3 OldAngle;
	
	public float Speed = 10.0f;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
		CurrentAngle.x = Mathf.MoveTowardsAngle(transform.localEulerAngles.x, TargetAngle.x, Speed * Time.deltaTime * 10.0f);
		CurrentAngle.y = Mathf.MoveTowardsAngle(transform.localEulerAngles.y, TargetAngle.y, Speed * Time.deltaTime * 10.0f);
		CurrentAngle.z = Mathf.MoveTowardsAngle(transform.localEulerAngles.z, TargetAngle.z, Speed * Time.deltaTime * 10.0f);
		
		transform.localEulerAngles = CurrentAngle;
		
		// Also triggers at once if Speed is 0, since nothing moves.
		if(OldAngle == transform.localEulerAngles)
		{
			transform.localEulerAngles = TargetAngle;
			enabled = false;
		}
		
		OldAngle = transform.localEulerAngles;
	}
}
