/*
 * Once the player is closer to this object than the TargetRange point is, flips the active state
 * of each listed object.
 */
using UnityEngine;

public class EnableWhenInRange : MonoBehaviour {
	public GameObject[] EnableDisableObjects;
	public GameObject ThePlayer;
	public Transform TargetRange;

	/// <summary>
	/// Reuses a child DrawGizmoBall as the range point, or creates one 5 units below and 20 units
	/// back on z, giving a radius of about 20.6.
	/// </summary>
	void FindTarget () {
		DrawGizmoBall child = GetComponentInChildren<DrawGizmoBall>();
		if(child == null){
			TargetRange = new GameObject("TargetRange").transform;
			TargetRange.position = new Vector3(transform.position.x, transform.position.y - 5, transform.position.z - 20);
			TargetRange.parent = transform;
			TargetRange.gameObject.AddComponent<DrawGizmoBall>();
		}else{
			TargetRange = child.gameObject.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The frame that finds the target returns early; distance checks start on the next frame.
		if(TargetRange == null){
			FindTarget ();
			Debug.Log ("Finding new Target for Door Fill");
			return;
		}
			
		if(Vector3.Distance(ThePlayer.transform.position, transform.position) < Vector3.Distance (transform.position, TargetRange.position)){
			foreach(GameObject GO in EnableDisableObjects){
				if(GO.activeSelf){
					GO.SetActive (false);
				}else{
					GO.SetActive (true);
				}
				enabled = false;
			}
		}
	}
}
