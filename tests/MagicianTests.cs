/*
 * Tests the magician's face swaps, the blink, the animation sequence and the teleport-in and
 * teleport-out particle effects, all in one scene on one timeline. The fields hold components
 * created inside the Launch lambda so the test can check them at set times: 0.4, 0.75, 1.1, 1.4
 * and 2.1 s.
 */
using UnityEngine;
using Xunit;

public class MagicianTests : SceneTest
{
	FindMagFaces lf, bf;
	MagFaceChange loop, once;
	Animation anim;
	MagicanAnimations seq;
	MagicanTeliIn tin;
	MagicanTeliOut tout;

	/// <summary>
	/// A 4 by 4 sprite, named so assertion failures show which face is where.
	/// </summary>
	static Sprite Face(string name)
	{
		var s = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero);
		s.name = name;
		return s;
	}

	/// <summary>
	/// Two face sprites under one holder, both starting on the same sprite.
	/// </summary>
	static FindMagFaces Holder(Sprite start)
	{
		var h = Add<FindMagFaces>("Magician");
		h.MagFace01 = Add<UI2DSprite>("Face01", h);
		h.MagFace02 = Add<UI2DSprite>("Face02", h);
		h.MagFace01.sprite2D = h.MagFace02.sprite2D = start;
		return h;
	}

	/// <summary>
	/// Each step waits 0.5 s and changes at speed 2. With wait set, the component disables itself
	/// after that step.
	/// </summary>
	static MagFaceChange.Sequence Change(Sprite face, bool wait = false)
	{
		return new MagFaceChange.Sequence { DelayBeforeChnage = 0.5f, NextFace = face, SpeedChange = 2f, WaitForEnable = wait };
	}

	/// <summary>
	/// Asserts exactly five children, each at a distance from the parent within min to max.
	/// </summary>
	static void Spread(Component t, float min, float max)
	{
		Assert.Equal(5, t.transform.childCount);
		foreach (Transform p in t.transform)
		{
			Assert.InRange(p.localPosition.magnitude, min, max);
		}
	}

	[Fact]
	public void FacesAnimationsAndTeleports()
	{
		Sprite a = Face("A"), b = Face("B"), c = Face("C"), shut = Face("Shut"), open = Face("Open");
		Launch(() =>
		{
			lf = Holder(a);
			loop = lf.gameObject.AddComponent<MagFaceChange>();
			loop.Looping = true;
			loop.ChangeFaces = new[] { Change(b), Change(c) };
			bf = Holder(a);
			bf.gameObject.AddComponent<MagFaceBlink>().ChangeFaces = new[]
			{
				new MagFaceBlink.Sequence { DelayBeforeChnage = 0.5f, NextFace = shut, SpeedChange = 10f },
				new MagFaceBlink.Sequence { DelayBeforeChnage = 0.2f, NextFace = open, SpeedChange = 10f },
			};
			once = bf.gameObject.AddComponent<MagFaceChange>();
			once.ChangeFaces = new[] { Change(b, true) };
			anim = Add<Animation>("Body");
			seq = anim.gameObject.AddComponent<MagicanAnimations>();
			seq.Animations = new[]
			{
				new MagicanAnimations.Sequence { Delay = 0.2f, PlayAnimation = Animation("wave", 0.5f) },
				new MagicanAnimations.Sequence { Delay = 0.3f, PlayAnimation = Animation("bow", 0.5f), WaitForEnable = true },
				new MagicanAnimations.Sequence { PlayAnimation = Animation("clap", 0.5f) },
			};
			tin = Add<MagicanTeliIn>("TelIn");
			tout = Add<MagicanTeliOut>("TelOut");
			tin.ParticlePrefab = Add<UITexture>("Particle", tin).gameObject;
			tout.ParticlePrefab = Add<UITexture>("Particle", tout).gameObject;
			foreach (var p in new[] { tin.ParticlePrefab, tout.ParticlePrefab })
			{
				p.transform.localPosition = new Vector3(0f, 50f, 0f);
				p.SetActive(false);
			}
			tin.MaxParticle = tout.MaxParticle = 5;
		});
		Step();
		// Teleport-in particles start near 50 units out, the prefab's offset, and move inward.
		// Teleport-out particles start within 26 and move out.
		Spread(tin, 49.5f, 50.1f);
		Spread(tout, 0f, 26f);
		// "wave" starts after its 0.2 s delay and has stopped by 0.75 s. "bow" then waits its 0.3
		// s.
		Run(0.4f);
		Assert.True(anim.IsPlaying("wave"));
		Run(0.35f);
		Spread(tin, 0f, 26f);
		Spread(tout, 29f, 50f);
		Assert.InRange(lf.MagFace01.alpha, 0.4f, 0.7f);
		Assert.False(anim.isPlaying);
		Run(0.35f);
		// At 1.1 s the looping changer shows b over c. The one-step changer has swapped to b and
		// disabled itself.
		Assert.True(lf.MagFace01.sprite2D == b && lf.MagFace02.sprite2D == c);
		Assert.True(bf.MagFace01.sprite2D == b && !once.enabled);
		// "bow" has WaitForEnable, so the sequence disables itself there. Enabling it again lets
		// "clap" play.
		Assert.True(anim.IsPlaying("bow") && !seq.enabled);
		seq.enabled = true;
		Run(0.3f);
		Assert.Equal(1f, bf.MagFace01.alpha);
		Assert.True(anim.IsPlaying("clap"));
		// By 1.4 s both teleport objects have destroyed themselves.
		Assert.True(tin == null && tout == null);
		Run(0.7f);
		// At 2.1 s the looping changer has swapped faces back and is still enabled. The blink pair
		// shows open over shut.
		Assert.True(lf.MagFace01.sprite2D == c && lf.MagFace02.sprite2D == b && loop.enabled);
		Assert.True(bf.MagFace01.sprite2D == open && bf.MagFace02.sprite2D == shut);
	}
}
