/*
 * Turns one ring under the parent PuzzleRotatingRings toward RotateTo once RotateNow is set, and
 * drives the shared grinding sound. StartUp must run first: it records the start angle, disables
 * the ring's collider and picks the speed. Ring00 is handled apart: it snaps to 180 degrees and
 * keeps its collider. A finishing ring counts finished rings tagged AllRings, and when the count
 * matches it re-enables their colliders and lowers the sound.
 */
using UnityEngine;

public class RingsRotateTo : MonoBehaviour {
	
	[HideInInspector]
	public bool RotateNow;
	[HideInInspector]
	public float RotateTo;
	[HideInInspector]
	public float RotateFrom;
	float ZAngle;
	
	float Timer;

	bool Finished;
	GrindingSOundControl GrindNoise;
	
	PuzzleRotatingRings MyParent;
	
	// Use this for initialization
	void Start () {
		GrindNoise = GameObject.Find("GrindingSound").GetComponent<GrindingSOundControl>();
		MyParent = gameObject.GetComponentInParent<PuzzleRotatingRings>();
		
		AllRings = GameObject.FindGameObjectsWithTag("AllRings");
		
		if(gameObject.name == "Ring00")
		{	
			GetComponent<PuzzleRingsItemCollider>().enabled = false;
			RotateFrom = 180.0f;
		}
	}
	
	public void StartUp()
	{
		 
		Timer = 1.0f;
		Finished = false;
		RotateFrom = transform.localEulerAngles.z;
		
		if(gameObject.name != "Ring00")
		{
			GetComponent<SphereCollider>().enabled = false;
		}
		
		if(MyParent.IsSolved)
		{
			// A solved puzzle turns at 20 degrees per second, otherwise at 100.
			RotateSpeed = 20.0f;
		}
		else
		{
			RotateSpeed = 100.0f;
		}
	}
	
	float RotateSpeed;
	
	GameObject[] AllRings;
	
	void Update () {
		if(RotateNow && !Finished)
		{
			if(gameObject.name == "Ring00")
			{
				transform.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
				enabled = false;
			}
			else
			{
				// MoveTowardsAngle takes the shorter way round. At 100 degrees per second and 60
				// frames per second, that is about 1.67 degrees per frame.
				ZAngle = Mathf.MoveTowardsAngle(transform.localEulerAngles.z, RotateTo, RotateSpeed * Time.deltaTime);
	
				transform.localEulerAngles = new Vector3(0.0f, 0.0f, ZAngle);
				
				Timer -= Time.deltaTime / 2.0f;
				
				// Within 0.2 degrees counts as done, and the next frame snaps to RotateTo exactly.
				if(Mathf.Abs(Mathf.DeltaAngle(ZAngle, RotateTo)) < 0.2f)
				{
					Finished = true;
				}
			}
	
			if(!GrindNoise.StartPPlay)
			{
				// Only Ring01 starts the sound, and StartPPlay keeps it from restarting on later
				// frames.
				if(gameObject.name == "Ring01")
				{
					GrindNoise.SoundVolume = 1.0f;
					GrindNoise.MySound.Play();
					GrindNoise.StartPPlay = true;
				}
			}
		}
		else if(RotateNow && Finished)
		{
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, RotateTo);
			
			if(gameObject.name != "Ring00")
			{
				int finishedCount = 1;
				
				for(int i = 0; i < AllRings.Length; i++)
				{
					if(AllRings[i].GetComponent<RingsRotateTo>().Finished)
					{
						finishedCount++;
						
					}
					
					if(finishedCount == AllRings.Length)
					{
						for(int k = 0; k < AllRings.Length; k++)
						{
							if(AllRings[k].gameObject.name != "Ring00")
							{
								AllRings[k].GetComponent<SphereCollider>().enabled = true;
							}
							
						}
						
						GrindNoise.StartPPlay = false;
						GrindNoise.LowerVolume = true;
					}
				}
			}
			enabled = false;
		}
	}
}
