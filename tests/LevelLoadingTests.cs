/*
 * Tests level changes through SceneLoader and the objects that request them: the transition colour
 * per level, load commands on layer actions, the pin-light ending and the statue chamber tracker
 * that keeps progress across levels. Each test registers levels with Host under names, and the
 * order of registration sets their indices. Host.Launch(0) starts the first level registered.
 * Tests then load levels and check Application.loadedLevelName, the loader's panel alpha and
 * background colour, and the state of objects the new level built.
 */
using UnityEngine;
using Xunit;

public class LevelLoadingTests : SceneTest
{
	// The loader as a level holds it: a panel on it, its black background a child
	internal static SceneLoader Loader()
	{
		var loader = Add<SceneLoader>("SceneLoader");
		Set(loader, "panel", loader.gameObject.AddComponent<UIPanel>());
		Set(loader, "bgrBlack", Add<UITexture>("bgrBlack", loader));
		return loader;
	}


	[Fact]
	public void LoadsLevels()
	{
		Host.RegisterLevel("a", () =>
		{
			Loader();
			var colour = Add<ChangeTransitionColour>("TransitionColour");
			colour.NewColour = new[] { Color.red, Color.green, Color.blue };
			colour.Delay = 1f;
		});
		Host.RegisterLevel("b", () => { });
		Host.RegisterLevel("c", () => { });
		Host.Launch(0);
		// Only level "a" builds a loader, yet the same instance keeps fading and recolouring after
		// "c" and "b" load, so it outlives the level changes.
		var loader = SceneLoader.Instance;
		var panel = loader.GetComponent<UIPanel>();
		var bgr = loader.GetComponentsInChildren<UITexture>(true)[0];
		// After 1.1 s, with Delay 1, the loader's object is inactive and its background has the
		// first colour.
		Run(1.1f);
		Assert.False(loader.gameObject.activeSelf);
		Assert.Equal(Color.red, bgr.color);
		// The load of "c" is traced in time. At 0.5 s the panel is half faded in and the level is
		// still "a". At 1.5 s the level is "c" and the panel is again near half. At 2.5 s the
		// loader is hidden with alpha 0.
		SceneLoader.LoadLevel("c");
		Run(0.5f);
		Assert.True(loader.gameObject.activeSelf);
		Assert.InRange(panel.alpha, 0.4f, 0.6f);
		Assert.Equal("a", Application.loadedLevelName);
		Run(1f);
		Assert.Equal("c", Application.loadedLevelName);
		Assert.InRange(panel.alpha, 0.4f, 0.6f);
		Run(1f);
		Assert.False(loader.gameObject.activeSelf);
		Assert.Equal(0f, panel.alpha);
		// Colours follow level index: "a" at index 0 is red, "b" at 1 is green, "c" at 2 is blue.
		Assert.Equal(Color.blue, bgr.color);
		// Passing 0 as the third argument ends in level "a". The call with only null, made from
		// "a", ends in "b".
		SceneLoader.LoadLevel(null, null, 0);
		Run(2.5f);
		Assert.Equal("a", Application.loadedLevelName);
		Assert.Equal(Color.red, bgr.color);
		SceneLoader.LoadLevel(null);
		Run(2.5f);
		Assert.Equal("b", Application.loadedLevelName);
		Assert.Equal(Color.green, bgr.color);
		Assert.False(loader.gameObject.activeSelf);
	}

	// A layer whose action runs command when the player taps the screen
	static LayerController Layer(CommandBase command)
	{
		var action = Asset<MELMELINAction>();
		action.Triggers.Add(Asset<TriggerTapScreen>());
		action.Commands.Add(command);
		var layer = Add<LayerController>("Layer");
		layer.Actions.Add(action);
		return layer;
	}

