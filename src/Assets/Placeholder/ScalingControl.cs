using System;

using UnityEngine;

public class ScalingControl : MonoBehaviour {
	/*
	From a time, to a time, scale from, to scale
	When Used make sure the image anchor in in the center
	 */
	[System.Serializable]
	public class Sequence {
		[Range(0.1f, 10)]
		public float Speed=1;
		public float Delay;

		public Vector2 ScaleTo;
		public bool Smoothing;

		public bool WaitForEnable;
	}
	public Sequence[] NextScale;

	public int loopCount;
	int CurrecntLoop;

	int ScaleNo;
	float StartTime;
	Vector2 StartScale;

	float ToDelay;
	bool CanScale;
	
	bool BeenReset;
	void Start() {
		// An empty NextScale disables the component, but SetUp still runs below.
		if (ScaleNo >= NextScale.Length) {
			enabled=false;
		}
		SetUp ();
	}
	
	void SetUp() {
		StartTime = Time.time;
		StartScale = transform.localScale;
	}
	
	void Update() {
		if (BeenReset){
			SetUp();
			BeenReset=false;
		}
		
		//Delay between each transition
		if (!CanScale) {
			if (ToDelay > 0) {
				ToDelay -= Time.deltaTime;
			}
			else if (ToDelay <= 0) {
				// After a delay the next step starts from the current scale and time.
				CanScale = true;
				SetUp ();
			}
		}
		//Transition
		else {
			// Duration in seconds is 10.001 - Speed, so Speed 1 lasts 9.001s and Speed 10 lasts
			// 0.001s. The Range attribute keeps the divisor above zero.
			float FracTime = (Time.time - StartTime) / (10.001f-NextScale [ScaleNo].Speed);
			//Check if currently at end of transition
			if (FracTime < 1) {
				//Fade the transition in a smoothed way
				if (NextScale [ScaleNo].Smoothing == true) {
					transform.localScale = new Vector2 (Mathf.SmoothStep (StartScale.x, NextScale [ScaleNo].ScaleTo.x, FracTime), Mathf.SmoothStep (StartScale.y, NextScale [ScaleNo].ScaleTo.y, FracTime));
				}
				//Fade the transition in normal way
				else if (NextScale [ScaleNo].Smoothing == false) {
					transform.localScale = new Vector2 (Mathf.Lerp (StartScale.x, NextScale [ScaleNo].ScaleTo.x, FracTime), Mathf.Lerp (StartScale.y, NextScale [ScaleNo].ScaleTo.y, FracTime));
				}
			}
			//If now at end of transition
			else if (FracTime >= 1) {
				//Set Transition value to it's end point
				transform.localScale = NextScale[ScaleNo].ScaleTo;

				//Check if animation should wait till trigger in inspector raised
				if(NextScale[ScaleNo].WaitForEnable) {
					// BeenReset makes Update call SetUp once the component is enabled again, so
					// timing restarts from that moment. ScaleNo still moves on below.
					BeenReset = true;
					enabled=false;
				}

				//Check if delay between next transition start
				if(NextScale[ScaleNo].Delay > 0) {
					ToDelay = NextScale[ScaleNo].Delay;
					CanScale = false;
				}
				
				
				ScaleNo+=1;
				//Check if at end of transition sequence
				if(ScaleNo >= NextScale.Length) {
					//If the Sequence should loop again
					if(CurrecntLoop < loopCount) {
						ScaleNo =0;
						CurrecntLoop+=1;
						SetUp();
					}
					
					//If all loops of the Sequence are done
					else if(CurrecntLoop >= loopCount) {
						// Indices reset, so enabling the component again replays from the first
						// step.
						ScaleNo =0;
						CurrecntLoop = 0;
						BeenReset=true;
						enabled=false;
					}
				}
				else {
					//Set up next animation
					SetUp();
				}
			}
		}
	}
}
