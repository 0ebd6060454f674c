/*
 * Tests several puzzle pieces: tapped and swiped jumble letters, TapToPeer, pin sound and choir
 * selection, line snapping, anagram and jumble letter movement, and the pins-and-lights helpers.
 * Each test builds its own scene inside Launch and checks positions, alphas and audio after set
 * taps and times. Playing counts sounds under the SoundManager and is also used by LanternTests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : SceneTest
{
	/// <summary>
	/// Counts the AudioSources under SoundManager.Instance that are playing this clip. It needs a
	/// SoundManager in the scene.
	/// </summary>
	internal static int Playing(AudioClip clip)
	{
		return SoundManager.Instance.GetComponentsInChildren<AudioSource>().Count(s => s.isPlaying && s.clip == clip);
	}

	/// <summary>
	/// Three letters at x -100, 0 and 100, y 50, seen by a camera at z -50. Swiping chooses whether
	/// letters respond to a held pointer.
	/// </summary>
	ClearWordJumble Jumble(bool swiping)
	{
		ClearWordJumble jumble = null;
		Launch(() =>
		{
			Add<SoundManager>("SoundManager");
			jumble = Add<ClearWordJumble>("Jumble");
			jumble.TheCamera = PixelCamera();
			jumble.TheCamera.transform.position = new Vector3(0f, 0f, -50f);
			jumble.Swiping = swiping;
			jumble.MusicControl = Add<ClearWordJumbleMusic>("Music");
			jumble.MusicControl.MusicPlayer = jumble.MusicControl.gameObject.AddComponent<AudioSource>();
			jumble.MusicControl.SoundPerLetter = new SFX { Clip = Clip("Note", 1f) };
			jumble.MusicControl.DelayBetweenNotes = 0.5f;
			for (int i = 0; i < 3; i++)
			{
				Add<UILabel>("Letter" + i, jumble).transform.position = new Vector3(i * 100f - 100f, 50f, 0f);
			}
		});
		Step(2);
		return jumble;
	}

	[Fact]
	public void TappedLettersFloatAway()
	{
		var jumble = Jumble(false);
		var letters = jumble.GetComponentsInChildren<UILabel>();
		// A tap 45 units above the letter misses, so alpha stays 1. A touch 30 units to the side
		// hits, and after 0.5 s the letter is half faded, higher and larger.
		Tap(ScreenOf(letters[0]) + new Vector2(0f, 45f));
		Assert.Equal(1f, letters[0].alpha);
		TouchBegan(ScreenOf(letters[0]) + new Vector2(30f, 0f));
		Run(0.5f);
		Assert.InRange(letters[0].alpha, 0.4f, 0.6f);
		Assert.True(letters[0].transform.position.y > 50f && letters[0].transform.localScale.x > 1f);
		Tap(ScreenOf(letters[1]));
		Tap(ScreenOf(letters[2]));
		// Once all three letters are tapped, the jumble deactivates within 1 s.
		Run(1f);
		Assert.False(jumble.gameObject.activeSelf);
	}

	[Fact]
	public void SwipedLettersSwellTheMusic()
	{
		var jumble = Jumble(true);
		var letters = jumble.GetComponentsInChildren<UILabel>();
		var music = jumble.MusicControl.MusicPlayer;
		Run(1f);
		// The pointer is held over each letter for one frame. Exactly one note is playing, the
		// music swells above 0.3 and then settles at 0.1 as the jumble closes.
		foreach (var letter in letters)
		{
			Host.SetPointer(ScreenOf(letter), true);
			Step();
		}
		Assert.Equal(1, Playing(jumble.MusicControl.SoundPerLetter.Clip));
		Run(0.5f);
		Assert.True(music.volume > 0.3f);
		Run(2f);
		Assert.Equal(0.1f, music.volume);
		Assert.False(jumble.gameObject.activeSelf);
	}

	/// <summary>
	/// The peer has a 100 by 100 collider and one door that moves to y 100 and turns 90. One
	/// toggled object resets itself. Run(1.2f) lets the start-up finish before tests tap.
	/// </summary>
	TapToPeer Peer()
	{
		TapToPeer peer = null;
		Launch(() =>
		{
			peer = Add<TapToPeer>("Peer");
			peer.gameObject.AddComponent<UITextureSliced>().alpha = 0f;
			peer.gameObject.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
			peer.TheCamera = PixelCamera();
			peer.MelmelinTriggerOff = Make("MelmelinTriggerOff");
			peer.IncreaseMaxMin = new Vector2(40f, 30f);
			peer.DelayTrigger = 0.5f;
			peer.TheTargets = new[] { new TapToPeer.Sequence { TheTarget = Make("Door"), MoveTo = new Vector3(0f, 100f, 0f), RotateTo = new Vector3(0f, 0f, 90f) } };
			peer.BackGlow = Add<UITextureSliced>("Glow");
			peer.BackGlow.alpha = 0f;
			peer.ToggleObjets = new[] { new TapToPeer.Sequence2 { TheObject = Make("Toggled"), WillReset = true } };
			peer.Components = new Behaviour[] { Add<AudioSource>("Sound") };
			peer.GameObjects = new[] { Make("Shown") };
			peer.GameObjects[0].SetActive(false);
			peer.TapRings = new UI2DSprite[0];
			peer.FeedbackScript = Add<TapPeerFeedback>("Feedback");
			var child = Add<TapScreenFeedbackChild>("Spark", peer.FeedbackScript);
			child.gameObject.AddComponent<UITexture>();
			child.ColourCurve = child.ScaleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
			peer.FeedbackScript.FeedBackObject = child.gameObject;
		});
		Run(1.2f);
		return peer;
	}

	[Fact]
	public void PeerFillsFlashesAndReturns()
	{
		var peer = Peer();
		var door = peer.TheTargets[0].TheTarget.transform;
		var toggled = peer.ToggleObjets[0].TheObject;
		// 75 units is past the collider's 50-unit half-width, so the glow stays at 0.
		Tap(ScreenOf(peer) + new Vector2(75f, 0f));
		Assert.Equal(0f, peer.BackGlow.alpha);
		Tap(ScreenOf(peer));
		Assert.Contains(peer.FeedbackScript.GetComponentsInChildren<UITexture>(), t => t.alpha > 0.9f);
		Assert.True(peer.BackGlow.alpha > 0.9f && peer.BackGlow.transform.localScale.x > 1f);
		Run(0.5f);
		Assert.InRange(door.localPosition.y, 1f, 99f);
		// The second tap turns the toggled object off. Because of WillReset it is back on 2 s
		// later.
		Tap(ScreenOf(peer));
		Assert.False(toggled.activeSelf);
		Run(2f);
		Assert.True(toggled.activeSelf);
		// Three more taps 0.1 s apart complete the peer: the listed component is disabled and the
		// hidden object is shown. About 1.5 s later the trigger is off and the door is near 100.
		// After 3 more seconds the door is back at zero and the texture is at alpha 0.
		for (int i = 0; i < 3; i++)
		{
			Tap(ScreenOf(peer));
			Run(0.1f);
		}
		Assert.False(peer.Components[0].enabled);
		Assert.True(peer.GameObjects[0].activeSelf);
		Run(1.5f);
		Assert.False(peer.MelmelinTriggerOff.activeSelf);
		Assert.InRange(door.localPosition.y, 90f, 100f);
		Run(3f);
		Assert.Equal(Vector3.zero, door.localPosition);
		Assert.Equal(0f, peer.GetComponent<UITextureSliced>().alpha);
	}

	[Fact]
	public void PinsPickSoundAndChoir()
	{
		SoundsToPlay sounds = null;
		var pin = new Texture2D(4, 4);
		Launch(() =>
		{
			Add<SoundManager>("SoundManager");
			sounds = Add<SoundsToPlay>("Pins");
			sounds.TextureToMatch = pin;
			// The thresholds are 1 and 3 correct pins. Pins 0 to 2 use the matching texture. Pin 3
			// uses another texture with Correct set.
			sounds.PinCorrectSounds = new[] { 1, 3 }.Select(n => new SoundsToPlay.Sequence1 { PinCorrectSound = new SFX { Clip = Clip("Pin" + n, 1f) }, MinCorrect = n }).ToArray();
			sounds.ChoirOverlay = new[] { 1, 3 }.Select(n => new SoundsToPlay.Sequence2 { ChoirTrack = Clip("Choir" + n, 30f), MinCorrect = n }).ToArray();
			for (int i = 0; i < 4; i++)
			{
				var texture = Add<UITexture>("Pin" + i, sounds);
				texture.mainTexture = i < 3 ? pin : new Texture2D(4, 4);
				texture.gameObject.AddComponent<PinChange>().Correct = i == 3;
			}
		});
		var pins = sounds.GetComponentsInChildren<PinChange>();
		Run(0.6f);
		var choir = sounds.GetComponent<AudioSource>();
		pins[0].Correct = true;
		// One match selects the entries with MinCorrect 1. Three matches select MinCorrect 3.
		pins[0].MySounds.UpdateStats(true);
		Run(0.2f);
		Assert.Equal(1, Playing(sounds.PinCorrectSounds[0].PinCorrectSound.Clip));
		Assert.True(choir.isPlaying && choir.clip == sounds.ChoirOverlay[0].ChoirTrack);
		pins[1].Correct = pins[2].Correct = true;
		pins[2].MySounds.UpdateStats(true);
		Run(0.2f);
		Assert.Equal(1, Playing(sounds.PinCorrectSounds[1].PinCorrectSound.Clip));
		Assert.True(choir.isPlaying && choir.clip == sounds.ChoirOverlay[1].ChoirTrack);
		pins[0].Correct = pins[1].Correct = pins[2].Correct = false;
		pins[0].MySounds.UpdateStats(false);
		Run(0.2f);
		// The choir stops even though pin 3 is still Correct, so a pin whose texture differs from
		// TextureToMatch is not counted.
		Assert.False(choir.isPlaying);
	}

	[Fact]
	public void LineMatchSnaps()
	{
		ItemLineMatch line = null;
		var places = new[] { new Vector3(0f, 0f, 0f), new Vector3(90f, 10f, 0f), new Vector3(150f, 30f, 0f), new Vector3(150f, -20f, 0f) };
		Launch(() =>
		{
			line = Add<ItemLineMatch>("Line");
			line.Distance = 120f;
			line.Snap = true;
			line.SnapDistance = 100f;
			line.Objects = places.Select(p => Make("Item", line)).ToArray();
			for (int i = 0; i < 4; i++)
			{
				line.Objects[i].transform.localPosition = places[i];
			}
		});
		Step();
		Tap(Vector2.zero);
		// Items 1 and 2 snap onto the x axis at 100 and 200, and item 2 reports IsRight. Item 3 at
		// (150, -20) is left where it was.
		Assert.Equal(new Vector3(100f, 0f, 0f), line.Objects[1].transform.localPosition);
		Assert.Equal(new Vector3(200f, 0f, 0f), line.Objects[2].transform.localPosition);
		Assert.True(line.Objects[2].GetComponent<ItemLineMatch>().IsRight);
		Assert.False(line.Objects[3].GetComponent<ItemLineMatch>().IsRight);
		Assert.Equal(places[3], line.Objects[3].transform.localPosition);
	}

	[Fact]
	public void LetterMovesPopsAndReturns()
	{
		WordAnagramChild letter = null;
		UITexture moth = null;
		Launch(() =>
		{
			// The letter moves from (-100, 0) to its goal (100, 200). The moth's ScalingControl
			// starts disabled.
			letter = Add<WordAnagramChild>("Letter", Make("Word").transform);
			letter.gameObject.AddComponent<UILabel>();
			letter.gameObject.AddComponent<BoxCollider>();
			letter.transform.position = new Vector3(-100f, 0f, 0f);
			letter.MoveSpeed = 2f;
			letter.ResetAlpha = 0.5f;
			letter.MyGoalPos = new Vector3(100f, 200f, 0f);
			moth = Add<UITexture>("Moth", letter);
			var scaling = moth.gameObject.AddComponent<ScalingControl>();
			scaling.NextScale = new[] { new ScalingControl.Sequence { Speed = 9f, ScaleTo = new Vector2(2f, 2f) } };
			scaling.enabled = false;
		});
		Run(0.6f);
		// ResetAlpha sets the moth to 0.5.
		Assert.Equal(0.5f, moth.alpha);
		for (int i = 0; i < 15; i++)
		{
			letter.MoveNow();
			Step();
		}
		// Partway along, the letter shrinks below 0.7. It ends on its goal at scale 1.3, and
		// CorrectPlace eases it back to 1.
		Assert.True(letter.transform.localScale.x < 0.7f);
		while (!letter.IsFinished)
		{
			letter.MoveNow();
			Step();
		}
		Assert.Equal(letter.MyGoalPos, letter.transform.position);
		Assert.Equal(1.3f, letter.transform.localScale.x, 4);
		for (int i = 0; i < 40; i++)
		{
			letter.CorrectPlace();
			Step();
		}
		Assert.Equal(Vector3.one, letter.transform.localScale);
		letter.TappedRight();
		letter.TappedWrong();
		// After the right tap and then the wrong tap, the moth is transparent and its scaler has
		// grown it to 2.
		Run(1.2f);
		Assert.Equal(0f, moth.alpha);
		Assert.Equal(2f, moth.transform.localScale.y);
		// Zeroing Timer lets ReturnNow begin. The loop ends once the timer has run out and the
		// letter is no longer finished.
		letter.Timer = 0f;
		while (letter.Timer > 0f || letter.IsFinished)
		{
			letter.ReturnNow();
			Step();
		}
		Assert.Equal(new Vector3(-100f, 0f, 0f), letter.transform.position);
		// Completed fades the label and drops the letter to local y -70 with a tilt within 50
		// degrees.
		letter.Completed();
		Run(2f);
		Assert.Equal(0f, letter.GetComponent<UILabel>().alpha);
		Assert.Equal(-70f, letter.transform.localPosition.y, 3);
		Assert.InRange(Mathf.DeltaAngle(0f, letter.transform.localEulerAngles.z), -50f, 50f);
	}

	[Fact]
	public void JumbleLetterTurnsToItsPlace()
	{
		FindLetterJumbleChild letter = null;
		Launch(() =>
		{
			letter = Add<FindLetterJumbleChild>("Letter");
			letter.transform.position = new Vector3(-100f, 0f, 0f);
			letter.MoveSpeed = 2f;
			letter.MyGoalPos = new Vector3(100f, 200f, 0f);
			letter.RotateToQ = Quaternion.Euler(0f, 0f, 30f);
		});
		Step();
		while (!letter.IsFinished)
		{
			letter.MoveNow();
			Step();
		}
		Assert.Equal(letter.MyGoalPos, letter.transform.position);
		// On arrival the letter has turned to RotateToQ's 30 degrees. On return it is back at its
		// start with 0 degrees.
		Assert.Equal(30f, letter.transform.eulerAngles.z, 3);
		letter.Timer = 0f;
		while (letter.IsFinished)
		{
			letter.ReturnNow();
			Step();
		}
		Assert.Equal(new Vector3(-100f, 0f, 0f), letter.transform.position);
		Assert.Equal(0f, letter.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void PinsLightClearAndFollow()
	{
		LightTranceTexture node = null;
		MoveToMousePress pointer = null;
		Launch(() =>
		{
			node = Add<LightTranceTexture>("Node");
			node.gameObject.AddComponent<UITexture>();
			node.LitUpTexture = new Texture2D(2, 2);
			node.NotLitTexture = new Texture2D(2, 2);
			foreach (var name in new[] { "Collider_1_2", "Collider_3_4", "Collider_5_6" })
			{
				Make(name).tag = "PuzzleColliders";
			}
			Add<DisableColiders>("Pins").DestroyColiders = new[] { new Vector2(1f, 2f), new Vector2(5f, 6f) };
			pointer = Add<MoveToMousePress>("Light");
			pointer.TheCamera = PixelCamera();
			pointer.transform.position = new Vector3(0f, 0f, 5f);
		});
		Step();
		// DisableColiders removes the colliders whose names carry the pairs (1, 2) and (5, 6),
		// leaving only Collider_3_4.
		Assert.Equal(new[] { "Collider_3_4" }, GameObject.FindGameObjectsWithTag("PuzzleColliders").Select(c => c.name));
		// NoCorrect is static, so the test compares against its value before lighting. Two LitUp
		// calls raise it by one.
		int before = LightTranceTexture.NoCorrect;
		node.LitUp();
		node.LitUp();
		Step(10);
		Assert.Equal(before + 1, LightTranceTexture.NoCorrect);
		Assert.Same(node.LitUpTexture, node.GetComponent<UITexture>().mainTexture);
		// Lit, the node is at scale 2.2. After Reset it is at 2.5, and at 350 degrees both times.
		Assert.Equal(2.2f, node.transform.localScale.x);
		Assert.Equal(350f, node.transform.localEulerAngles.z, 3);
		node.Reset();
		Step(10);
		Assert.Same(node.NotLitTexture, node.GetComponent<UITexture>().mainTexture);
		Assert.Equal(2.5f, node.transform.localScale.x);
		Assert.Equal(350f, node.transform.localEulerAngles.z, 3);
		// After the pointer is held at (700, 500) for ten frames and released, the light sits at
		// (188, 116), keeps z 5 and has turned 6 degrees.
		Host.SetPointer(new Vector2(700f, 500f), true);
		Step(10);
		Host.SetPointer(new Vector2(0f, 0f), false);
		Step();
		Assert.True(Vector3.Distance(new Vector3(188f, 116f, 5f), pointer.transform.position) < 0.01f);
		Assert.Equal(6f, pointer.transform.localEulerAngles.z, 3);
	}
}
