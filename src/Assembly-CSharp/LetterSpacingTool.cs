/*
 * Inspector-only data: a spacing value and a list of labels.
 */
using UnityEngine;

public class LetterSpacingTool : MonoBehaviour {
	
	public float spacing = 1f;
	public UILabel[] Labels;
	
}
