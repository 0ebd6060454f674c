using UnityEngine;

public class ChangeParent : MonoBehaviour {
	
	public Transform[] Parents;
	private int ParentIndex = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.parent = Parents[ParentIndex];
		
		ParentIndex ++;
		
		if ( ParentIndex > Parents.Length - 1 )
			ParentIndex = 0;
		
		// Each enable moves to the next parent, wrapping to the first, then stops updating.
		enabled = false;
	}
}
