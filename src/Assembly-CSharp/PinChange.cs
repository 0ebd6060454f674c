/*
 * Holds a correctness flag and a sound set; it has no behaviour.
 */
using UnityEngine;

public class PinChange : MonoBehaviour {
	public bool Correct;
	public SoundsToPlay MySounds;
}
