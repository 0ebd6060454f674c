/*
 * Resets the LockCenterRing on the R key or when RingReset is called. RingReset also re-enables
 * the ResetRingGlow fader when it is in its returning fade.
 */
using UnityEngine;

public class ResetRings : MonoBehaviour {
	
	Vector2 MousePos;
	FadingControl ResetGlow;
	
	bool CanReset;
	
	// Use this for initialization
	void Start () {
		ResetGlow = GameObject.Find("ResetRingGlow").GetComponent<FadingControl>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.R))
		{
			GetComponent<LockCenterRing>().enabled = true;
			GetComponent<LockCenterRing>().Reset();
		}
	}
	
	
	public void RingReset()
	{
		
		if(ResetGlow.ReturningFade)
		{
			ResetGlow.enabled = true;
		}
		GetComponent<LockCenterRing>().enabled = true;
		GetComponent<LockCenterRing>().Reset();
	}
}
