/*
 * Each LateUpdate, faces Target when it lies more than MinDistance lower on z, and stores that gap
 * in CurrectDistance. Disables itself when there is no Target.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {

	public Transform Target;
	public float MinDistance = 5.0f;
	public float CurrectDistance;
	private Vector3 TargetZ;
	
	private void Start()
	{
		if ( Target == null )
		{
			enabled = false;
		}
	}
	
	private void LateUpdate () {
		// Keeping x and y means this distance is only the z gap.
		TargetZ = new Vector3(transform.position.x, transform.position.y, Target.position.z);
		
		if ( Vector3.Distance(transform.position, TargetZ) > MinDistance )
		{
			if ( Target.position.z < transform.position.z )
			{
				CurrectDistance = Vector3.Distance(transform.position, TargetZ);
				
				transform.LookAt(Target);
			}
		}
	}
}
