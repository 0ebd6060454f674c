/*
 * Activates each listed object from Awake, as soon as this component loads.
 */
using UnityEngine;

public class EnableOnAwake : MonoBehaviour {
	
	[Tooltip("Will enable objects as soon as the scene is loaded.")]
	public GameObject[] EnableObjects;
	
	// Use this for initialization
	void Awake () {
		foreach ( GameObject GO in EnableObjects )
		{
			GO.SetActive(true);
		}
	}
}