	/// <summary>
	/// Story's layer runs a CommandLoadPuzzle of type PinsAndLights with parameter "pins". Each
	/// puzzle room's layer runs a CommandLoadLevel back to "story".
	/// </summary>
	[Fact]
	public void CommandsLoad()
	{
		LayerController layer = null;
		Host.RegisterLevel("story", () =>
		{
			Loader();
			var puzzle = Asset<CommandLoadPuzzle>();
			puzzle.Type = CommandLoadPuzzle.Puzzles.PinsAndLights;
			puzzle.ParamsPrefab = "pins";
			layer = Layer(puzzle);
		});
		// All three puzzle rooms are registered, so the room picked by Type exists; the assertion
		// shows PinsAndLights maps to room_puzzle_pins_and_lights.
		foreach (var name in new[] { "room_puzzle_rings", "room_puzzle_pins_and_lights", "room_puzzle_light_tracing" })
		{
			Host.RegisterLevel(name, () =>
			{
				var back = Asset<CommandLoadLevel>();
				back.LevelName = "story";
				// layer is reassigned by whichever level was built last, so after each load it
				// refers to the current level's layer.
				layer = Layer(back);
			});
		}
		Host.Launch(0);
		Step();
		// The layer is activated before the tap.
		layer.ActivateLayer(true);
		Tap(Vector2.zero);
		Run(2.5f);
		Assert.Equal("room_puzzle_pins_and_lights", Application.loadedLevelName);
		// GetParam hands back the stored "pins" once. The next call returns the default it is
		// given, "none".
		Assert.Equal("pins", SceneLoader.GetParam("none"));
		Assert.Equal("none", SceneLoader.GetParam("none"));
		layer.ActivateLayer(true);
		Tap(Vector2.zero);
		Run(2.5f);
		Assert.Equal("story", Application.loadedLevelName);
	}

