/*
 * Scrolls the UV rectangle of each UITexture by speed per second in hundredths of a UV unit, so a
 * speed of 100 moves one full UV unit each second.
 */
using UnityEngine;

public class TileAnimation : MonoBehaviour
{
		public UITexture[] Textures;
		public Vector2 speed = Vector2.zero;

		void Awake ()
		{
				if (Textures == null) {
						enabled = false;
				}
		}

		void Update ()
		{
				foreach (UITexture texture in Textures) {
						Rect m = texture.uvRect;
						m.x += speed.x * Time.deltaTime / 100;
						m.y += speed.y * Time.deltaTime / 100;
				
						texture.uvRect = m;
				}
		}
}
