using UnityEngine;

public class MoveToMousePress : MonoBehaviour
{
	public Camera TheCamera;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButton(0))
		{
			// Spins 0.6 degrees per frame while held.
			transform.localEulerAngles += new Vector3(0,0,0.6f);

			Vector2 MousePos = Input.mousePosition;

			// The Vector2 converts with z set to 0, so the point is taken at the camera plane.
			// Only x and y are used, and this object's depth is kept.
			Vector3 Pos = TheCamera.ScreenToWorldPoint(MousePos);

			transform.position = new Vector3(Pos.x, Pos.y, transform.position.z);
		}
	}
}
