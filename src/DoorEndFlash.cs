/*
 * Turns Target toward this object every frame. After delayFlash seconds, over 1/FlashSpeed seconds
 * with SmoothStep easing, it scales this object up to ScaleSize, moves Target to ZClip less in z
 * than this object and raises the texture's alpha to 1.
 */
using UnityEngine;

public class DoorEndFlash : MonoBehaviour {
	public UITextureSliced MyTexture;
	[Tooltip("Default, Place Camera3D Here")]
	public Transform Target;
	public float Strenght = 5;
	public float delayFlash;

	Vector3 MoveTo;
	Vector3 MoveFrom;
	Vector3 ScaleFrom;
	Vector3 ScaleTo;
	[Tooltip("Distance from the door")]
	public float ZClip = 0.5f;
	public float ScaleSize = 20;
	public float FlashSpeed = 1;
	float Timer;
	

	// Use this for initialization
	void Start () {
		ScaleFrom = transform.localScale;
		MoveFrom = Target.transform.position;
		MoveTo = new Vector3(transform.position.x, transform.position.y, transform.position.z - ZClip);
		ScaleTo = new Vector3(ScaleSize, ScaleSize, ScaleSize);
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion rotation = Quaternion.LookRotation(transform.position - Target.position);
		// Capping the blend at 1 keeps long frames from overshooting; Strenght 5 at 60 frames per
		// second blends about 8% per frame.
		float interp = Mathf.Min(Strenght * Time.deltaTime, 1);
		Target.transform.rotation = Quaternion.Lerp(Target.transform.rotation, rotation, interp);


		if(delayFlash <= 0){
			if(Timer < 1){
				Timer += Time.deltaTime * FlashSpeed;
				transform.localScale = Vector3.Lerp(ScaleFrom,ScaleTo,Mathf.SmoothStep(0, 1, Timer));
				Target.transform.position = Vector3.Lerp(MoveFrom,MoveTo ,Mathf.SmoothStep(0, 1, Timer));
				MyTexture.color = new Color(MyTexture.color.r,MyTexture.color.g,MyTexture.color.b,Mathf.SmoothStep(0, 1,Timer));
			}
		}else{
			delayFlash -= Time.deltaTime;
		}
	}
}
