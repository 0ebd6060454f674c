using System;

using UnityEngine;

//For Catapulting the bird feedback
public class TapPeerFeedback : MonoBehaviour {
	GameObject[] FeedBacks;
	TapScreenFeedbackChild[] ChildCode;
	int FBN;
	
	Vector3 LocalPos;
	
	[Tooltip("This is the Maximum number of feedbacks on screen at once")]
	public int ArraySize=5;
	[Tooltip("This is the prefab that will be cloned")]
	public GameObject FeedBackObject;
	
	
	
	
	
	void Start (){ 
		FeedBacks = null;
		ChildCode = null;
		FBN=0;
		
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
		FeedBacks [FBN].transform.localPosition = LocalPos;
		FeedBacks [FBN].transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
		ChildCode[FBN].SpinSpeed = ChildCode[FBN].SpinSpeed * Mathf.Sign(UnityEngine.Random.Range(-10, 10));
		
		ChildCode [FBN].BeenTapped ();
		FBN += 1;
		if (FBN >= FeedBacks.Length) {
			FBN=0;
		}
	}
}
