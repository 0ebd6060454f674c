/*
 * Per-letter state for the word clear. Each UpdateColour call applies alpha A to the label and/or
 * sliced texture, keeping their RGB. It also drifts the letter up by TY, grows it by S and spins
 * it, all per second, and deactivates it once A reaches 0.
 */
using UnityEngine;

public class LetterJumbleAlpha : MonoBehaviour
{
	[HideInInspector]
	public float TY = 0;
	[HideInInspector]
	public float S = 0;
	
	[HideInInspector]
	public float A = 1;
	[HideInInspector]
	public bool Tapped = false;
	private float RotSpeed;
	[HideInInspector]
	public Vector3 MyPos;
	
	private UILabel MyText;
	private Color MyTextColour;
	
	private UITextureSliced MyImage;
	private Color MyImageColour;

	// Use this for initialization
	private void Start () 
	{
		MyPos = transform.position;
		
		MyText = GetComponent<UILabel>();
		
		if ( MyText != null )
			MyTextColour = MyText.color;
		
		MyImage = GetComponent<UITextureSliced>();
		
		if ( MyImage != null )
			MyImageColour = MyImage.color;
		
		// Each letter gets its own fixed spin, from -30 to 30 degrees per second.
		RotSpeed = Random.Range(-30f, 30f);
	}
	
	public void UpdateColour()
	{
		if ( MyText != null )
			MyText.color = new Color(MyTextColour.r, MyTextColour.g, MyTextColour.b, A);
		
		if ( MyImage != null )
			MyImage.color = new Color(MyImageColour.r, MyImageColour.g, MyImageColour.b, A);
		
		
		transform.position += new Vector3(0,TY * Time.deltaTime ,0); 
		
		transform.localScale += new Vector3(S * Time.deltaTime, S * Time.deltaTime, 0);
		transform.localEulerAngles += new Vector3(0, 0, RotSpeed * Time.deltaTime);
		
		if ( A <= 0 )
		{
			gameObject.SetActive(false);
		}
	}
}
