/*
 * Tests many motion components in one scene, each given simple numbers, then samples their
 * transforms, UV rects, alphas and enabled flags at set times: 0.25, 0.5, 0.5 plus ten frames, 1.1
 * and 2.33 s. Each check is worked out from its component's settings, so a change in a component's
 * speed, order or clamping shows up as a wrong number.
 */
using UnityEngine;
using Xunit;

public class MotionTests : SceneTest
{
	ScalingControl sc;
	SpinSelf spin, pt, orb;
	RotateToAngle turn;
	MoveToPoints cyc, ret, bnc;
	LookAtTarget look;
	Test_LookToFace face;
	Transform clamp, wave, breath, lead;
	Transform[] w;
	RandomRubbleController rub;
	UI2DSprite[] rocks;
	UITexture tile, zoom, spun, dim;
	BackRingSpin rs;
	BackRingSpinEnd re;
	GameObject btn;

	/// <summary>
	/// An empty object at a world position, used as a waypoint, anchor or target.
	/// </summary>
	static Transform Pt(float x, float y, float z = 0f)
	{
		var t = Make("Pt").transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	static T At<T>(float x, float y, float z = 0f) where T : Component
	{
		return Pt(x, y, z).gameObject.AddComponent<T>();
	}

	/// <summary>
	/// All three movers share the speed 10 and the arrival distance 0.01, so they differ only by
	/// their own flags.
	/// </summary>
	static MoveToPoints Mover(Transform[] p)
	{
		var m = Add<MoveToPoints>("Mover");
		m.Points = p; m.Speed = 10f; m.Distance = 0.01f;
		return m;
	}

	static UITexture[] Parts()
	{
		return new[] { Add<UITexture>("Part"), Add<UITexture>("Part"), Add<UITexture>("Part"), Add<UITexture>("Part") };
	}

	/// <summary>
	/// Passes within 0.3 units in world space. The message prints the actual position.
	/// </summary>
	static void Near(float x, float y, Component c)
	{
		Assert.True((new Vector3(x, y, 0f) - c.transform.position).magnitude < 0.3f, c.transform.position.ToString());
	}

	/// <summary>
	/// Unity reports local angles in 0 to 360, so a quarter turn backwards reads 270.
	/// </summary>
	static float Z(Component c)
	{
		return c.transform.localEulerAngles.z;
	}

	[Fact]
	public void EverythingMovesAsSet()
	{
		Launch(() =>
		{
			sc = Add<ScalingControl>("Scale");
			sc.NextScale = new[]
			{
				new ScalingControl.Sequence { Speed = 9.001f, ScaleTo = new Vector2(2f, 2f), Delay = 0.5f },
				new ScalingControl.Sequence { Speed = 9.501f, ScaleTo = Vector2.one, Smoothing = true },
			};
			spin = Add<SpinSelf>("Spin");
			spin.SpinSpeed = 360f; spin.SpinCount = 2;
			pt = At<SpinSelf>(10f, 0f);
			pt.SpinSpeed = 360f; pt.SpinAroundPoint = pt.Loop = true;
			orb = At<SpinSelf>(25f, 0f);
			orb.SpinSpeed = 90f; orb.SpinAroundPoint = true; orb.AnchorObject = Pt(20f, 0f);
			turn = Add<RotateToAngle>("Turn");
			turn.TargetAngle = new Vector3(0f, 0f, 90f);
			var p = new[] { Pt(0f, 0f), Pt(10f, 0f), Pt(10f, 10f) };
			p[2].gameObject.SetActive(false);
			cyc = Mover(p);
			ret = Mover(p);
			ret.PlayReturn = true;
			bnc = Mover(p);
			bnc.BounceBetween = true;
			look = Add<LookAtTarget>("Look");
			look.Target = Pt(0f, 10f, -10f);
			face = At<Test_LookToFace>(0f, 0f, 50f);
			face.Target = Pt(10f, 0f, 50f); face.Strength = 5f;
			var cm = At<ClampMovement>(8f, 20f);
			clamp = cm.transform;
			Set(cm, "maximum", new Vector2(5f, 0f));
			Set(cm, "minimum", new Vector2(-5f, 0f));
			lead = Make("Lead").transform;
			lead.eulerAngles = new Vector3(0f, 0f, 30f);
			var wf = Add<WaveFollow>("Wave");
			wf.ToFollow = lead; wf.HairPoint = Pt(3f, 4f);
			wave = wf.transform;
			var bc = Add<BreathingControl>("Breath");
			bc.Breathing = 1f;
			breath = bc.transform;
			w = new[] { Pt(0f, 0f), Pt(0f, -10f), Pt(0f, -20f), Pt(0f, -30f) };
			var fall = Add<WaterFallScript>("Fall");
			fall.Waves = w; fall.HideAfter = 2;
			rocks = new[] { Add<UI2DSprite>("Rock"), Add<UI2DSprite>("Rock"), Add<UI2DSprite>("Rock") };
			rub = Add<RandomRubbleController>("Rubble");
			rub.RubbleChildren = rocks;
			rub.RandomStartPos = new Vector2(10f, 0f); rub.XSpeedRange = new Vector2(-1f, 1f); rub.YSpeedRange = new Vector2(1f, 2f);
			rub.Gravity = 3f; rub.GroundLimit = -100f;
			tile = Add<UITexture>("Tile");
			var ta = tile.gameObject.AddComponent<TileAnimation>();
			ta.Textures = new[] { tile }; ta.speed = new Vector2(10f, 0f);
			zoom = Add<UITexture>("Zoom");
			var tz = zoom.gameObject.AddComponent<TileZoom>();
			tz.Textures = zoom; tz.UVRec = new Vector2(0.2f, 0f); tz.UVScale = new Vector2(0.6f, 1f);
			rs = Add<BackRingSpin>("Ring");
			rs.RingParts = Parts();
			re = Add<BackRingSpinEnd>("RingBackEndSpin");
			re.RingParts = Parts();
			re.gameObject.AddComponent<AudioSource>().clip = Clip("grind", 2f);
			spun = Add<UITexture>("Spun");
			dim = Add<UITexture>("Dim");
			var sp = Add<SpinOnPress>("Press");
			sp.ToSpin = spun.gameObject; sp.AlphaDown = dim.gameObject;
			btn = sp.gameObject;
			btn.AddComponent<UIButton>().onClick.Add(new EventDelegate(sp.StartSpin));
		});
		Run(0.25f);
		// At 360 degrees per second, 0.25 s is a quarter turn, read as 270.
		Assert.Equal(270f, Z(spin), 1);
		// pt turns a quarter about the origin, from (10, 0) to (0, 10).
		Near(0f, 10f, pt);
		// orb turns 90 * 0.25 = 22.5 degrees about (20, 0) at radius 5, giving (20 + 5cos22.5,
		// 5sin22.5), which is (24.62, 1.91).
		Near(24.62f, 1.91f, orb);
		Assert.Equal(1.25f, sc.transform.localScale.y, 1);
		// The direction from the origin to (0, 10, -10), normalised, is (0, 0.7071, -0.7071).
		Assert.True((new Vector3(0f, 0.7071f, -0.7071f) - look.transform.rotation * Vector3.forward).magnitude < 0.01f);
		// x 8 is clamped to the maximum 5. The wave object sits on its hair point (3, 4).
		Assert.True(clamp.position == new Vector3(5f, 20f, 0f) && wave.position == new Vector3(3f, 4f, 0f));
		Run(0.25f);
		Assert.InRange(Mathf.DeltaAngle(0f, breath.localEulerAngles.x), 0.5f, 1f);
		// By 0.5 s the first wave point has moved 5 units down.
		Assert.True(w[0].position == new Vector3(0f, -5f, 0f));
		Assert.Equal(0.05f, tile.uvRect.x, 2);
		Assert.All(rocks, r => Assert.True(r.transform.position.y > 0f));
		rs.SpinSpeed = 0.5f;
		re.PlaySound();
		btn.SendMessage("OnClick");
		Step(10);
		// Ten frames after the ring speed, the sound call and the button click, each object has a
		// specific angle and alpha.
		Assert.True(Z(rs) == 25f && rs.RingParts[3].alpha == 0.5f && re.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(355.5f, Z(re), 2);
		Assert.Equal(0.18f, re.RingParts[0].alpha, 3);
		Assert.Equal(310f, Z(spun), 2);
		Run(0.6f);
		// At 1.1 s the second wave point is hidden and the third is shown, with HideAfter 2. The
		// turn has reached 90 and disabled itself.
		Assert.True(!w[1].gameObject.activeSelf && w[2].gameObject.activeSelf);
		Assert.True(dim.alpha == 0f && spun.alpha > 0.1f && spun.alpha < 0.5f);
		Assert.True(Z(turn) == 90f && !turn.enabled);
		Run(1.23f);
		Near(6.46f, 6.46f, cyc);
		Near(10f, 5f, ret);
		Near(5f, 0f, bnc);
		// z becomes 0 because ScaleTo is a Vector2. After its last step the scaler disables
		// itself.
		Assert.True(sc.transform.localScale == new Vector3(1f, 1f, 0f) && !sc.enabled);
		// SpinCount 2 stops spin at 0 and disables it. pt has Loop set, so it stays enabled.
		Assert.True(Z(spin) == 0f && !spin.enabled && pt.enabled);
		// face has turned toward (10, 0, 50) from (0, 0, 50), which is +x.
		Assert.True((Vector3.right - face.transform.rotation * Vector3.forward).magnitude < 0.01f);
		Assert.InRange(Mathf.DeltaAngle(30f, wave.eulerAngles.z), -5f, 5f);
		Assert.True(zoom.uvRect.x > 0.15f && zoom.uvRect.x < 0.2f && zoom.uvRect.width > 0.6f && zoom.uvRect.width < 0.65f);
		// The rubble disables itself once every rock is at or below GroundLimit. Re-enabling it
		// puts each rock back at y 0, within RandomStartPos x of 10.
		Assert.False(rub.enabled);
		Assert.All(rocks, r => Assert.True(r.transform.position.y <= -100f));
		rub.enabled = true;
		Step();
		Assert.All(rocks, r => Assert.True(r.transform.position.y == 0f && Mathf.Abs(r.transform.position.x) <= 10f));
	}
}
