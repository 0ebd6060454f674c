/*
 * Pins this object to HairPoint every frame and swings its z rotation to trail the rotation of
 * ToFollow. A Power term built from the angle gap drives the swing and decays toward zero by the
 * factor L each frame.
 */
using UnityEngine;

public class WaveFollow : MonoBehaviour
{
	public Transform ToFollow;
	public Transform HairPoint;
	public float Strenght = 1;
	float Power = 0;
	public float L = 0.01f;
	void Start ()
	{
	}

	void Update ()
	{
		gameObject.transform.position = HairPoint.position; 
		float AngleA = ToFollow.eulerAngles.z;
		float AngleB = gameObject.transform.eulerAngles.z;
		float DeltaAngle = Mathf.DeltaAngle (AngleA, AngleB);
		float DeltaAngleT = DeltaAngle * Time.deltaTime;
		// Gaps within 0.9 degrees add no Power.
		if (DeltaAngle > 0.9f) {
			Power += (Strenght + Mathf.Abs (DeltaAngle)) * Time.deltaTime;
		}else if (DeltaAngle < -0.9f) {
			Power -= (Strenght + Mathf.Abs (DeltaAngle)) * Time.deltaTime;
		}

		gameObject.transform.eulerAngles -= new Vector3 (0, 0, Power + DeltaAngleT);
		Power = Mathf.Lerp (Power, 0, L);
	}
}
