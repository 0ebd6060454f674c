/*
 * Fades a UITexture's alpha and keeps its starting RGB. After StartDelay it lerps to FadeTo, then
 * either stops or, with FadeReturn, waits ReturnWait and lerps to ReturnTo, resets and disables
 * itself. With WaitForEnable, the return waits for the next enable. ConstantLoop instead
 * ping-pongs between FadeTo and ReturnTo.
 */
using UnityEngine;
using System.Collections;

public class FadingControl : MonoBehaviour {
	private UITexture MyTexture;
	private bool CanFade = false;
	private float Alpha;
	
	public float FadeTo;
	public float FadeSpeed;
	public float StartDelay;
	[HideInInspector]
	public bool ReturningFade = false;
	public bool FadeReturn;
	public float ReturnWait;
	bool BeginReturn;
	public bool WaitForEnable = false;
	public float ReturnTo;
	public float ReturnSpeed;
	private float Timer;
	private float StartAlpha;
	public bool ConstantLoop;
	private Color StartColour;

	// Use this for initialization
	void Start () 
	{
		MyTexture = GetComponent<UITexture>();
		Alpha = MyTexture.color.a;
		StartColour = MyTexture.color;
		
		Setup();
	}
	
	private void Setup()
	{
		StartAlpha = Alpha;
		Timer = 0;
		CanFade = false;
		BeginReturn = false;
		ReturningFade = false;
		
		StartCoroutine(StartFadeWait());
	}
	
	// Update is called once per frame
	private void Update () 
	{	
		if ( ConstantLoop )
		{
			// Timer bounces between 0 and 1 at FadeSpeed/10 per second, so FadeSpeed 5 takes two
			// seconds each way.
			Timer = Mathf.PingPong(Time.time * FadeSpeed / 10, 1);
			
			Alpha = Mathf.Lerp(FadeTo, ReturnTo, Timer);
			
			MyTexture.color = new Color(StartColour.r, StartColour.g, StartColour.b, Alpha);
			
		}
		else
		{
	 		if ( CanFade )
			{
				if ( !ReturningFade )
				{
					if ( Timer < 1 )
					{
						
						Alpha = Mathf.Lerp(StartAlpha, FadeTo, Timer);
						
						MyTexture.color = new Color(StartColour.r, StartColour.g, StartColour.b, Alpha);
						
						// The speed is divided by ten, so FadeSpeed 10 finishes the fade in about
						// one second.
						Timer += FadeSpeed / 10 * Time.deltaTime;
						
					}
					else if ( Timer >= 1 )
					{
						if ( FadeReturn )
						{
							ReturningFade = true;
							
							if ( !WaitForEnable )
							{
								StartCoroutine(ReturnFadeWait());
							}
							else
							{
								this.enabled = false;
							}
						}
						else
						{
							this.enabled = false;
						}
					}
				}
				else
				{
					if ( BeginReturn )
					{
						if ( Timer < 1 )
						{
							
							Alpha = Mathf.Lerp(FadeTo, ReturnTo, Timer);
						
							MyTexture.color = new Color(StartColour.r, StartColour.g, StartColour.b, Alpha);
						
							Timer += ReturnSpeed / 10 * Time.deltaTime;
						
						}
						else if ( Timer >= 1 )
						{
						
							// Setup makes the last returned alpha the new start and begins a fresh
							// StartDelay, so the next enable fades again.
							Setup();
							this.enabled = false;
						}
					
					}
					else
					{
						// Timer is still at least 1 from the finished fade. ReturnFadeWait zeroes
						// it at once, so only one wait starts per re-enable.
						if ( WaitForEnable && Timer != 0 )
						{
							StartCoroutine(ReturnFadeWait());
						}	
					}
				
				}
			
			}
			
		}
	
	}
	
	private IEnumerator StartFadeWait()
	{
		yield return new WaitForSeconds(StartDelay);
		
		CanFade = true;
		
	}
	
	private IEnumerator ReturnFadeWait()
	{
		Timer = 0;
		
		yield return new WaitForSeconds(ReturnWait);
		
		BeginReturn = true;
		
	}
	
}
