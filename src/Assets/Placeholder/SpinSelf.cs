using UnityEngine;

public class SpinSelf : MonoBehaviour {
	public bool Loop;
	public int SpinCount=1;
	int CurrentSpins;

	public float SpinSpeed=1;
	float CurrentAngle;

	public bool SpinAroundPoint;
	public Vector2 SpinPoint;
	Vector3 SpinAnchor;
	public Transform AnchorObject;//If you want to rotate the object around another object that is moving
	public bool RotateSecondary;
	public float SecondarySpinSpeed;

	Vector3 StartPos;
	Vector3 StartAngle;

	void Start () {
		// At least one full turn is always made.
		if (SpinCount < 1) {
			SpinCount=1;
		}
		StartPos = transform.localPosition;
		StartAngle = transform.localEulerAngles;

		CurrentSpins = SpinCount;
		// The anchor is fixed at Start, so later changes to SpinPoint are not used.
		SpinAnchor = new Vector3 (SpinPoint.x, SpinPoint.y, transform.localPosition.z);
	}

	void Update () {
		// One turn ends when the accumulated angle reaches 360 degrees; at SpinSpeed 90 that takes
		// 4 seconds, and a SpinSpeed of 0 never ends it.
		if (Mathf.Abs (CurrentAngle) < 360) {
			CurrentAngle-=SpinSpeed*Time.deltaTime;

			//Just Spin Normally While Maintaining StartAngle value which is set in Inspector 
			if(!SpinAroundPoint) {
				transform.localEulerAngles = new Vector3(0, 0, CurrentAngle + StartAngle.z);
			}
			//If want to spin around a point that is set in the inspector
			else if(SpinAroundPoint) {
				if(AnchorObject==null) {//If AnchorObject == NULL set SpinPoint.Xy from inspector is the anchor
					transform.RotateAround(SpinAnchor, Vector3.forward, SpinSpeed*Time.deltaTime);
				}
				else {//If AnchorObject != null will rotate the object around an object not a point
					transform.RotateAround(AnchorObject.transform.position, Vector3.forward, SpinSpeed*Time.deltaTime);
				}				

				//Rotate the object around itself
				if(RotateSecondary) {
					transform.localEulerAngles = new Vector3(0, 0, CurrentAngle*SecondarySpinSpeed + StartAngle.z);
				}
			}

		}
		//Check if want to animation to loop indefinetly
		else if(Loop==true) {
			CurrentAngle =0;
			// Position is restored every turn, which undoes what RotateAround moved.
			transform.localPosition = StartPos;
		}
		//If SpinCount==e.g 3, it will spin 3 times 
		else if(CurrentSpins>1) {
			CurrentAngle=0;
			CurrentSpins-=1;
			
			transform.localPosition = StartPos;
		}
		//Finish spinning after SpinCount
		else {
			// The counters are reset, so enabling the component again replays SpinCount turns.
			CurrentSpins = SpinCount;
			CurrentAngle =0;
			transform.localPosition = StartPos;
			transform.localEulerAngles = StartAngle;
			enabled=false;
		}
	}
}
