/*
 * On start, draws this object's particles on the "foreground" sorting layer at LayerOrder.
 */
using UnityEngine;

public class ParticleSystemHack : MonoBehaviour {
	// Use this for initialization

	public int LayerOrder = 2;
	void Start(){
		particleSystem.renderer.sortingLayerName = "foreground";
		particleSystem.renderer.sortingOrder = LayerOrder;
	}
}
