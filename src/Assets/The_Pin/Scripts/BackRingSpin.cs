/*
 * While another script keeps SpinSpeed above zero, the first four ring textures take it as their
 * alpha and the object turns 5 × SpinSpeed degrees per frame.
 */
using UnityEngine;

public class BackRingSpin : MonoBehaviour
{
	[HideInInspector]
	public float SpinSpeed;

	public UITexture[] RingParts;

	void Start ()
	{

	}

	void Update ()
	{
		if(SpinSpeed > 0)
		{
			RingParts[0].alpha = SpinSpeed;
			RingParts[1].alpha = SpinSpeed;
			RingParts[2].alpha = SpinSpeed;
			RingParts[3].alpha = SpinSpeed;

			transform.localEulerAngles += new Vector3(0,0,5 * SpinSpeed);
		}
	}
}
