/*
 * Checks that a row of objects sits in order. The root copy adds a child copy to each object and
 * marks the first object right. On each mouse release, it marks an object right when it lies to
 * the right of a right predecessor and within Distance of it. It can also snap that object into
 * place.
 */
using UnityEngine;

public class ItemLineMatch : MonoBehaviour
{
	public float Distance;
	public GameObject[] Objects;
	public bool Snap;
	public float SnapDistance;

	[HideInInspector]
	public bool IsChild;
	[HideInInspector]
	public bool IsRight;

	void Start ()
	{
		if (!IsChild)
		{
			for(int i=0;i<Objects.Length;i++)
			{
				// IsChild is set before the added copies run Start, so they do not add copies of
				// their own.
				Objects[i].AddComponent<ItemLineMatch>();
				Objects[i].GetComponent<ItemLineMatch>().IsChild = true;
			}

			Objects[0].GetComponent<ItemLineMatch>().IsRight = true;
		}
	}

	void Update()
	{
		if(Input.GetMouseButtonUp(0) && !IsChild)
		{
			for(int i=0;i<Objects.Length; i++)
			{
				// Skipping the first entry keeps i-1 valid. The walk goes left to right, so one
				// release can chain marks along the whole row.
				if(Objects[i] != Objects[0])
				{
					ItemLineMatch previousMatch = Objects[i-1].GetComponent<ItemLineMatch>();
					ItemLineMatch currentMatch = Objects[i].GetComponent<ItemLineMatch>();

					float dis = Vector2.Distance(Objects[i-1].transform.localPosition, Objects[i].transform.localPosition);
					
					if(Objects[i].transform.localPosition.x>Objects[i-1].transform.localPosition.x && dis<Distance && previousMatch.IsRight == true)
					{
						currentMatch.IsRight = true;

						if(Snap)
						{
							Objects[i].transform.localPosition = new Vector3(Objects[i-1].transform.localPosition.x+SnapDistance,
							                                                 Objects[i-1].transform.localPosition.y,
							                                                 Objects[i-1].transform.localPosition.z);
						}
					}
				}
			}
		}
	}
}
