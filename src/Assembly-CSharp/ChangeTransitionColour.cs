/*
 * Keeps one instance alive across scene loads and, Delay seconds after startup and after each
 * later load, sends SceneLoader.BGRColour the NewColour entry for the loaded scene.
 */
using UnityEngine;
using System.Collections;

public class ChangeTransitionColour : MonoBehaviour {
	
	[Space(10)]
	[Tooltip("Match Emement Number to Load Order Number")]
	public Color[] NewColour = {Color.white};
	public static ChangeTransitionColour CTC;
	public float Delay = 3;

	// Use this for initialization
	void Start () {
		if ( CTC != null )
		{
			Destroy(gameObject);
			return;
		}
		
		CTC = this;
		DontDestroyOnLoad(gameObject);
		StartCoroutine(ChangeTransColour());
	}
	
	private void OnLevelWasLoaded()
	{
		StartCoroutine(ChangeTransColour());
	}
	
	private IEnumerator ChangeTransColour()
	{	
		yield return new WaitForSeconds(Delay);
		
		// The build index selects the colour, so NewColour needs an entry for every scene index
		// reached.
		SceneLoader.BGRColour(NewColour[Application.loadedLevel]);
		Debug.Log("SceneLoader BGR Colour changed to "+NewColour[Application.loadedLevel]);
	}
}