	[Fact]
	public void PinLightEnds()
	{
		PinLightEnd end = null;
		BackRingSpinEnd ring = null;
		AudioSource sound = null;
		// The "pins" level holds a ring of four transparent parts with a spin sound, an ending
		// sound, and the light whose NextSceneNumber 1 is the second registered level, "next".
		Host.RegisterLevel("pins", () =>
		{
			sound = Add<AudioSource>("SoundEnding");
			sound.clip = Clip("ending", 5f);
			ring = Add<BackRingSpinEnd>("RingBackEndSpin");
			ring.gameObject.AddComponent<AudioSource>().clip = Clip("spin", 5f);
			ring.RingParts = new UITexture[4];
			for (int i = 0; i < 4; i++)
			{
				ring.RingParts[i] = Add<UITexture>("Ring" + i, ring);
				ring.RingParts[i].alpha = 0f;
			}
			end = Add<UITexture>("Light").gameObject.AddComponent<PinLightEnd>();
			end.NextSceneNumber = 1;
		});
		Host.RegisterLevel("next", () => { });
		Host.Launch(0);
		Step();
		end.StartEnd();
		Run(0.5f);
		// Timeline from StartEnd: at 0.5 s both sounds play and ring part 3 has alpha between 0.5
		// and 0.7.
		float angle = ring.transform.localEulerAngles.z;
		Assert.True(sound.isPlaying && ring.GetComponent<AudioSource>().isPlaying);
		Assert.InRange(ring.RingParts[3].alpha, 0.5f, 0.7f);
		Run(0.5f);
		// The ring turns downward from 360. By 1 s its distance from 360 is at least twice what it
		// was at 0.5 s, so the spin speeds up, while the light's scale is still 1.
		Assert.InRange(360f - ring.transform.localEulerAngles.z, 2f * (360f - angle), 360f);
		Assert.Equal(Vector3.one, end.transform.localScale);
		Run(1.85f);
		// At 2.85 s the light has shrunk below half, is nearly transparent and has turned. The
		// level is still "pins" until about 0.2 s later.
		Assert.True(end.transform.localScale.x < 0.5f && end.GetComponent<UITexture>().alpha < 0.001f);
		Assert.NotEqual(0f, end.transform.localEulerAngles.z);
		Assert.Equal("pins", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void StatueChamber()
	{
		PuzzleTrackerStore store = null;
		GameObject[] outside = null;
		Host.RegisterLevel("menu", () =>
		{
			Add<SavingScenes>("SavingScenes");
			Loader();
		});
		Host.RegisterLevel("chamber", () =>
		{
			Add<StatuePuzzleTrackerScript>("Tracker").PuzzleLevelName = new[] { "p1", "p2", "p3", "p4" };
			store = Add<PuzzleTrackerStore>("StatueTrackerPuzzleStore");
			store.PuzzleTrigger01 = Make("Trigger1");
			store.PuzzleTrigger02 = Make("Trigger2");
			store.PuzzleTrigger03 = Make("Trigger3");
			store.PuzzleTrigger04 = Make("Trigger4");
			store.AllPuzzleComplete = Make("AllComplete");
			store.EnableObjects = new[] { Make("Statue1"), Make("Statue2"), Make("Statue3"), Make("Statue4") };
			store.CorrectSound = Add<AudioSource>("Correct");
			store.CorrectSound.clip = Clip("correct", 5f);
		});
		Host.RegisterLevel("outside", () =>
		{
			outside = new[] { Make("Outside1"), Make("Outside2"), Make("Outside3"), Make("Outside4") };
			Add<StatuePuzzleExternal>("External").ExternalInOrder = outside;
		});
		foreach (var name in new[] { "p1", "p2", "p3", "p4" })
		{
			Host.RegisterLevel(name, () => { });
		}
		Host.Launch(0);
		// Saver exists only after "menu" built SavingScenes, so these flags are set after launch.
		SavingScenes.Saver.PuzzleOpened01 = true;
		SavingScenes.Saver.PuzzleOpened03 = true;
		Go("chamber");
		var tracker = StatuePuzzleTrackerScript.SPTS;
		// With puzzles 1 and 3 flagged, triggers 1 and 3 and the first statue are inactive, while
		// trigger 2, the second statue and the correct sound are on.
		Assert.False(store.PuzzleTrigger01.activeSelf || store.PuzzleTrigger03.activeSelf || store.EnableObjects[0].activeSelf);
		Assert.True(store.PuzzleTrigger02.activeSelf && store.EnableObjects[1].activeSelf && store.CorrectSound.isPlaying);
		// Turning off trigger 2 loads "p2", the second PuzzleLevelName, and sets PuzzleOpened02.
		store.PuzzleTrigger02.SetActive(false);
		Run(2.5f);
		Assert.Equal("p2", Application.loadedLevelName);
		Assert.True(SavingScenes.Saver.PuzzleOpened02);
		Go("outside");
		// Outside, only the third object among indices 1 to 3 is shown.
		Assert.True(outside[2].activeSelf);
		Assert.False(outside[1].activeSelf || outside[3].activeSelf);
		Go("chamber");
		// The tracker found by SPTS is the same instance as before, so it persists between these
		// levels.
		Assert.True(StatuePuzzleTrackerScript.SPTS == tracker && store.EnableObjects[2].activeSelf && store.AllPuzzleComplete.activeSelf);
		store.PuzzleTrigger04.SetActive(false);
		Run(2.5f);
		Assert.Equal("p4", Application.loadedLevelName);
		Go("chamber");
		Assert.False(store.AllPuzzleComplete.activeSelf || store.EnableObjects[2].activeSelf);
		Assert.True(store.EnableObjects[3].activeSelf && tracker != null);
		Go("outside");
		// Unity's equality treats a destroyed object as null, so this shows loading "outside"
		// after all four puzzles destroys the tracker.
		Assert.True(tracker == null);
	}

	/// <summary>
	/// Loads the level by name, then gives it two frames before assertions read what it built.
	/// </summary>
	static void Go(string level)
	{
		Application.LoadLevel(level);
		Step(2);
	}
}
