using System;

using UnityEngine;

public class TapScreenFeedback : MonoBehaviour {
	Camera MyCamera;

	GameObject[] FeedBacks;
	TapScreenFeedbackChild[] ChildCode;	
	
	int NextFeedback;
	bool CanSpawnFeedBack;
	Vector2 InputPos;
	
	[Tooltip("If a player taps a collider, a feedback wont be spawned")]
	public BoxCollider[] BoxColliders;
	[Tooltip("This is the Maximum number of feedbacks on screen at once")]
	public int ArraySize=5;
	[SpaceAttribute (10)]
	[Tooltip("This is the prefab that will be cloned")]
	public GameObject FeedBackObject;
	[Tooltip("This is how far away from the camera they will be spawned")]
	public float ZDepth=0.4f;

	[Header ("Swiping Settings")]
	public bool CanSwipe;
	public float DelayBetweenEach=0.3f;
	float SwipeTime;




	void Start (){ 
		FeedBacks = null;
		ChildCode = null;
		NextFeedback=0;

		// A Camera component is needed on this same object.
		MyCamera = GetComponent<Camera> ();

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
		//iOS Testing
		if (Input.touchCount>=1) {
			Touch[] myTouches = Input.touches;
			foreach(Touch touch in myTouches) {
				// A new touch always counts. With CanSwipe on, a held touch also counts once
				// DelayBetweenEach seconds have passed since the last spawn.
				if( (touch.phase ==TouchPhase.Began) || (CanSwipe && Time.time - SwipeTime > DelayBetweenEach)) {

					//Get where the user has tapped
					Vector3 FingerPos = TappedPos(touch.position);
					CanSpawnFeedBack=true;
					// Each touch overwrites InputPos and CanSpawnFeedBack, so at most one feedback
					// spawns per frame, and the last touch checked decides.
					InputPos = touch.position;

					//For each collider call the user has set in the inspector to check for tap
					for (int i=0; i < BoxColliders.Length; i++) {
						if(BoxColliders[i]!=null) {
							//Check if the collider is active and in front of the camera if not ignore it
							if(BoxColliders[i].enabled && BoxColliders[i].gameObject.transform.position.z > this.gameObject.transform.position.z) {

								//Get the position of the collider
								Vector3 ColliderPos = MyCamera.WorldToScreenPoint(BoxColliders[i].gameObject.transform.position);
								//Check if the tpped position is within the bounds of the collider
								if(Vector2.Distance(ColliderPos,FingerPos)<TapRange(BoxColliders[i],BoxColliders[i].gameObject.transform.position)) { 
									CanSpawnFeedBack=false;
									break;
								}
							}
						}
					}
				}
			}
		}






		else if (Input.GetMouseButtonDown(0) || Input.GetMouseButton (0) && CanSwipe && Time.time - SwipeTime > DelayBetweenEach) {
			//Get where the user has tapped
			Vector3 MousePos = TappedPos(Input.mousePosition);
			// Since && binds tighter than ||, a fresh click always gets here, but a held button
			// only does when CanSwipe is on and the delay has passed. The mouse is only read when
			// there are no touches.
			CanSpawnFeedBack=true;
			InputPos = Input.mousePosition;

			//For each collider call the user has set in the inspector to check for tap
			for (int i=0; i < BoxColliders.Length; i++) {
				if(BoxColliders[i]!=null) {
					//Check if the collider is active and in front of the camera if not ignore it
					if(BoxColliders[i].enabled && BoxColliders[i].gameObject.transform.position.z > this.gameObject.transform.position.z) {

						//Get the position of the collider
						Vector3 ColliderPos = MyCamera.WorldToScreenPoint(BoxColliders[i].gameObject.transform.position);
						//Check if the tpped position is within the bounds of the collider
						if(Vector2.Distance(ColliderPos,MousePos)<TapRange(BoxColliders[i],BoxColliders[i].gameObject.transform.position)) { 
							CanSpawnFeedBack=false;
							break;
						}
					}
				}
			}
		}



		if(CanSpawnFeedBack) {
			SpawnFeedBack(InputPos);
			// SwipeTime only moves when something actually spawns.
			SwipeTime = Time.time;
			CanSpawnFeedBack=false;
		}


		foreach (TapScreenFeedbackChild TS in ChildCode) {
			if(TS.Timer<1) {
				TS.FadeOut();
			}
		}	
	}




	void SpawnFeedBack(Vector2 ScreenPos) {
		// ZDepth is the distance in front of the camera, in world units.
		FeedBacks [NextFeedback].transform.position = MyCamera.ScreenToWorldPoint (new Vector3(ScreenPos.x, ScreenPos.y, ZDepth));
		FeedBacks [NextFeedback].transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
		ChildCode[NextFeedback].SpinSpeed = ChildCode[NextFeedback].SpinSpeed * Mathf.Sign(UnityEngine.Random.Range(-10, 10));

		ChildCode [NextFeedback].BeenTapped ();
		NextFeedback += 1;
		if (NextFeedback >= FeedBacks.Length) {
			NextFeedback=0;
		}
	}
	
	
	
	
	
	
	
	
	float TapRange(BoxCollider Box, Vector3 Pos){
		Vector3 ColliderBnds = new Vector3(Box.bounds.max.x, Box.bounds.max.y, Pos.z);
		// The radius runs from the centre to the bounds' max corner on screen: a centre at
		// (400,300) and a corner at (430,340) give 50 pixels.
		Vector2 MaxEdgeScreenPos = MyCamera.WorldToScreenPoint (ColliderBnds);
		Vector2 CenterScreenPos = MyCamera.WorldToScreenPoint (Pos);
		
		return Vector3.Distance (CenterScreenPos, MaxEdgeScreenPos);
	}
	
	
	
	
	Vector3 TappedPos(Vector2 InputPos) {
		// The returned position has z of 0.
		return InputPos;
	}
}
