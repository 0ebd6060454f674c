/*
 * PathLevelTest builds levels for action tests and gives helpers to wire them up. Level launches a
 * scene holding GameData, a path and a player with touch control and a camera, then runs the
 * caller's build step inside that launch. Node appends a path element with its own layer, and
 * Action attaches a MELMELINAction with one trigger and its commands to a layer. Count and Get
 * write and read integer counters under keys prefixed with the instance id, and Get reads through
 * the layer last passed to Action, so a test must call Action (directly or through Button) before
 * Get. ActionTests drives taps, clicks, positions and layer activation and checks which counters
 * moved.
 */
using System;
using UnityEngine;
using Xunit;

// A level as a scene holds one: GameData, the path with one layer per node, the player with its camera
public abstract class PathLevelTest : SceneTest
{
	/// <summary>
	/// Fresh for each test-class instance, and every counter key gets it as a prefix, so counters
	/// written by one test never match keys read by another.
	/// </summary>
	protected readonly string id = Guid.NewGuid().ToString("N");
	/// <summary>
	/// Set by each Action call and used by Get to read counters; Get called before any Action has
	/// no layer to read through.
	/// </summary>
	LayerController any;
	protected PathController path;
	protected PlayerController player;
	protected Transform cam;

	protected void Level(Action build)
	{
		Launch(() =>
		{
			var data = Add<GameData>("GameData");
			data.PathController = path = Add<PathController>("Path", data);
			data.PlayerController = player = Add<PlayerController>("Player", data);
			player.TouchHandler = player.gameObject.AddComponent<TouchControl>();
			player.PlayerCamera = Add<Camera>("Camera3D", player);
			cam = player.PlayerCamera.transform;
			build();
		});
	}

	protected LayerController Node(float z, bool stops = true)
	{
		// Named from the element count before adding, so the first node's layer is Layer0 and the
		// second's Layer1.
		var layer = Add<LayerController>("Layer" + path.Bezier.Count, path);
		path.Bezier.Add(new PathController.BezierElement { Position = new Vector3(0, 0, z), StopsCamera = stops, PrevTangentDelta = new Vector3(0, 0, -100), NextTangentDelta = new Vector3(0, 0, 100), Layers = { layer } });
		return layer;
	}

	protected MELMELINAction Action(LayerController layer, TriggerBase trigger, params CommandBase[] commands)
	{
		any = layer;
		var action = Asset<MELMELINAction>();
		action.Triggers.Add(trigger);
		action.Commands.AddRange(commands);
		layer.Actions.Add(action);
		return action;
	}

	// A button on the layer whose click runs the commands
	protected UIButton Button(LayerController layer, params CommandBase[] commands)
	{
		var button = Add<UIButton>("Button", layer);
		Action(layer, New<TriggerPlayerTapsArea>(t => t.Button = button), commands);
		return button;
	}

	protected CommandSaveMelmelinPref Count(string key, int by = 1, bool add = true)
	{
		var save = Asset<CommandSaveMelmelinPref>();
		save.Key = id + key;
		save.Type = CommandSaveMelmelinPref.ValueType.Int;
		// With add false the command sets the value instead of adding; CommandTests chains
		// Count("v", 5, false) then Count("v", 2) and expects 7.
		save.Action = add ? CommandSaveMelmelinPref.ActionType.Add : CommandSaveMelmelinPref.ActionType.Set;
		save.Int = by;
		return save;
	}

	protected int Get(string key)
	{
		// Reads the session store with default 0, so a counter no command has written reads as 0.
		return any.GetInt(id + key, PrefsSource.GameSession, 0);
	}

	protected static T New<T>(Action<T> set = null) where T : ScriptableObject
	{
		var asset = Asset<T>();
		if (set != null)
		{
			set(asset);
		}
		return asset;
	}

}

