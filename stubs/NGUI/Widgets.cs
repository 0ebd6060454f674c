// Small working replacement for NGUI (stubs/NGUI): the widgets and the panel keep colour, alpha, depth, texture and text.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UITextureSliced : UITexture
{
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
	public float fillAmount = 1f;

	// The widget takes the size of its sprite
	public void MakePixelPerfect()
	{
		if (sprite2D != null)
		{
			width = Mathf.RoundToInt(sprite2D.rect.width);
			height = Mathf.RoundToInt(sprite2D.rect.height);
		}
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
