using UnityEngine;

public class RingsEndRotation : MonoBehaviour {
	
	LockCenterRing RingLock;
	
	// Use this for initialization
	void Start () {
		RingLock = GetComponent<LockCenterRing>();
	}
	
	// Update is called once per frame
	void Update () {
		// Runs once, on the first Update after Start, and then disables itself.
		RingLock.enabled = true;
		RingLock.DeBug = true;
		RingLock.Reset();
		
		enabled = false;
	}
}
