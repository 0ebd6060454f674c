/*
 * Builds one scene of fade drivers and checks alpha, fill and position after a screen tap, at
 * 0.35, 0.95, 1.25, 1.55 and 2.85 seconds. It checks again 1.5 s after re-enabling two components
 * that stopped to wait for enable. It covers FadingControl with delay, return and constant loop,
 * MultiFading on a sprite and on a SpriteRenderer, staged text and tween fades, a timed enable and
 * disable, an auto-disabling enable command, a door fill and a door end flash.
 */
using UnityEngine;
using Xunit;

public class FadeTests : SceneTest
{
	FadingControl a, h, l;
	MultiFading sf, rf;
	UILabel l1, l2;
	UITexture ta, tb, on, pa, fl;
	LayerController layer;
	UI2DSprite fill;
	Transform cam;

	/// <summary>
	/// Adds a widget of type T and sets its starting alpha.
	/// </summary>
	static T W<T>(string name, float alpha) where T : UIWidget
	{
		var w = Add<T>(name);
		w.alpha = alpha;
		return w;
	}

	/// <summary>
	/// Wraps a UITexture in a FadingControl heading to alpha 1 at speed 10.
	/// </summary>
	static FadingControl Fader(string name, float alpha)
	{
		var f = W<UITexture>(name, alpha).gameObject.AddComponent<FadingControl>();
		f.FadeTo = 1f; f.FadeSpeed = 10f;
		return f;
	}

