using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// The shared scene helper: each test starts from an empty world, builds the few objects its job needs as a level
// registered with the stand-in, steps frames with a player's input, and checks what the job leaves behind.
public abstract class SceneTest : IDisposable
{
	/// <summary>
	/// A folder of its own for each test instance keeps save files apart; Dispose deletes it.
	/// </summary>
	protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected SceneTest()
	{
		Host.Reset();
		Host.SetDataFolders(Path.Combine(Folder, "persistent"), Path.Combine(Folder, "data"));
	}

	public void Dispose()
	{
		// The world is reset before the folder goes, so that nothing is still writing into it.
		Host.Reset();
		Directory.Delete(Folder, true);
	}

	// Registers one level that build makes, and starts the game in it
	protected static void Launch(Action build)
	{
		Host.RegisterLevel("level", build);
		Host.Launch();
	}

	protected static GameObject Make(string name, Component parent = null)
	{
		var go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	protected static T Add<T>(string name, Component parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	// A field that the scene file holds but the script keeps private
	protected static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	protected static T Asset<T>() where T : ScriptableObject
	{
		return ScriptableObject.CreateInstance<T>();
	}

	// NGUI's camera: in the plane of its widgets, a world unit a screen pixel, the screen's centre at the origin
	protected static Camera PixelCamera(string name = "Camera")
	{
		var camera = Add<Camera>(name);
		camera.orthographicSize = Screen.height / 2f;
		return camera;
	}

	protected static Vector2 ScreenOf(Component target)
	{
		// This holds only for a PixelCamera with x and y at zero; the jumble's camera moves only
		// along z.
		return new Vector2(target.transform.position.x + Screen.width / 2f, target.transform.position.y + Screen.height / 2f);
	}

	protected static AudioClip Clip(string name, float seconds)
	{
		// Mono at 1000 samples a second, so the length in seconds holds exactly: 0.5 s is 500
		// samples.
		return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
	}

	protected static AnimationClip Animation(string name, float seconds, WrapMode wrapMode = WrapMode.Default)
	{
		return new AnimationClip { name = name, length = seconds, wrapMode = wrapMode };
	}

	protected static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Step();
		}
	}

	protected static void Run(float seconds)
	{
		Host.Run(seconds);
	}

	// A click: one frame pressed, one released
	protected static void Tap(Vector2 at)
	{
		Host.SetPointer(at, true);
		Host.Step();
		Host.SetPointer(at, false);
		Host.Step();
	}

	/// <summary>
	/// Only the Began phase is sent, for one frame; no end phase follows.
	/// </summary>
	protected static void TouchBegan(Vector2 at)
	{
		Host.SetTouches(new Touch { phase = TouchPhase.Began, position = at });
		Host.Step();
	}
}
