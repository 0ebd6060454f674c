using UnityEngine;

public class Test_LookToFace : MonoBehaviour 
{
	public Transform Target;
	/// <summary>
	/// Turn rate per second. Strength times deltaTime is capped at 1, so 1 at 60 fps closes about
	/// 1/60 of the remaining angle each frame.
	/// </summary>
	public float Strength = 1;

	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Quaternion Look = Quaternion.LookRotation(Target.position - transform.position);

		// Incase strength gets too high, makes sure it doesn't break
		float Pow = Mathf.Min(Strength * Time.deltaTime, 1);

		// Sets rotation
		transform.rotation = Quaternion.Lerp(transform.rotation, Look, Pow);
	
	}
}
