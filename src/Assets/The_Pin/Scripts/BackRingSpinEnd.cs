/*
 * Once PlaySound first plays the audio and sets Ending, each frame the four ring textures take
 * SpinSpeed as alpha and the object turns opposite to BackRingSpin, speeding up by 0.02 per frame.
 */
using UnityEngine;

public class BackRingSpinEnd : MonoBehaviour
{
	[HideInInspector]
	public float SpinSpeed;
	[HideInInspector]
	public bool Ending;

	public UITexture[] RingParts;

	void Start ()
	{

	}

	void Update ()
	{
		if(Ending)
		{
			RingParts[0].alpha = SpinSpeed;
			RingParts[1].alpha = SpinSpeed;
			RingParts[2].alpha = SpinSpeed;
			RingParts[3].alpha = SpinSpeed;

			transform.localEulerAngles -= new Vector3(0,0,5 * SpinSpeed);

			SpinSpeed += 0.02f;
		}
	}

	public void PlaySound()
	{
		if(!Ending)
		{
			GetComponent<AudioSource>().Play();
			Ending = true;
		}
	}
}
