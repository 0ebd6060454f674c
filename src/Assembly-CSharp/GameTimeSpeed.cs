/*
 * Inspector-only data: a game speed from 1 to 10 and a key name.
 */
using UnityEngine;

public class GameTimeSpeed : MonoBehaviour {
	
	[Range(1,10)]
	public float GameSpeed = 1;
	public string Key = "k";

}