	[Fact]
	public void FadersSequencesCommandAndDoor()
	{
		Launch(() =>
		{
			a = Fader("Back", 0f);
			// Back waits 0.5 s before fading in and later returns to 0.2; the test expects 0 at
			// 0.35 s, above 0.95 at 1.55 s, and 0.2 to 0.23 at the end with the component
			// disabled.
			a.StartDelay = 0.5f; a.FadeReturn = true; a.ReturnWait = 0.5f; a.ReturnTo = 0.2f; a.ReturnSpeed = 10f;
			h = Fader("Held", 0f);
			// With WaitForEnable, Held fades in and is disabled by 1.25 s; enabling it again runs
			// the return fade to near 0, after which it disables itself again.
			h.FadeReturn = h.WaitForEnable = true; h.ReturnSpeed = 20f;
			l = Fader("Loop", 1f);
			// Loop swings between 0.2 and 0.8 from a start of 1; the test samples 0.45 to 0.55 at
			// 0.95 s and 0.63 to 0.72 at 1.55 s.
			l.ConstantLoop = true; l.FadeTo = 0.2f; l.ReturnTo = 0.8f; l.FadeSpeed = 5f;
			sf = W<UI2DSprite>("Sprite", 0f).gameObject.AddComponent<MultiFading>();
			// The second step's WaitForEnable leaves the sprite at 0.5 with MultiFading disabled
			// until it is re-enabled; the default third step then takes it to 0.
			sf.Fades = new[]
			{
				new MultiFading.Sequence { FadeTo = 1f, PauseBeforeNext = 0.5f },
				new MultiFading.Sequence { FadeTo = 0.5f, WaitForEnable = true },
				new MultiFading.Sequence(),
			};
			rf = Add<SpriteRenderer>("Renderer").gameObject.AddComponent<MultiFading>();
			rf.Looping = true;
			rf.Fades = new[] { new MultiFading.Sequence { SlowDown = 0.5f }, new MultiFading.Sequence { FadeTo = 1f, SlowDown = 0.5f } };
			l1 = W<UILabel>("L1", 0f);
			l2 = W<UILabel>("L2", 0f);
			// L1 fades to 1 and back down after its ReturnDelay, ending at 0, while L2 stops at
			// 0.8.
			Add<MultiTextFade>("Text").TextObject = new[]
			{
				new MultiTextFade.Sequence { TheText = l1, Delay = 0.5f, FadeTo = 1f, ReturnDelay = 1f },
				new MultiTextFade.Sequence { TheText = l2, Delay = 0.5f, FadeTo = 0.8f },
			};
			ta = W<UITexture>("TA", 1f);
			tb = W<UITexture>("TB", 1f);
			// DelayBetweenEach 1 staggers the two textures: TA is at 0 by 1.55 s while TB is still
			// above 0.7, and TB reaches 0 by 2.85 s.
			Add<MultiTweenAlpha>("Tweens").TargetGroups = new[] { new MultiTweenAlpha.Sequence { Pause = 0.5f, AllTargets = new[] { ta.gameObject, tb.gameObject }, DelayBetweenEach = 1f } };
			on = W<UITexture>("On", 1f);
			// On stays inactive until its 0.5 s delay, is fading in by 0.95 s and is off again by
			// 1.55 s.
			Add<MultiEnableDisableControl>("OnOff").GObjects = new[]
			{
				new MultiEnableDisableControl.Sequence { Delay = 0.5f, Target = on.gameObject, InDuration = 0.5f, DisableDelay = 1f, OutDuration = 0.5f },
			};
			pa = W<UITexture>("Panel", 1f);
			var c = Asset<CommandEnableGameObject>();
			// The tap enables Panel through the layer's action; it is mid fade-in at 0.35 s and at
			// 1 by 0.95 s, and after AutoDisableDelay 1 it is at 0 and inactive by 2.85 s.
			c.Target = pa.gameObject; c.EnableOrDisable = c.AutoDisable = true; c.AutoDisableDelay = 1f;
			c.EnableStrategy = c.DisableStrategy = Asset<EnableStrategySimple>();
			var action = Asset<MELMELINAction>();
			action.Triggers.Add(Asset<TriggerTapScreen>());
			action.Commands.Add(c);
			layer = Add<LayerController>("Layer");
			layer.Actions.Add(action);
			fill = Add<UI2DSprite>("Fill");
			fill.fillAmount = 0f;
			var f = fill.gameObject.AddComponent<DoorFillingCode>();
			// The fill waits out its 0.5 s delay, reads 0.2 to 0.3 at 0.95 s and stops at Limit
			// 0.6.
			f.SlowDown = 2f; f.delay = 0.5f; f.Limit = 0.6f;
			cam = Make("Camera3D").transform;
			cam.position = new Vector3(0f, 0f, -10f);
			fl = W<UITextureSliced>("Flash", 0f);
			fl.transform.position = new Vector3(3f, 0f, 0f);
			var d = fl.gameObject.AddComponent<DoorEndFlash>();
			// By 0.35 s the camera has turned away from the identity rotation while the flash is
			// still unscaled and clear; by 2.85 s the flash is scaled to 20 and opaque, and the
			// camera sits at (3, 0, -0.5), level with the flash's x of 3.
			d.MyTexture = (UITextureSliced)fl; d.Target = cam; d.delayFlash = 0.5f;
			// Deactivated only after their components are set up, so On and Panel start hidden.
			on.gameObject.SetActive(false);
			pa.gameObject.SetActive(false);
		});
		UITexture fa = a.GetComponent<UITexture>(), th = h.GetComponent<UITexture>(), tl = l.GetComponent<UITexture>();
		// The layer must be active for the tap to fire its action.
		layer.ActivateLayer(true);
		Tap(Vector2.zero);
		Run(0.35f);
		Assert.True(!on.gameObject.activeSelf && pa.gameObject.activeSelf);
		Assert.InRange(pa.alpha, 0.5f, 0.9f);
		Assert.Equal(0f, fa.alpha);
		Assert.True(fl.transform.localScale.x == 1f && fl.alpha == 0f && cam.rotation != Quaternion.identity);
		Run(0.6f);
		Assert.True(on.gameObject.activeSelf && on.alpha > 0.5f && pa.alpha == 1f);
		Assert.InRange(fill.fillAmount, 0.2f, 0.3f);
		Assert.InRange(tl.alpha, 0.45f, 0.55f);
		Run(0.3f);
		Assert.InRange(rf.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.9f);
		Assert.True(l1.alpha > l2.alpha && l2.alpha > 0f);
		Assert.True(th.alpha > 0.95f && !h.enabled);
		Run(0.3f);
		Assert.False(on.gameObject.activeSelf);
		Assert.True(ta.alpha == 0f && tb.alpha > 0.7f);
		Assert.True(fa.alpha > 0.95f);
		Assert.InRange(tl.alpha, 0.63f, 0.72f);
		Run(1.3f);
		Assert.Equal(0.5f, sf.GetComponent<UI2DSprite>().alpha);
		Assert.False(sf.enabled || pa.gameObject.activeSelf);
		Assert.True(tb.alpha == 0f && pa.alpha == 0f && fill.fillAmount == 0.6f);
		Assert.True(fl.transform.localScale.x == 20f && fl.alpha == 1f && cam.position == new Vector3(3f, 0f, -0.5f));
		Assert.True(th.alpha > 0.95f);
		sf.enabled = h.enabled = true;
		Run(1.5f);
		Assert.True(sf.GetComponent<UI2DSprite>().alpha == 0f && l1.alpha == 0f);
		Assert.Equal(0.8f, l2.alpha, 3);
		Assert.InRange(fa.alpha, 0.2f, 0.23f);
		Assert.True(!a.enabled && th.alpha < 0.05f && !h.enabled);
	}
}
