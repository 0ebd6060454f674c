using UnityEngine;

public class Quit : MonoBehaviour {

	
	public static Quit QuitScript;
	
	public bool DontDestroy;
	
	// Use this for initialization
	void Start () {
		// Only DontDestroy instances register, so copies are destroyed only once a persistent one
		// exists.
		if(QuitScript != null)
		{
			Destroy(this.gameObject);
		}		
		else
		{
			if (DontDestroy)
			{
				QuitScript = this;
				DontDestroyOnLoad(this.gameObject);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();	
		}
	}
}
