/*
 * Counts seconds from its first Update, activates EnableObjects once EnableDelay is reached and
 * deactivates DisableObjects once DisableDelay is reached, each only once.
 */
using UnityEngine;

public class EnableDisableDelay : MonoBehaviour {

	public GameObject[] EnableObjects;
	public float EnableDelay;
	bool Enabled;

	public GameObject[] DisableObjects;
	public float DisableDelay;
	bool Disabled;
	float Timer;

	// Update is called once per frame
	void Update () {
		if(Timer >= EnableDelay && !Enabled){
			Enabled = true;
			foreach(GameObject GO in EnableObjects){
				GO.SetActive(true);

			}
		}else if(Timer >= DisableDelay && !Disabled){
			Disabled = true;
			foreach(GameObject GO in DisableObjects){
				GO.SetActive (false);
				enabled = !Enabled;
			}
		}

		Timer += Time.deltaTime;
	}
}
