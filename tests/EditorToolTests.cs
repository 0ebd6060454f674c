/*
 * Runs OnDrawGizmosSelected on two colouring tools. ColourBaseTool recolours its child textures by
 * z, giving grey 0.5 at z 5 with a black StartColour and EndZ 10, and clears UpdateColours.
 * MagicanColourWhole colours every child sprite, inactive ones too, and its PushForward and
 * PushBack flags clear themselves once a call has moved child depth by one; the test sees the
 * forward push only on the second call.
 */
using UnityEngine;
using Xunit;

public class EditorToolTests : SceneTest
{
	[Fact]
	public void SelectedToolsColourAndPush()
	{
		ColourBaseTool tool = null;
		MagicanColourWhole mag = null;
		var t = new UITexture[5];
		UI2DSprite hat = null, cape = null;
		Launch(() =>
		{
			tool = Add<ColourBaseTool>("Base");
			tool.StartColour = Color.black; tool.EndZ = 10f;
			float[] z = { -1f, 0f, 5f, 10f, 7f };
			for (int i = 0; i < 5; i++)
			{
				t[i] = Add<UITexture>("T", tool);
				t[i].transform.position = new Vector3(0f, 0f, z[i]);
			}
			t[4].alpha = 0.3f;
			mag = Add<MagicanColourWhole>("Magician");
			hat = Add<UI2DSprite>("Hat", mag);
			cape = Add<UI2DSprite>("Cape", mag);
			cape.gameObject.SetActive(false);
		});
		tool.UpdateColours = true;
		tool.gameObject.SendMessage("OnDrawGizmosSelected");
		Assert.False(tool.UpdateColours);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), t[2].color);
		Assert.True(t[0].color == Color.white && t[1].color == Color.white && t[3].color == Color.white && t[4].color.r == 1f);
		mag.MagicanColour = Color.red;
		mag.UpdateColours = mag.PushForward = true;
		mag.gameObject.SendMessage("OnDrawGizmosSelected");
		Assert.True(hat.color == Color.red && cape.color == Color.red && cape.depth == 0);
		mag.gameObject.SendMessage("OnDrawGizmosSelected");
		Assert.True(hat.depth == 1 && cape.depth == 1 && !mag.PushForward);
		mag.PushBack = true;
		mag.gameObject.SendMessage("OnDrawGizmosSelected");
		Assert.True(cape.depth == 0 && !mag.PushBack);
	}
}
