using UnityEngine;

public class ChangeParent : MonoBehaviour {
	
	public Transform[] Parents;
	private int TheParent = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.parent = Parents[TheParent];
		
		TheParent ++;
		
		if ( TheParent > Parents.Length - 1 )
			TheParent = 0;
		
		enabled = false;
	}
}
