/*
 * Runs the game headless as a scripted session. It registers two levels built in code from the
 * game's own components and launches the first. It then feeds pointer presses through Host and
 * prints a status line after every half second of game time. In the story level, the start layer
 * answers a screen tap with a sound command and a camera command, and the door layer answers a
 * second tap by loading the puzzle. In the puzzle, a held circular drag turns a ring.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// The host's part: two levels built from the game's own classes, as their scene files would hold them,
// and a player's taps and drag, frame by frame.
static class Program
{
	/// <summary>
	/// Set by BuildStory so that State can print the label's alpha.
	/// </summary>
	static UILabel storyLabel;

	static void Main()
	{
		// Registration order sets the build index that Application looks level names up by, so
		// "story" is level 0, the one Launch(0) starts, and the puzzle is level 1.
		Host.Reset();
		var folder = Path.Combine(Path.GetTempPath(), "melmelin-example");
		Host.SetDataFolders(Path.Combine(folder, "persistent"), Path.Combine(folder, "data"));
		Host.RegisterLevel("story", BuildStory);
		Host.RegisterLevel("room_puzzle_rings", BuildRingsPuzzle);
		Host.Launch(0);

		// With the default 1024 by 768 screen this is (512, 384), the point that every tap and the
		// drag circle use.
		var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Play(1f);
		Console.WriteLine("> tap to start the walk");
		Tap(centre);
		Play(5f);
		Console.WriteLine("> tap to enter the puzzle");
		Tap(centre);
		Play(6f);
		Console.WriteLine("> drag the middle ring 30 degrees in one hold, and let go");
		// Over 31 held frames the pointer moves one degree at a time along a circle of radius 90,
		// from 0 to 30 degrees. Radius 90 lies between the 60 and 120 that the 200 template radius
		// gives at Width01 0.3 and 0.6. So the press lands inside the middle ring but outside the
		// smallest, since under this camera one world unit spans one screen pixel.
		for (int degrees = 0; degrees <= 30; degrees++)
		{
			var angle = degrees * Mathf.Deg2Rad;
			Host.SetPointer(centre + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * 90f, true);
			Host.Step();
		}
		// Printed while the button is still held, before the release.
		State();
		Host.SetPointer(centre, false);
		Play(4f);
	}

	static void BuildStory()
	{
		// State reads SoundManager.Instance on every line, in both levels, so it must exist from
		// the first level on.
		new GameObject("SoundManager").AddComponent<SoundManager>();
		new GameObject("SavingScenes").AddComponent<SavingScenes>();

		var loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
		// Set is needed because these loader fields are private.
		Set(loader, "panel", loader.gameObject.AddComponent<UIPanel>());
		Set(loader, "bgrBlack", Child<UITexture>("bgrBlack", loader));

		var data = new GameObject("GameData").AddComponent<GameData>();
		var path = Child<PathController>("Path", data);
		var player = Child<PlayerController>("Player", data);
		player.TouchHandler = player.gameObject.AddComponent<TouchControl>();
		player.PlayerCamera = Child<Camera>("Camera3D", player);
		data.PathController = path;
		data.PlayerController = player;

		var start = Child<LayerController>("Layer_Start", path);
		storyLabel = Child<UILabel>("StoryText", start);
		storyLabel.text = "Melmelin walks to the old door.";
		// Starts hidden, so the printed alpha shows the transition's fade.
		storyLabel.alpha = 0f;
		var toLabel = new StoryNode { Label = storyLabel };
		start.StoryEngine.Nodes.Add(toLabel);
		// Assumes a fresh StoryEngine already holds one transition; index 0 of an empty list would
		// throw.
		start.StoryEngine.Transitions[0].NodeTo = toLabel;
		start.StoryEngine.Transitions[0].FadeSpeed = 0.5f;
		var sound = ScriptableObject.CreateInstance<CommandPlaySound>();
		// 88200 samples at 44100 Hz on one channel make a two-second clip.
		sound.sound.Clip = AudioClip.Create("footsteps", 88200, 1, 44100, false);
		var move = ScriptableObject.CreateInstance<CommandMoveCamera>();
		start.Actions.Add(Action(ScriptableObject.CreateInstance<TriggerTapScreen>(), sound, move));

		var door = Child<LayerController>("Layer_Door", path);
		door.Actions.Add(Action(ScriptableObject.CreateInstance<TriggerTapScreen>(), ScriptableObject.CreateInstance<CommandLoadPuzzle>()));

		// Taking each handle as its point plus the ±100 delta, the first curve runs 0, 100, 200,
		// 300 on z, so the path is a straight line from z 0 through 300 to 600.
		path.Bezier.Add(new PathController.BezierElement { Name = "Start", Position = Vector3.zero, StopsCamera = false, NextTangentDelta = new Vector3(0, 0, 100), Layers = { start } });
		path.Bezier.Add(new PathController.BezierElement { Name = "Door", Position = new Vector3(0, 0, 300), PrevTangentDelta = new Vector3(0, 0, -100), NextTangentDelta = new Vector3(0, 0, 100), Layers = { door } });
		path.Bezier.Add(new PathController.BezierElement { Name = "Hall", Position = new Vector3(0, 0, 600), StopsCamera = false, PrevTangentDelta = new Vector3(0, 0, -100) });
	}

	static void BuildRingsPuzzle()
	{
		var camera = new GameObject("UICamera").AddComponent<Camera>();
		// Camera.main finds cameras by this tag, and the ring colliders use it to map bounds and
		// the pointer to screen space.
		camera.tag = "MainCamera";
		// An orthographic size of half the 768-pixel height makes one world unit span one screen
		// pixel.
		camera.orthographicSize = Screen.height / 2f;
		camera.transform.position = new Vector3(0, 0, -100);

		var grinding = new GameObject("GrindingSound", typeof(AudioSource), typeof(GrindingSOundControl)).GetComponent<AudioSource>();
		grinding.playOnAwake = false;
		// 20 × 44100 samples at 44100 Hz make twenty seconds; the knock clip below, at 22050
		// samples, lasts half a second.
		grinding.clip = AudioClip.Create("grinding", 20 * 44100, 1, 44100, false);
		var knock = new GameObject("KnockSound").AddComponent<AudioSource>();
		knock.playOnAwake = false;
		knock.clip = AudioClip.Create("knock", 22050, 1, 44100, false);
		new GameObject("ResetRingGlow", typeof(UITexture), typeof(FadingControl));

		var puzzle = new GameObject("Puzzle").AddComponent<PuzzleRotatingRings>();
		puzzle.texture = new Texture2D(512, 512);
		puzzle.Rings = new[]
		{
			new PuzzleRotatingRings.RingDesc { Width01 = 0.3f },
			new PuzzleRotatingRings.RingDesc { Width01 = 0.6f, Dependencies = new[] { new PuzzleRotatingRings.DepencencyDesc { RingNumber = 2 } } },
			new PuzzleRotatingRings.RingDesc { Width01 = 1f }
		};
		Set(puzzle, "material", new Material(Shader.Find("Rings")));
		var ring = Child<UITexture>("Ring", puzzle);
		// State lists the rings by this tag.
		ring.tag = "AllRings";
		// 200 is the full radius; each ring's Setup scales it by that ring's Width01.
		ring.gameObject.AddComponent<SphereCollider>().radius = 200f;
		ring.gameObject.AddComponent<PuzzleRingsItemCollider>();
		ring.gameObject.AddComponent<RingsRotateTo>();
		ring.gameObject.AddComponent<KnockSound>();
		// The ring object is handed over as the template through a private field.
		Set(puzzle, "template", ring.GetComponent<PuzzleRingsItemCollider>());
		puzzle.gameObject.AddComponent<ForceCheck>();
		// One starting angle per ring, three for the three RingDescs.
		puzzle.gameObject.AddComponent<LockCenterRing>().StartingAngle = new[] { 180f, 150f, 150f };
		puzzle.gameObject.AddComponent<ResetRings>();
		puzzle.gameObject.AddComponent<RingSpinBack>();

		var back = ScriptableObject.CreateInstance<CommandLoadLevel>();
		back.LevelName = "story";
		puzzle.Layer = Child<LayerController>("Layer", puzzle);
		// When TriggerPuzzleFinished runs, this layer's command loads the story level again.
		puzzle.Layer.Actions.Add(Action(ScriptableObject.CreateInstance<TriggerPuzzleFinished>(), back));
	}

	/// <summary>
	/// Builds one action with a single trigger and the commands in the given order.
	/// </summary>
	static MELMELINAction Action(TriggerBase trigger, params CommandBase[] commands)
	{
		var action = ScriptableObject.CreateInstance<MELMELINAction>();
		action.Triggers.Add(trigger);
		action.Commands.AddRange(commands);
		return action;
	}

	static T Child<T>(string name, Component parent) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	// A field that the scene file holds but the script keeps private
	static void Set(object target, string field, object value)
	{
		// GetField with these flags does not find private fields declared on a base class. A wrong
		// name yields null, and SetValue then throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static void Tap(Vector2 at)
	{
		// A tap is two stepped frames, one held and one released.
		Host.SetPointer(at, true);
		Host.Step();
		Host.SetPointer(at, false);
		Host.Step();
	}

	static void Play(float seconds)
	{
		// Runs in half-second chunks with a line after each, so Play(5f) runs ten chunks and
		// Play(1f) runs two.
		for (float t = 0; t < seconds; t += 0.5f)
		{
			Host.Run(0.5f);
			State();
		}
	}

	static void State()
	{
		// {0,5:0.0} right-aligns the time in five characters, e.g. [  1.5s].
		var line = string.Format("[{0,5:0.0}s] level {1}", Time.time, Application.loadedLevelName);
		if (GameData.Instance != null)
		{
			// Only while a GameData exists, since the camera and the label belong to the story
			// level.
			line += " camera " + GameData.Instance.PlayerController.PlayerCamera.transform.position + " label alpha " + storyLabel.alpha.ToString("0.00");
		}
		var rings = new List<string>();
		foreach (var ring in GameObject.FindGameObjectsWithTag("AllRings"))
		{
			rings.Add(ring.name + " " + ring.transform.localEulerAngles.z.ToString("0.0"));
		}
		if (rings.Count > 0)
		{
			line += " rings " + string.Join(", ", rings);
		}
		foreach (var source in SoundManager.Instance.GetComponentsInChildren<AudioSource>())
		{
			if (source.isPlaying)
			{
				line += " playing " + source.clip.name;
			}
		}
		// The fade is printed only while the loader's object is active.
		if (SceneLoader.Instance != null && SceneLoader.Instance.gameObject.activeSelf)
		{
			line += " fade " + SceneLoader.Instance.currentAlpha.ToString("0.00");
		}
		Console.WriteLine(line);
	}
}
