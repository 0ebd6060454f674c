using UnityEngine;

/// <summary>
/// Moves the object each frame toward Points[CurrentPoint] at Speed units per second, and picks the
/// next target once within Distance. Plain mode cycles and wraps to 0. PlayReturn ping-pongs,
/// turning at either end. BounceBetween alternates between point 0 and the last active point.
/// </summary>
public class MoveToPoints : MonoBehaviour {



	public float Speed; 
	public Transform[] Points; 
	int CurrentPoint;
	public bool PlayReturn;
	bool Returning;
	public bool BounceBetween;
	public float Distance = 1f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = Vector3.MoveTowards(transform.position, Points[CurrentPoint].position, Speed*Time.deltaTime);
		
		float dist = Vector3.Distance(transform.position, Points[CurrentPoint].position);
		
		if (dist <= Distance)
		{

			if(BounceBetween == false)
			{
				if(PlayReturn == false)
				{
					CurrentPoint ++;
					if(CurrentPoint >  Points.Length-1)
					{
						CurrentPoint = 0;		
					}				
				}

				else if(PlayReturn == true)
				{
					if(Returning == false)
					{
						CurrentPoint ++;
						if(CurrentPoint >  Points.Length-1)
						{
							// With 4 points, reaching index 3 bumps it to 4, and minus 2 gives 2,
							// so the object heads back without revisiting 3.
							CurrentPoint -= 2;	
							Returning = true;
						}				
					}
					else if (Returning == true)
					{
						CurrentPoint --;
						if(CurrentPoint <  0)
						{
							// At the start end, -1 plus 2 gives 1, skipping a repeat of point 0.
							CurrentPoint += 2;
							Returning = false;
						}
					}
				}

			}
			else if(BounceBetween == true)
			{

				if(CurrentPoint != 0)
				{
					CurrentPoint = 0;
				}
				else
				{
					// Finds the first inactive point and targets the one before it; with every
					// point active the target is the last index.
					for(int i = 0; i < Points.Length; i ++)
					{
						if(Points[i].gameObject.activeSelf == false)
						{
							CurrentPoint = i - 1;
							break;
						}
						
						CurrentPoint = Points.Length - 1;
					}
				}
			}
		}
	}

}
