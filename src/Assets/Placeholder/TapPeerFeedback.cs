/*
 * Keeps a fixed pool of tap feedback objects: the scene's own instance fills slot 0 and Start
 * clones ArraySize-1 more under this transform. SpawnFeedBack reuses slots in turn, resetting
 * position, rotation and spin direction before calling BeenTapped, while Update calls FadeOut on
 * each child whose Timer is still below 1.
 */
using System;

using UnityEngine;

//For Catapulting the bird feedback
public class TapPeerFeedback : MonoBehaviour {
	GameObject[] FeedBacks;
	TapScreenFeedbackChild[] ChildCode;
	int NextFeedback;
	
	Vector3 LocalPos;
	
	[Tooltip("This is the Maximum number of feedbacks on screen at once")]
	public int ArraySize=5;
	[Tooltip("This is the prefab that will be cloned")]
	public GameObject FeedBackObject;
	
	
	
	
	
	void Start (){ 
		FeedBacks = null;
		ChildCode = null;
		NextFeedback=0;
		
		LocalPos = FeedBackObject.transform.localPosition;
		
		FeedBacks = new GameObject[ArraySize];
		ChildCode = new TapScreenFeedbackChild[ArraySize];
		FeedBacks[0] = FeedBackObject;
		ChildCode[0] = FeedBacks[0].GetComponent<TapScreenFeedbackChild>();
		
		for (int i =1; i<FeedBacks.Length; i++) {
			FeedBacks[i] = Instantiate(FeedBackObject, FeedBackObject.transform.position, transform.rotation) as GameObject;
			
			FeedBacks[i].transform.parent = transform;
			FeedBacks[i].transform.localScale = FeedBackObject.transform.localScale;
			ChildCode[i] = FeedBacks[i].GetComponent<TapScreenFeedbackChild>();
		}
	}
	
	
	
	
	void Update() {
		
		foreach (TapScreenFeedbackChild TS in ChildCode) {
			if(TS.Timer<1) {
				TS.FadeOut();
			}
		}	
	}
	
	
	
	
	public void SpawnFeedBack() {
		FeedBacks [NextFeedback].transform.localPosition = LocalPos;
		FeedBacks [NextFeedback].transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
		// Random.Range(-10, 10) returns an int from -10 to 9, and Mathf.Sign gives 1 for 0, so the
		// current spin direction is reversed or kept about evenly.
		ChildCode[NextFeedback].SpinSpeed = ChildCode[NextFeedback].SpinSpeed * Mathf.Sign(UnityEngine.Random.Range(-10, 10));
		
		ChildCode [NextFeedback].BeenTapped ();
		NextFeedback += 1;
		// With ArraySize 5, the sixth spawn wraps to slot 0 and restarts it even if it is still
		// fading.
		if (NextFeedback >= FeedBacks.Length) {
			NextFeedback=0;
		}
	}
}
