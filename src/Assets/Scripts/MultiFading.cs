using UnityEngine;

/// <summary>
/// Fades the alpha of whichever of four renderer types the object has through a list of target
/// values, one step after another. SetUp records the start time and the current colour. Update
/// lerps alpha from that colour toward FadeTo over SlowDown seconds, then snaps to FadeTo. After a
/// step, an optional pause runs before the next one, and a WaitForEnable step disables the
/// component until it is enabled again. After the last step the list wraps when Looping, or else
/// resets to 0 and disables. BeenReset makes the next Update re-read the start colour and time.
/// </summary>
public class MultiFading : MonoBehaviour {

	UITextureSliced MyTexture;
	UITexture MyUITexture;
	UI2DSprite MyUISprite;
	SpriteRenderer MySprite;

	[System.Serializable]
	public class Sequence
	{
		[Range(0, 1)] public float FadeTo;

		public bool WaitForEnable;
		public float PauseBeforeNext;
		[Range(0.1f, 10)] public float SlowDown = 1;

	}

	public Sequence[] Fades;
	public bool Looping;
	int FadeInt;

	float CurrentDelay;
	float StartTime;
	Color StartColor;

	bool BeenReset;
	bool CanFadeNow;




	void Start () 
	{
		MyTexture = GetComponent<UITextureSliced>();
		MyUITexture = GetComponent<UITexture>();
		MyUISprite = GetComponent<UI2DSprite>();
		MySprite = GetComponent <SpriteRenderer>();
		if(FadeInt >= Fades.Length)
		{	enabled = false;	}

		SetUp ();

	}



	void SetUp() 
	{
		StartTime = Time.time;

		if(MyTexture != null)
		{	StartColor = MyTexture.color;	}
		else if(MyUISprite != null)
		{	StartColor = MyUISprite.color;	}
		else if(MySprite != null)
		{	StartColor = MySprite.color;	}
		else
		{	StartColor = MyUITexture.color;	}
	}

	void Update ()
	{

		if(BeenReset)
		{
			SetUp();
			BeenReset = false;
		}

		// CurrentDelay starts at 0, so the first Update only sets CanFadeNow and calls SetUp, and
		// fading begins on the following frame.
		if(!CanFadeNow)
		{
			if(CurrentDelay > 0)
			{
				CurrentDelay -= Time.deltaTime;
			}
			else if (CurrentDelay <= 0 )
			{
				CanFadeNow = true;
				// Restarting the clock here makes the fade time count from the end of the pause,
				// not from the end of the previous step.
				SetUp();
			}
			
			return;
		}

		else
		{
			// SlowDown is the step's length in seconds. With SlowDown 2 and 1 s elapsed, Timer is
			// 0.5 and alpha is halfway to FadeTo.
			float Timer = (Time.time - StartTime) / Mathf.Clamp(Fades[FadeInt].SlowDown, 0.1f, 10f);
			if(Timer < 1)
			{	
				if(MyTexture != null)
				{	MyTexture.color = new Color(StartColor.r, StartColor.g, StartColor.b ,Mathf.Lerp(StartColor.a, Fades[FadeInt].FadeTo, Timer));	}

				else if(MyUISprite != null)
				{	MyUISprite.color = new Color(StartColor.r, StartColor.g, StartColor.b ,Mathf.Lerp(StartColor.a, Fades[FadeInt].FadeTo, Timer));	}

				else if(MyUITexture != null)
				{	MyUITexture.color = new Color(StartColor.r, StartColor.g, StartColor.b ,Mathf.Lerp(StartColor.a, Fades[FadeInt].FadeTo, Timer));	}
				else
				{	MySprite.color = new Color(StartColor.r, StartColor.g, StartColor.b ,Mathf.Lerp(StartColor.a, Fades[FadeInt].FadeTo, Timer));	}
			}

			else if( Timer >= 1)
			{
				if(MyTexture != null)
				{	MyTexture.color = new Color(StartColor.r, StartColor.g, StartColor.b , Fades[FadeInt].FadeTo);	}

				else if(MyUISprite != null)
				{	MyUISprite.color = new Color(StartColor.r, StartColor.g, StartColor.b , Fades[FadeInt].FadeTo);	}

				else if(MyUITexture != null)
				{	MyUITexture.color = new Color(StartColor.r, StartColor.g, StartColor.b , Fades[FadeInt].FadeTo);	}
				else
				{	MySprite.color = new Color(StartColor.r, StartColor.g, StartColor.b , Fades[FadeInt].FadeTo);	}

				if(Fades[FadeInt].WaitForEnable)
				{	BeenReset = true; enabled = false; }

				// Clearing CanFadeNow sends the following frames into the countdown branch above.
				if(Fades[FadeInt].PauseBeforeNext > 0)
				{	CurrentDelay = Fades[FadeInt].PauseBeforeNext; CanFadeNow = false; }

				FadeInt ++;

				if(FadeInt >= Fades.Length)
				{
					if(Looping)
					{
						FadeInt = 0;
						SetUp ();

					}
					else
					{	FadeInt = 0; BeenReset = true; enabled = false;  }
				}
				else
				{	
					SetUp ();
				}

			}
		}
	}

}
