/*
 * Checks the rotating-rings puzzle by building a small scene and driving it with pointer drags and
 * a key press, then reading ring angles, sounds and the puzzle's solved state. Build puts every
 * object into one launched level. Puzzle start and finish triggers on a layer enable the "Started"
 * and "Finished" markers, and the finish trigger also enables RingsEndRotation. Drag sweeps the
 * pointer around a centre point, and Angle reads a ring's z rotation, so each test alternates
 * input, simulated time and asserts on these shared fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RingsTests : SceneTest
{
	PuzzleRotatingRings puzzle;
	GameObject started, finished;
	AudioSource grind, knock;

	/// <summary>
	/// Creates a command asset, appends it to the action's command list and returns it so the
	/// caller can set its target.
	/// </summary>
	static T Command<T>(MELMELINAction action) where T : CommandBase
	{
		var command = Asset<T>();
		action.Commands.Add(command);
		return command;
	}

	/// <summary>
	/// Creates an action with one trigger of type T and registers it on the layer, so the layer
	/// runs the action's commands when that trigger fires.
	/// </summary>
	static MELMELINAction Action<T>(LayerController layer) where T : TriggerBase
	{
		var action = Asset<MELMELINAction>();
		action.Triggers.Add(Asset<T>());
		layer.Actions.Add(action);
		return action;
	}


	/// <summary>
	/// All setup runs inside the level's build delegate. The Step after Launch runs one frame so
	/// the puzzle's startup (ring textures, Started marker) is done before a test asserts anything.
	/// </summary>
	void Build(bool debug = false)
	{
		Launch(() =>
		{
			PixelCamera().tag = "MainCamera";
			grind = Add<AudioSource>("GrindingSound");
			grind.clip = Clip("Grind", 20f);
			grind.playOnAwake = false;
			grind.gameObject.AddComponent<GrindingSOundControl>();
			knock = Add<AudioSource>("KnockSound");
			knock.clip = Clip("Knock", 0.5f);
			knock.playOnAwake = false;
			Add<UITexture>("ResetRingGlow").gameObject.AddComponent<FadingControl>();
			var layer = Add<LayerController>("Layer");
			started = Make("Started");
			finished = Make("Finished");
			// Both markers start inactive so a test can tell that the start and finish commands
			// switched them on.
			started.SetActive(false);
			finished.SetActive(false);
			var start = Command<CommandEnableGameObject>(Action<TriggerPuzzleStarted>(layer));
			start.Target = started;
			start.EnableOrDisable = true;
			var end = Action<TriggerPuzzleFinished>(layer);
			var show = Command<CommandEnableGameObject>(end);
			show.Target = finished;
			show.EnableOrDisable = true;
			puzzle = Add<PuzzleRotatingRings>("Puzzle");
			puzzle.DeBug = debug;
			puzzle.Layer = layer;
			puzzle.texture = new Texture2D(8, 8);
			// Gives three rings of widths 0.3, 0.6 and 1. RingsSetUpAndSpinToStart expects them
			// named Ring00..Ring02 with depths 4, 3, 2.
			puzzle.Rings = new[] { 0.3f, 0.6f, 1f }.Select(w => new PuzzleRotatingRings.RingDesc { Width01 = w }).ToArray();
			puzzle.Rings[2].Dependencies = new[] { new PuzzleRotatingRings.DepencencyDesc { RingNumber = 1, Rotation = PuzzleRotatingRings.DependencyRotation.Opposite, RotationSpeed = 0.5f } };
			var template = Make("Template");
			template.tag = "AllRings";
			template.AddComponent<UITexture>();
			// The 300 radius covers both drag radii used below, 150 and 250.
			template.AddComponent<SphereCollider>().radius = 300f;
			// The template field is private, so it is set through reflection.
			Set(puzzle, "template", template.AddComponent<PuzzleRingsItemCollider>());
			template.AddComponent<RingsRotateTo>();
			template.AddComponent<KnockSound>();
			Set(puzzle, "material", new Material(Shader.Find("Rings")));
			foreach (var type in new[] { typeof(ForceCheck), typeof(RingSpinBack), typeof(ResetRings), typeof(LockCenterRing), typeof(RingsEndRotation) })
			{
				puzzle.gameObject.AddComponent(type);
			}
			// Per-ring start angles. The spin-to-start test expects ring 1 at 200 and ring 2 at
			// 140, while ring 0 ends at 180.
			puzzle.GetComponent<LockCenterRing>().StartingAngle = new[] { 0f, 200f, 140f };
			var endRotation = puzzle.GetComponent<RingsEndRotation>();
			// Stays off until the finish action's CommandEnableComponent below switches it on.
			endRotation.enabled = false;
			var turn = Command<CommandEnableComponent>(end);
			turn.SelectedComponent = endRotation;
		});
		Step();
	}

	float Angle(int ring)
	{
		// A z Euler angle in degrees, which Unity reports in the range 0 to 360.
		return puzzle.textures[ring].transform.localEulerAngles.z;
	}

	// Press at radius r and sweep the pointer through the angles, then let go unless told to hold
	static void Drag(float r, float from, float to, bool hold = false)
	{
		// Steps the angle 5 degrees toward to and stops within 1 degree of it. For example, 10 to
		// 50 gives 10, 15, ..., 50, which is nine pressed frames.
		for (float a = from; ; a += Mathf.Sign(to - from) * 5f)
		{
			// Places the pointer on a circle of radius r around the point (512, 384).
			Host.SetPointer(new Vector2(512f + r * Mathf.Cos(a * Mathf.Deg2Rad), 384f + r * Mathf.Sin(a * Mathf.Deg2Rad)), true);
			Step();
			if (Mathf.Abs(a - to) < 1f)
			{
				break;
			}
		}
		// Keeps the pointer where it is, pressed only when hold is set.
		Host.SetPointer(Input.mousePosition, hold);
		Step();
	}

	[Fact]
	public void RingsSetUpAndSpinToStart()
	{
		Build();
		Assert.Equal(new[] { "Ring00", "Ring01", "Ring02" }, puzzle.textures.Select(t => t.name));
		Assert.Equal(new[] { 4, 3, 2 }, puzzle.textures.Select(t => t.depth));
		Assert.Equal(0.09f, puzzle.textures[1].material.GetFloat("_Radius2"), 5);
		Assert.True(started.activeSelf);
		// The grinding sound is playing 1.2 s in, the rings reach their start angles by 3.2 s, and
		// the sound has stopped by 4.2 s.
		Run(1.2f);
		Assert.True(grind.isPlaying);
		Run(2f);
		Assert.Equal(180f, Angle(0), 3);
		Assert.Equal(200f, Angle(1), 3);
		Assert.Equal(140f, Angle(2), 3);
		Run(1f);
		Assert.False(grind.isPlaying);
	}

	[Fact]
	public void OneDragSolvesTheRings()
	{
		Build();
		Run(3f);
		// A 40 degree sweep at radius 250 knocks at once. The puzzle is solved and Finished is
		// active 0.2 s later.
		Drag(250f, 10f, 50f);
		Assert.True(knock.isPlaying);
		Run(0.2f);
		Assert.True(puzzle.IsSolved);
		Assert.True(finished.activeSelf);
		Run(3f);
		// After the tap the knock has stopped, and the enabled end rotation brings every ring to
		// 180.
		Tap(Vector2.zero);
		Assert.False(knock.isPlaying);
		Run(1f);
		Assert.All(puzzle.textures, t => Assert.Equal(180f, t.transform.localEulerAngles.z, 3));
	}

	[Fact]
	public void WrongDragSpinsBack()
	{
		Build();
		Run(3f);
		// Turns ring 1 from 200 to 180 by release; 2 s later it is back at 200 and the puzzle is
		// unsolved.
		Drag(150f, 0f, -20f);
		Assert.Equal(180f, Angle(1), 3);
		Assert.True(knock.isPlaying);
		Run(2f);
		Assert.False(puzzle.IsSolved);
		Assert.Equal(200f, Angle(1), 3);
		// A held 20 degree drag at radius 250 moves ring 2 from 140 to 160, and pressing "r"
		// returns it to 140 within 2 s.
		Drag(250f, 0f, 20f, true);
		Assert.Equal(160f, Angle(2), 3);
		Host.PressKey("r");
		Run(2f);
		Assert.Equal(140f, Angle(2), 3);
	}
}
