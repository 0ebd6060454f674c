/*
 * StartSpin spins ToSpin for one second while fading AlphaDown from 0.8 to 0 and ToSpin from 1 to
 * 0. It first destroys any fade components left from an earlier press, so the fades do not stack.
 */
using UnityEngine;

public class SpinOnPress : MonoBehaviour {
	
	public GameObject ToSpin;
	public GameObject AlphaDown;
	
	float Timer;
	
	
	TweenAlpha AlphaDownFade;
	TweenAlpha ToSpinFade;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Timer > 0.0f)
		{
			// Turns 5 degrees per frame, not per second, so the spin speed follows the frame rate.
			ToSpin.transform.RotateAround(ToSpin.transform.position, Vector3.forward, -5.0f);
			Timer -= Time.deltaTime;	
		}
	}
	
	
	public void StartSpin()
	{
		Timer = 1.0f;
		
		
		if(AlphaDownFade != null)
		{
			Destroy(AlphaDownFade);
		}
		AlphaDownFade = AlphaDown.AddComponent<TweenAlpha>();
		AlphaDownFade.duration = 0.4f;
		AlphaDownFade.from = 0.8f;
		AlphaDownFade.to = 0.0f;
		
		if(ToSpinFade != null)
		{
			Destroy(ToSpinFade);
		}
		ToSpinFade = ToSpin.AddComponent<TweenAlpha>();
		ToSpinFade.duration = 1.0f;
		ToSpinFade.from = 1.0f;
		ToSpinFade.to = 0.0f;
	}
	
	
}