public class ActionTests : PathLevelTest
{
	[Fact]
	public void ActionsRunCommandsWhenTriggersFire()
	{
		LayerController layer = null;
		GameObject b = null;
		MELMELINAction and = null;
		Launch(() =>
		{
			layer = Add<LayerController>("Layer");
			var a = Make("A", layer);
			b = Make("B", layer);
			b.transform.localPosition = new Vector3(50, 0, 0);
			// The and action needs both the tap and the X comparison of A and B; the test expects
			// B at x 50 to fail the comparison and B at x 3 to pass it.
			and = Action(layer, New<TriggerTapScreen>(), Count("and"));
			and.Triggers.Add(New<TriggerComparePositionX>(t => t.CompareObjects.AddRange(new[] { a, b })));
			var once = Action(layer, New<TriggerTapScreen>(), Count("once"));
			once.Triggers.Add(New<TriggerPuzzleStarted>());
			// Or with TriggerOnce: either a tap or a puzzle start fires it, but only once, and its
			// command waits one second.
			once.ActionType = MELMELINAction.MELMELINType.Or;
			once.TriggerOnce = true;
			once.Commands[0].Delay = 1f;
		});
		var at = new Vector2(10, 10);
		// Taps before the layer is activated are expected to count nothing.
		Tap(at);
		layer.ActivateLayer(true);
		Tap(at);
		b.transform.localPosition = new Vector3(3, 0, 0);
		Step(2);
		Assert.Equal(0, Get("and"));
		Tap(at);
		Assert.Equal(1, Get("and"));
		Assert.Equal(0, Get("once"));
		// The one-second Delay keeps the once counter at 0 until Run(1f) has passed.
		Run(1f);
		Assert.Equal(1, Get("once"));
		Tap(at);
		Run(1.5f);
		Assert.Equal(2, Get("and"));
		// A further tap raises and to 2, but once stays at 1 because of TriggerOnce.
		Assert.Equal(1, Get("once"));
		layer.ActivateLayer(false);
		Tap(at);
		Assert.Equal(2, Get("and"));
		Assert.Equal("Player Taps Screen\nTriggerComparePositionX", and.GetTriggersDesc());
		Assert.Equal("Save MELMELIN Event " + id + "and = 1", and.GetCommandDesc());
	}

	[Fact]
	public void TriggersFire()
	{
		GameObject b = null;
		UIButton button = null;
		LayerController layer = null;
		Level(() =>
		{
			layer = Node(0);
			Node(300);
			var area = new Rect(50, -50, 100, 100);
			// The camera starts at the origin, outside this rect, so out counts 1 and in counts 0
			// after the first frames.
			Action(layer, New<TriggerCameraPosition>(t => t.AffectedArea = area), Count("in"));
			Action(layer, New<TriggerCameraPosition>(t => { t.AffectedArea = area; t.InsideArea = false; }), Count("out"));
			b = Make("B", layer);
			Action(layer, New<TriggerComparePositionX>(t => { t.CompareObjects.AddRange(new[] { Make("A", layer), b }); t.IsEquals = false; }), Count("apart"));
			button = Button(layer, Count("area"));
			Add<Camera>("Camera").tag = "MainCamera";
			var puzzle = Add<PuzzleRotatingRings>("Puzzle");
			puzzle.texture = new Texture2D(4, 4);
			puzzle.Rings = new[] { new PuzzleRotatingRings.RingDesc() };
			puzzle.gameObject.AddComponent<ForceCheck>();
			var ring = Add<UITexture>("Ring", puzzle);
			ring.gameObject.AddComponent<SphereCollider>();
			Set(puzzle, "template", ring.gameObject.AddComponent<PuzzleRingsItemCollider>());
			Set(puzzle, "material", new Material(Shader.Find("Rings")));
			puzzle.Layer = Add<LayerController>("PuzzleLayer", puzzle);
			Action(puzzle.Layer, New<TriggerPuzzleStarted>(), Count("started"));
			Action(puzzle.Layer, New<TriggerPuzzleFinished>(), Count("finished"));
		});
		Step(2);
		Assert.Equal(1, Get("started"));
		Assert.Equal(0, Get("finished"));
		Assert.Equal(0, Get("in"));
		Assert.Equal(1, Get("out"));
		Assert.Equal(0, Get("apart"));
		// Moving the camera to x 100 puts it inside the area, and moving B to x 20 sets A and B
		// apart; the test expects each counter to read 1 after Run(0.2f) even though the camera
		// stays inside.
		cam.localPosition = new Vector3(100, 0, 0);
		b.transform.localPosition = new Vector3(20, 0, 0);
		Tap(Vector2.zero);
		button.gameObject.SendMessage("OnClick");
		Run(0.2f);
		Assert.Equal(1, Get("started"));
		Assert.Equal(1, Get("finished"));
		Assert.Equal(1, Get("out"));
		Assert.Equal(1, Get("in"));
		Assert.Equal(1, Get("apart"));
		Assert.Equal(1, Get("area"));
		cam.localPosition = Vector3.zero;
		Step();
		// Returning the camera outside the area counts out a second time.
		Assert.Equal(2, Get("out"));
		// Once the layer is deactivated, a click is expected to leave area at 1.
		layer.ActivateLayer(false);
		button.gameObject.SendMessage("OnClick");
		Assert.Equal(1, Get("area"));
	}
}
