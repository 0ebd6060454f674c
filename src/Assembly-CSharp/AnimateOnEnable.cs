using UnityEngine;

public class AnimateOnEnable : MonoBehaviour {
	
	public Animation Target;
	public AnimationClip AniClip;

	// Plays the clip each time the object is enabled
	void OnEnable () {
		// Stopping first makes the clip restart from the beginning on every re-enable.
		Target.Stop();
		
		Target.clip = AniClip;
		Target.Play();
	}
}
