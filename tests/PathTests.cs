/*
 * Tests movement along a path of layer nodes on z, layer activation at nodes, camera panning and
 * return, the two screen shakes, walking bob and MoveCameraToPoints. Tests build a level through
 * Level, Node, Button and Action from PathLevelTest, then use taps, pointer drags and time, and
 * read the player, the camera transform cam and the path lengths. Each test ends, where shown, by
 * checking that no log line mentions "Exception".
 */
using UnityEngine;
using Xunit;

public class PathTests : PathLevelTest
{
	// A click on the layer's own button counts only while the layer is active
	bool Active(UIButton button)
	{
		// Reads the counter named after the button's parent layer before and after a click.
		int before = Get(button.transform.parent.name);
		button.gameObject.SendMessage("OnClick");
		return Get(button.transform.parent.name) > before;
	}

	[Fact]
	public void PlayerMovesAlongThePath()
	{
		var buttons = new UIButton[4];
		Level(() =>
		{
			// Nodes at z 0, 300, 600 and 900. Only nodes 0 and 2 get the flag. The player starts
			// at 0, passes 300 without halting, stops at 600 and then at 900.
			float[] z = { 0, 300, 600, 900 };
			for (int i = 0; i < 4; i++)
			{
				var layer = Node(z[i], i == 0 || i == 2);
				buttons[i] = Button(layer, Count(layer.name));
				Action(layer, New<TriggerTapScreen>(), New<CommandMoveCamera>(c => c.Speed = 300));
			}
			// Offsetting the path by x 10 puts every point on it at x 10.
			path.transform.position = new Vector3(10, 0, 0);
		});
		Step();
		Assert.Equal(new[] { true, false, false, false }, System.Array.ConvertAll(buttons, Active));
		Assert.Equal(900f, path.CachedTotalLength, 1);
		Assert.Equal(300f, path.CachedLengths[1], 1);
		// 450 is 150 into the second 300-long segment, so the point equals PointOnSprite(1, 0.5f).
		Assert.Equal(new Vector3(10, 0, 450), path.PointOn(450));
		Assert.Equal(new Vector3(10, 0, 450), path.PointOnSprite(1, 0.5f));
		Tap(Vector2.zero);
		Step(3);
		// Three frames after the tap the player is still accelerating toward speed 300. No layer
		// accepts clicks while it moves.
		Assert.True(player.currSpeed > 0 && player.currSpeed < 300);
		Assert.Equal(new[] { false, false, false, false }, System.Array.ConvertAll(buttons, Active));
		Run(1.5f);
		Assert.True(player.transform.localPosition.z > 300 && player.currSpeed == 300);
		Assert.Equal(new[] { false, false, false, false }, System.Array.ConvertAll(buttons, Active));
		Run(2f);
		Assert.Equal(new Vector3(10, 0, 600), player.transform.localPosition);
		Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(buttons, Active));
		// 600 of 900 is 2/3. At 0.5, 450 units lies halfway along segment 1.
		Assert.Equal(2f / 3f, player.GetGlobalPosition01(), 3);
		int sprite;
		float at;
		player.GetPosition01(0.5f, out sprite, out at);
		Assert.Equal(1, sprite);
		Assert.Equal(0.5f, at, 3);
		Tap(Vector2.zero);
		Step(3);
		Assert.Equal(new[] { false, false, false, false }, System.Array.ConvertAll(buttons, Active));
		Run(2f);
		Assert.Equal(new Vector3(10, 0, 900), player.transform.localPosition);
		Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(buttons, Active));
		Assert.Empty(Host.Log.FindAll(l => l.Contains("Exception")));
	}

	/// <summary>
	/// Holds the pointer and moves it by `by` each frame, over frames + 1 frames, then releases it
	/// at the last point.
	/// </summary>
	static void Drag(Vector2 from, Vector2 by, int frames)
	{
		for (int i = 0; i <= frames; i++)
		{
			Host.SetPointer(from + by * i, true);
			Step();
		}
		Host.SetPointer(from + by * frames, false);
		Step();
	}

	// The largest turn away from rest, on any axis, over the frames of the time given
	static float Turn(Transform target, float seconds)
	{
		float most = 0;
		for (float end = Time.time + seconds; Time.time < end; Step())
		{
			var angles = target.localEulerAngles;
			foreach (float angle in new[] { angles.x, angles.y, angles.z })
			{
				// Angles above 180 are taken as negative, so 359 counts as a 1-degree turn.
				most = Mathf.Max(most, Mathf.Abs(angle > 180 ? angle - 360 : angle));
			}
		}
		return most;
	}

	[Fact]
	public void LookingAround()
	{
		UIButton pan = null, back = null, shake = null;
		Transform other = null;
		Level(() =>
		{
			var layer = Node(0);
			Node(300);
			pan = Button(layer, New<CommandAllowPanning>(c => { c.Up = 50; c.Down = 40; c.Left = 100; c.Right = 80; }));
			back = Button(layer, New<CommandReturnCamera>(c => c.Duration = 1));
			shake = Button(layer, New<CommandCameraShake>(c => { c.Duration = 1; c.Scale = new Vector3(10, 10, 0); }));
			var screen = Add<ShakeScreen>("Shake");
			screen.Delay = 0.5f;
			screen.MainCamera = Add<Camera>("Main");
			screen.MainCamera.gameObject.AddComponent<CameraShake>();
			other = screen.MainCamera.transform;
		});
		// ShakeScreen has Delay 0.5, so at 0.45 s the camera has not turned. Over the next 0.8 s
		// it turns 1 to 20 degrees and ends at rest.
		Run(0.45f);
		Assert.Equal(Vector3.zero, other.localEulerAngles);
		Assert.InRange(Turn(other, 0.8f), 1f, 20f);
		Assert.Equal(Vector3.zero, other.localEulerAngles);
		// Before CommandAllowPanning runs, dragging does not move the camera.
		Drag(new Vector2(500, 400), new Vector2(30, 30), 10);
		Assert.Equal(Vector3.zero, cam.localPosition);
		pan.gameObject.SendMessage("OnClick");
		Drag(new Vector2(500, 400), new Vector2(30, 30), 10);
		// Dragging 300 units toward +x and +y pushes the camera to the limits Left 100 and Down
		// 40. The reverse drag stops at Right 80 and Up 50.
		Assert.Equal(new Vector3(-100, -40, 0), cam.localPosition);
		Drag(new Vector2(500, 400), new Vector2(-30, -30), 10);
		Assert.Equal(new Vector3(80, 50, 0), cam.localPosition);
		back.gameObject.SendMessage("OnClick");
		Run(0.5f);
		// Halfway through the 1 s return the distance is that of (40, 25), half of (80, 50). At
		// the end the camera is at zero and panning is off.
		Assert.Equal(new Vector3(40, 25, 0).magnitude, cam.localPosition.magnitude, 0);
		Run(0.5f);
		Assert.Equal(Vector3.zero, cam.localPosition);
		Assert.False(player.TouchHandler.AllowPanning);
		pan.gameObject.SendMessage("OnClick");
		// A 2-unit drag over a single frame, then 1 s, leaves the camera at x 50.
		Drag(new Vector2(200, 100), new Vector2(-2, 0), 1);
		Run(1f);
		Assert.Equal(new Vector3(50, 0, 0), cam.localPosition);
		shake.gameObject.SendMessage("OnClick");
		Assert.InRange(Turn(cam, 0.5f), 1f, 10f);
		// A second shake while the first runs still turns within 1 to 10 degrees. The camera is
		// back at zero angles afterwards.
		shake.gameObject.SendMessage("OnClick");
		Assert.InRange(Turn(cam, 1.1f), 1f, 10f);
		Assert.Equal(Vector3.zero, cam.localEulerAngles);
		Assert.Empty(Host.Log.FindAll(l => l.Contains("Exception")));
	}

	/// <summary>
	/// Builds a mover with one node per position, each at speed 20 and smoothing 0.2. The empty
	/// arrays mean nothing is toggled unless a test sets them.
	/// </summary>
	static MoveCameraToPoints Points(params Vector3[] at)
	{
		var mover = Add<MoveCameraToPoints>("Points");
		mover.Target = Make("Target");
		mover.MovePoints = System.Array.ConvertAll(at, p => new MoveCameraToPoints.Sequence { Node = Make("P").transform, Speed = 20, Smoothing = 0.2f });
		for (int i = 0; i < at.Length; i++)
		{
			mover.MovePoints[i].Node.position = at[i];
		}
		mover.Componets = new Behaviour[0];
		mover.Colliders = new Collider[0];
		mover.GameObjects = new GameObject[0];
		return mover;
	}

	[Fact]
	public void ViewBobsAndFollowsPoints()
	{
		MoveCameraToPoints mover = null;
		WalkingController walk = null;
		GameObject shown = null;
		MoveCameraToPoints loop = null;
		WalkingController carried = null;
		Level(() =>
		{
			Action(Node(0), New<TriggerTapScreen>(), New<CommandMoveCamera>());
			Node(300);
			player.transform.position = new Vector3(50, 0, 0);
			walk = cam.gameObject.AddComponent<WalkingController>();
			walk.XValue = 4;
			walk.YValue = 6;
			// The second point has WaitForEnable, so the mover stops at (10, 10) until re-enabled.
			// After the last point the listed walk controller is disabled and "Shown" is inactive.
			mover = Points(new Vector3(10, 0, 0), new Vector3(10, 10, 0), new Vector3(0, 10, 0));
			mover.MovePoints[1].WaitForEnable = true;
			mover.Componets = new Behaviour[] { walk };
			mover.GameObjects = new[] { shown = Make("Shown") };
			loop = Points(new Vector3(0, -10, 0), new Vector3(0, -20, 0));
			loop.Loop = true;
			// carried is parented under the mover's target, so it follows the target while keeping
			// local position zero.
			carried = Add<WalkingController>("Carried", mover.Target.transform);
		});
		Step(3);
		Assert.Equal(Vector3.zero, cam.localPosition);
		Assert.Equal(Vector3.zero, carried.transform.localPosition);
		Tap(Vector2.zero);
		Run(1.5f);
		// While the player moves, the walking bob lifts the camera above y 1. When movement ends
		// the camera settles back under 0.05.
		Assert.True(cam.localPosition.y > 1);
		Run(3.5f);
		Assert.True(cam.localPosition.magnitude < 0.05f);
		Assert.True(Vector3.Distance(mover.Target.transform.position, new Vector3(10, 10, 0)) < 0.01f);
		mover.enabled = true;
		Run(1.5f);
		Assert.True(Vector3.Distance(mover.Target.transform.position, new Vector3(0, 10, 0)) < 0.01f);
		Assert.False(walk.enabled);
		Assert.False(shown.activeSelf);
		Assert.True(loop.Target.transform.position.y > -19);
	}
}
