/*
 * Builds one scene of enabling helpers and checks them on a shared timeline at 0.25, 0.55 and 1.1
 * seconds, then again 0.25 s after re-enabling three of them. Delayed enables and disables,
 * sequences, in-range switching, letter sequences, parent changes, animation on enable and chained
 * animation sections each act on plain objects made active or inactive during set-up.
 */
using UnityEngine;
using Xunit;

public class EnableTests : SceneTest
{
	GameObject x, y, z, w, x2, y2, near, far, pl, tap, t1, t2;
	GameObject[] l;
	UIPanel b;
	EnableWhenInRange range;
	EnableLetterSequence letters;
	ChangeParent mover;
	Transform p1, p2;
	Animation door, box;
	AnimationFade fade;

	/// <summary>
	/// Makes a named object that starts inactive.
	/// </summary>
	static GameObject Off(string name)
	{
		var go = Make(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void ObjectsTurnOnAndOffInTurn()
	{
		Launch(() =>
		{
			x = Off("X"); y = Make("Y"); z = Off("Z"); w = Off("W"); b = Add<UIPanel>("B");
			var delay = Add<EnableDisableDelay>("Delay");
			delay.EnableObjects = new[] { x }; delay.EnableDelay = 0.5f; delay.DisableObjects = new[] { y }; delay.DisableDelay = 1f;
			var early = Add<EnableDisableDelay>("Early");
			early.EnableObjects = new[] { x2 = Off("X2") }; early.EnableDelay = 0.5f; early.DisableObjects = new[] { y2 = Make("Y2") }; early.DisableDelay = 0.2f;
			var seq = Add<EnableComponetGameobject>("Seq");
			seq.GameObjects = new[] { new EnableComponetGameobject.SequenceA { TheGameObject = z, SetState = true, Delay = 0.5f } };
			seq.Scripts = new[] { new EnableComponetGameobject.SequenceB { TheScript = b, Delay = 1f } };
			Add<EnableOnAwake>("Awake").EnableObjects = new[] { w };
			near = Make("Near"); far = Off("Far"); pl = Make("Player");
			pl.transform.position = new Vector3(0f, 0f, -30f);
			range = Add<EnableWhenInRange>("Door");
			range.ThePlayer = pl; range.EnableDisableObjects = new[] { near, far };
			l = new[] { Make("L0"), Off("L1"), Off("L2") };
			letters = Add<EnableLetterSequence>("Letters");
			letters.Letters = l;
			t1 = Make("T1"); t2 = Off("T2"); tap = Make("Tap");
			tap.AddComponent<EnableDisableOntap>().Targets = new[] { t1, t2 };
			p1 = Make("P1").transform; p2 = Make("P2").transform;
			p2.position = new Vector3(5f, 0f, 0f);
			mover = Add<ChangeParent>("Mover");
			mover.Parents = new[] { p1, p2 };
			door = Add<Animation>("Door");
			door.clip = Animation("idle", 1f, WrapMode.Loop);
			var ae = Add<AnimateOnEnable>("Open");
			ae.Target = door; ae.AniClip = Animation("open", 1f);
			box = Add<Animation>("Box");
			foreach (var c in new[] { "a", "b", "c" })
			{
				box.AddClip(Animation(c, 0.5f), c);
			}
			fade = box.gameObject.AddComponent<AnimationFade>();
			fade.ClipSections = new[]
			{
				new AnimationFade.Sequence { AnimationClips = new[] { box["a"].clip, box["b"].clip } },
				new AnimationFade.Sequence { AnimationClips = new[] { box["c"].clip } },
			};
		});
		// EnableOnAwake has switched W on by the time Launch returns, and one click on Tap swaps
		// T1 off and T2 on.
		Assert.True(w.activeSelf);
		tap.SendMessage("OnClick");
		Assert.True(!t1.activeSelf && t2.activeSelf);
		Run(0.25f);
		// EnableLetterSequence has shown L1 and disabled itself, so L2 appears only after it is
		// enabled again; ChangeParent puts Mover under P1 and, once enabled again, under P2.
		Assert.True(l[1].activeSelf);
		Assert.False(l[2].activeSelf || letters.enabled);
		Assert.Equal(p1, mover.transform.parent);
		Assert.True(door.IsPlaying("open") && !door.IsPlaying("idle"));
		Assert.True(box.IsPlaying("a"));
		Assert.Equal(new Vector3(0f, -5f, -20f), range.TargetRange.position);
		// At 0.25 s the 0.5 s enable delays have not run; by 0.55 s X, X2 and Z are on and Y2 is
		// off after its 0.2 s delay, while Y and panel B still wait for their 1 s delay.
		Assert.False(x.activeSelf || z.activeSelf);
		Run(0.3f);
		Assert.True(x.activeSelf && z.activeSelf && y.activeSelf && b.enabled && near.activeSelf);
		Assert.True(x2.activeSelf && !y2.activeSelf);
		Assert.True(box.IsPlaying("b"));
		// Moving the player from z -30 to -15 is expected to switch Near off and Far on and
		// disable EnableWhenInRange; by 1.1 s Y is also off and B is disabled.
		pl.transform.position = new Vector3(0f, 0f, -15f);
		Run(0.55f);
		Assert.False(y.activeSelf || b.enabled || near.activeSelf || range.enabled);
		Assert.True(far.activeSelf);
		// AnimationFade plays a then b in the first section, then stops and disables itself;
		// re-enabling it plays c from the next section.
		Assert.False(box.isPlaying || fade.enabled);
		letters.enabled = mover.enabled = fade.enabled = true;
		Run(0.25f);
		Assert.True(l[2].activeSelf);
		Assert.Equal(p2, mover.transform.parent);
		Assert.True(box.IsPlaying("c"));
	}
}
