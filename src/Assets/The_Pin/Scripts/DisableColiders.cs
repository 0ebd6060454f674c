using UnityEngine;

public class DisableColiders : MonoBehaviour
{
	public Vector2[] DestroyColiders; // Holds ( Cords ) that allow us to remove colliders
	private GameObject[] Coliders;

	void Start ()
	{
		// Gets list of colliders
		Coliders = GameObject.FindGameObjectsWithTag("PuzzleColliders");

		for(int s = 0; s < Coliders.Length; s++)
		{
			for(int i = 0; i < DestroyColiders.Length; i++)
			{
				// Checks to see if the name is the same as our printed cords
				if(Coliders[s].name == "Collider_" + DestroyColiders[i].x + "_" + DestroyColiders[i].y)
				{
					// Destroys colider
					Destroy(Coliders[s]);
				}
			}
		}

		// Removes script
		enabled = false;
	}

	void Update ()
	{
	
	}
}
