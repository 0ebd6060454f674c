/*
 * Holds per-flame state for the ordered-tap puzzle and animates the floating wrong letter shown
 * over a flame after a wrong tap or a reset.
 */
using UnityEngine;

public class LanternAnagramChild : MonoBehaviour 
{
	public BoxCollider MyBox;
	public Animation MyAnimation;
	public Vector3 MyStartPos;
	
	public UILabel WrongLetterFloat;
	public Color WrongColor;
	public float WrongTimer;
	public GameObject TheCamera;
	
	public float FloatScale;

	/// <summary>
	/// Parallel to MyIndex: slot k holds the letter revealed when WordLength index MyIndex[k] is
	/// the one due.
	/// </summary>
	public GameObject[] RightLetter = new GameObject[0];
	public int[] MyIndex = new int[0];

	public bool Tapped;
	public AudioSource MyAudio;
	
	public void TappedWrong()
	{
		WrongLetterFloat.gameObject.SetActive(true);
		WrongLetterFloat.gameObject.transform.parent = gameObject.transform.parent;
		WrongLetterFloat.gameObject.transform.localEulerAngles = Vector3.zero;
		// Scale grows with distance to the camera; a flame 10 units away with FloatScale 1 gives
		// scale 5.
		WrongLetterFloat.gameObject.transform.localScale = new Vector3(1,1,1) * (Vector3.Distance(transform.position, TheCamera.transform.position) * 5 / 10 * FloatScale);
		
		WrongLetterFloat.color = Color.clear;
		WrongTimer = 0;
	}
	
	public void UpdateWrongFloat()
	{
		if(WrongTimer >= 2)
		{
			WrongLetterFloat.gameObject.SetActive(false);
			WrongTimer = 0;
		}else{
			
			WrongTimer += Time.deltaTime;
			
			// PingPong runs 0 to 1 and back over two seconds, so the letter fades in while rising
			// from 400 to 600 above the flame, then fades out coming back down before being hidden
			// at 2.
			WrongLetterFloat.color = Color.Lerp(Color.clear, WrongColor, Mathf.SmoothStep(0,1,Mathf.PingPong(WrongTimer, 1)));
			WrongLetterFloat.gameObject.transform.localPosition = Vector3.Lerp
			(
				new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 400, gameObject.transform.localPosition.z), 
				new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 600, gameObject.transform.localPosition.z), 
				Mathf.SmoothStep(0,1,Mathf.PingPong(WrongTimer, 1))
			);
		}
	}
}
