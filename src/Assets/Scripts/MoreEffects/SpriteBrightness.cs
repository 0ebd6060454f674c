/*
 * Exposes Brightness and Contrast values, limited by inspector sliders, for a sprite.
 */
using UnityEngine;

public class SpriteBrightness : MonoBehaviour
{
	UI2DSprite MySprite;
	Material MyMat;

	[Range (-1, 1)]
	public float Brightness;
	[Range (-2, 3)]
	public float Contrast;

}
