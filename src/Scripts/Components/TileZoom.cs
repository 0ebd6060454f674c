using UnityEngine;

/// <summary>
/// This script can create the camera's look forward effect.
/// It will zoom in the tile once play.
/// </summary>
public class TileZoom : MonoBehaviour
{
		/// <summary>
		/// Remote UITexture
		/// </summary>
		public UITexture Textures;
	
		float StartTime;
		/// <summary>
		/// When the zooming start.
		/// </summary>
		public float Delay = 0.5f;
		/// <summary>
		/// the ui zooming speed.
		/// </summary>
	
		[Range(0f, 1f)]
		public float Speed = 0.6f;
		/// <summary>
		/// The start range of UV rec and UV scale
		/// </summary>
		public Vector2 UVRec;
		/// <summary>
		/// The start range of UV rec and UV scale
		/// </summary>
		public Vector2 UVScale;
		/// <summary>
		/// RangeScale eases from 1 toward 0, so the rect moves from the .y values at start toward
		/// the .x values. x and y share UVRec, and width and height share UVScale.
		/// </summary>
		float RangeScale = 1f;
		
	
		protected void Start ()
		{
				if (Textures == null) {
						enabled = false;
				}
		
				StartTime = Time.time;
		}
	
	
		protected void Update ()
		{	
				if (Textures != null) {
						if (Time.time - StartTime > Delay) {
								if (RangeScale > 0f) {
										Rect m = Textures.uvRect;
										m.x = Mathf.Lerp (UVRec.x, UVRec.y, RangeScale);
										m.y = Mathf.Lerp (UVRec.x, UVRec.y, RangeScale);
										m.width = Mathf.Lerp (UVScale.x, UVScale.y, RangeScale);
										m.height = Mathf.Lerp (UVScale.x, UVScale.y, RangeScale);
										Textures.uvRect = m;
										// Each frame keeps 1 - 2*Speed*dt of RangeScale. At Speed
										// 0.6 and 60 fps that is about 98%. It approaches 0
										// without reaching it, so this branch keeps running.
										RangeScale = Mathf.Lerp (RangeScale, 0, Speed * Time.smoothDeltaTime * 2f);
								}
						}
				}
		}
}
