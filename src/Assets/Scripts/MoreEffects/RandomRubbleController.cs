/*
 * Scatters rubble sprites and animates them as falling debris. The controller gives each child a
 * random sprite, position, velocity and spin, then each frame asks every child still above
 * GroundLimit to advance itself. When every child has dropped to or below GroundLimit, the
 * controller disables itself, and the next Update after it is enabled again seeds a fresh burst.
 */
using UnityEngine;


public class RandomRubbleChild : MonoBehaviour
{
	public float XSpeed;
	public float YSpeed;
	
	public float Gravity;
	public float WindResist;
	
	public float RotSpeed;
	
	
	
	/// <summary>
	/// Advances one frame using smoothed delta time: moves and spins by the current speeds, shrinks
	/// XSpeed's size by WindResist, and pulls YSpeed down by Gravity.
	/// </summary>
	public void UpDateSelf ()
	{
		transform.localPosition += new Vector3 (XSpeed * Time.smoothDeltaTime, YSpeed * Time.smoothDeltaTime, 0);
		transform.localEulerAngles += new Vector3 (0, 0, RotSpeed * Time.smoothDeltaTime);
		
		if (XSpeed > 0) XSpeed -= WindResist * Time.smoothDeltaTime;
		else if (XSpeed < 0) XSpeed += WindResist * Time.smoothDeltaTime;
		
		
		
		YSpeed -= Gravity * Time.smoothDeltaTime;
		
	}
}


public class RandomRubbleController : MonoBehaviour
{
	[Tooltip("If 0, sprites wont be given an image")]
	public Sprite[] SpritePool;

	[Header ("Set up variables")]
	public Vector2 RandomStartPos;
	
	public Vector2 XSpeedRange;
	public Vector2 YSpeedRange;
	[Space (5)]
	public float Gravity = 1;
	public float WindResist = 1;

	[Tooltip ("Rocks stop past this point")]
	public float GroundLimit;
	
	private RandomRubbleChild[] RRC;
	
	public UI2DSprite[] RubbleChildren;
	
	private bool WaitingForReset;
	
	void Start ()
	{
		Reset ();
	}

    void Reset() 
    { 
		RRC = new RandomRubbleChild[RubbleChildren.Length];
		for (int i = 0; i < RubbleChildren.Length; i++)
		{
			RRC[i] = RubbleChildren[i].gameObject.AddComponent<RandomRubbleChild>();
			
			if (SpritePool != null && SpritePool.Length > 0)
			{
				RubbleChildren[i].sprite2D = SpritePool[Random.Range(0, SpritePool.Length)];
				RubbleChildren[i].MakePixelPerfect();
			}
			
			
			float randomX = Random.Range(RandomStartPos.x * -1, RandomStartPos.x);
			float randomY = Random.Range(RandomStartPos.y * -1, RandomStartPos.y);
			RubbleChildren[i].transform.localPosition = new Vector3(randomX, randomY, RubbleChildren[i].transform.localPosition.z);
			
			// Inspector ranges are scaled by 100, so an XSpeedRange of (1, 2) gives 100 to 200
			// local units per second.
			RRC[i].XSpeed = Random.Range(XSpeedRange.x, XSpeedRange.y) * 100;
			RRC[i].YSpeed = Random.Range(YSpeedRange.x, YSpeedRange.y) * 100;
			RRC[i].Gravity = Gravity * 100;
			RRC[i].WindResist = WindResist * 100;
			
			RRC[i].RotSpeed = Random.Range (-500f, 500f);
		}
	}
	
	void Update () {
        if (WaitingForReset)
        {
            WaitingForReset = false;
            Reset();
        }
        else
        {
		    int outOfY = 0;
		    foreach (RandomRubbleChild child in RRC)
		    {
			    if (child.transform.localPosition.y > GroundLimit)
			    {
				    child.UpDateSelf();
			    }
			    else outOfY++;
		    }
		    // True only when all children are at or below GroundLimit; an empty RubbleChildren
		    // array meets this at once.
		    if (outOfY == RRC.Length)
		    {
			    WaitingForReset = true;
			    this.enabled = false;
		    }
		}
	}
}
