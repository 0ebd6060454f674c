/*
 * Animates one feedback image, either a SpriteRenderer or a UITexture. Timer runs from 0 to 1 over
 * Duration seconds, and ColourCurve and ScaleCurve map it to an alpha from FadeFrom to 0 and a
 * scale from ScaleFrom to ScaleTo while the image spins. BeenTapped restarts Timer at 0, and the
 * pool then calls FadeOut each frame until Timer reaches 1.
 */
using System;

using UnityEngine;

public class TapScreenFeedbackChild : MonoBehaviour {
	public float StartTime;
	float ScaleFrom;
	public float Timer;


	SpriteRenderer MySprite;
	UITexture MyUI;
	
	[Range (0,1)]
	public float FadeFrom=1f;
	[SpaceAttribute (10)]
	public AnimationCurve ColourCurve;
	public AnimationCurve ScaleCurve;
	public float ScaleTo=5f;
	public float SpinSpeed=10f;
	public float Duration=1f;
	
	
	
	
	
	void Start() {
		MySprite = GetComponent<SpriteRenderer>();
		MyUI = GetComponent<UITexture>();

		Timer = 0;
		StartTime = Time.time;
		// Alpha starts at 0, so nothing shows until the first BeenTapped.
		if (MySprite!=null) {
			MySprite.color= new Color(MySprite.color.r, MySprite.color.g, MySprite.color.b, 0f);
		}
		else if (MyUI!=null) {
			MyUI.color= new Color(MyUI.color.r, MyUI.color.g, MyUI.color.b, 0f);
		}
		// Only x is read; BeenTapped sets x and y to it.
		ScaleFrom = transform.localScale.x;
	}
	
	

	
	public void BeenTapped() {
		Timer = 0;
		if (MySprite!=null) {
			MySprite.color = new Color (MySprite.color.r, MySprite.color.g, MySprite.color.b, FadeFrom);
		}
		else if (MyUI!=null) {
			MyUI.color = new Color (MyUI.color.r, MyUI.color.g, MyUI.color.b, FadeFrom);
		}
		transform.localScale = new Vector3 (ScaleFrom, ScaleFrom, 1);
	}

	
	
	
	public void FadeOut() {
		// In the first second after Start, any call skips the animation and jumps straight to the
		// hidden end state.
		if(Time.time - StartTime > 1) {
			if(MySprite!=null || MyUI!=null) {
				float FracTime = ColourCurve.Evaluate(Timer);
				float FracScale = ScaleCurve.Evaluate(Timer);

				if (MySprite!=null) {
					MySprite.color = new Color(MySprite.color.r, MySprite.color.g, MySprite.color.b, Mathf.Lerp(FadeFrom, 0, FracTime));
				}
				else if (MyUI!=null) {
					MyUI.color = new Color(MyUI.color.r, MyUI.color.g, MyUI.color.b, Mathf.Lerp(FadeFrom, 0, FracTime));
				}

				
				transform.localScale = new Vector3(FloatLerp(ScaleFrom, ScaleTo, FracScale), FloatLerp(ScaleFrom, ScaleTo, FracScale), 1);
				// Adds SpinSpeed degrees per call, so the spin rate follows the frame rate.
				transform.localEulerAngles+=new Vector3(0, 0, SpinSpeed);
				// With Duration 1 at 60 frames a second, Timer grows about 0.0167 a frame and
				// reaches 1 after about 60 frames.
				Timer = Timer + Time.deltaTime / Duration;

				// The last step can overshoot 1, so alpha and scale are forced to their end
				// values.
				if(Timer>=1) {
					if (MySprite!=null) {
						MySprite.color = new Color(MySprite.color.r, MySprite.color.g, MySprite.color.b, 0);
					}
					else if (MyUI!=null) {
						MyUI.color = new Color(MyUI.color.r, MyUI.color.g, MyUI.color.b, 0);
					}
					transform.localScale = new Vector3(ScaleTo, ScaleTo, 1);
				}
			}
		}
		else {
			if(MySprite!=null|| MyUI!=null) {
				Timer=1;
				if(Timer>=1) {
					if (MySprite!=null) {
						MySprite.color = new Color(MySprite.color.r, MySprite.color.g, MySprite.color.b, 0);
					}
					else if (MyUI!=null) {
						MyUI.color = new Color(MyUI.color.r, MyUI.color.g, MyUI.color.b, 0f);
					}
					transform.localScale = new Vector3(ScaleTo, ScaleTo, 1);
				}
			}
		}
	}
	
	
	public float FloatLerp(float from, float to, float time)
	{
		// Unlike Mathf.Lerp this is unclamped, so curve values outside 0 to 1 scale past ScaleFrom
		// or ScaleTo.
		return from + (to - from) * time;
	}
}
