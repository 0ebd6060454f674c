/*
 * Holds inspector references for four puzzle triggers, a completion object, objects to enable in
 * sequence and a sound; it has no behavior of its own.
 */
using UnityEngine;

public class PuzzleTrackerStore : MonoBehaviour {
	[Space(10)]
	public GameObject PuzzleTrigger01;
	public GameObject PuzzleTrigger02;


	public GameObject PuzzleTrigger03;
	public GameObject PuzzleTrigger04;
	public GameObject AllPuzzleComplete;

	[Tooltip("Each time the player returns to the statue room, the next gameobject in the sequence will enable")]
	public GameObject[] EnableObjects;

	[Space(10)]
	public AudioSource CorrectSound;
}
