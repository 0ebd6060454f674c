using UnityEngine;

public class LightTranceTexture : MonoBehaviour
{
	[HideInInspector]
	public static int NoCorrect;  // Count for all our correct nodes, maybe use events instead, but static seems faster
	[HideInInspector]
	public static int TotalNodes = 100;

	public Texture LitUpTexture;
	public Texture NotLitTexture;

	private bool IsLitUp;

	void Start ()
	{
	}

	void Update ()
	{
		// Nice rotation
		if(IsLitUp)
		{
			transform.localEulerAngles -= new Vector3(0,0,1);
		}
	}

	public void LitUp ()
	{
		transform.localScale = new Vector3(2.2f,2.2f,1);
		GetComponent<UITexture>().mainTexture = LitUpTexture;

        // Once correct, add and let it remember it has been added
		if(!IsLitUp)
		{
			// Counted only on the first LitUp since the last Reset.
			NoCorrect ++;
			IsLitUp = true;
		}
	}

	public void Reset ()
	{
		transform.localScale = new Vector3(2.5f,2.5f,1);
		GetComponent<UITexture>().mainTexture = NotLitTexture;

		IsLitUp = false;
	}
}
