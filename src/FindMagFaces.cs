using UnityEngine;

/// <summary>
/// Holds the two face sprites that MagFaceBlink and MagFaceChange fade between.
/// </summary>
public class FindMagFaces : MonoBehaviour
{
	// Get Magican Holder
	public UI2DSprite MagFace01,MagFace02;
}
