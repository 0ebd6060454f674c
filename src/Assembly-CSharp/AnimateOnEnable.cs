using UnityEngine;

public class AnimateOnEnable : MonoBehaviour {
	
	public Animation Target;
	public AnimationClip AniClip;

	// Use this for initialization
	void Start () {
		Target.Stop();
		
		Target.clip = AniClip;
		Target.Play();
	}
}
