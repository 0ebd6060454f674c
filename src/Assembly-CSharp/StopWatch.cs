/*
 * Debug timer toggled by the StopStart key: starting resets it, stopping prints the seconds, and
 * it is drawn in red at the top.
 */
using UnityEngine;

public class StopWatch : MonoBehaviour {
	
	public bool Timing;
	
	private float CurrectTime = 0;
	public string StopStart = "l";
	
	// Update is called once per frame
	void Update () {
		
		if ( Input.GetKeyDown(StopStart) )
		{
			Timing = !Timing;
			
			if ( !Timing )
			{
				print(CurrectTime);
			}
			else
			{
				CurrectTime = 0;
			}
		}
		
		if ( Timing )
		{
			CurrectTime += Time.deltaTime;
		}
	
	}

	void OnGUI()
	{
		GUIStyle LabelStyle = GUI.skin.GetStyle("Label");
		
		LabelStyle.alignment = TextAnchor.UpperLeft;
		
		// The font is a fiftieth of the screen diagonal, so 1920x1080 gives about 44.
		LabelStyle.fontSize = Mathf.RoundToInt( Vector2.Distance(new Vector2(0,0),new Vector2(Screen.width, Screen.height)) / 50 );
		
		GUI.Label(new Rect(Screen.width / 2 - 30,10, 200, 50),"<color=red>"+CurrectTime+"</color>", LabelStyle);
		
	}

}
