/*
 * Registers seven levels, each with a camera and a Quit marked DontDestroy, and gives the first
 * one scene printing, a stopwatch and screenshot tools. It then drives them with keys, pointer
 * holds and taps. Pressing l twice logs about one elapsed second, pressing p twice writes two
 * numbered screenshots, holding the pointer at the top right runs frames at 8/60 s, taps at set
 * corners move between levels, and Escape requests quit. Only the first level's Quit survives the
 * level loads.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DebugToolsTests : SceneTest
{
	[Fact]
	public void DebugTools()
	{
		Quit quit = null;
		PrintCurrentScene print = null;
		for (int i = 0; i < 7; i++)
		{
			bool first = i == 0;
			Host.RegisterLevel("L" + i, () =>
			{
				Add<Camera>("Camera3D");
				quit = Add<Quit>("Quit");
				quit.DontDestroy = true;
				if (first)
				{
					print = Add<PrintCurrentScene>("PrintCurrentScene");
					Add<StopWatch>("StopWatch");
					Add<TakeScreenShot>("TakeScreenShot");
				}
			});
		}
		Host.Launch(0);
		var kept = quit;
		Step();
		Host.PressKey("l");
		Run(1f);
		Host.PressKey("l");
		Step();
		Assert.InRange(float.Parse(Host.Log[Host.Log.Count - 1]), 0.98f, 1.02f);
		Host.PressKey("p");
		Step();
		Host.PressKey("p");
		Step();
		Assert.True(File.Exists(Path.Combine(Application.dataPath, "ScreenShot1.png")) && File.Exists(Path.Combine(Application.dataPath, "ScreenShot2.png")));
		Host.SetPointer(new Vector2(985, 737), true);
		Step(2);
		Assert.Equal(8f / 60f, Time.deltaTime, 4);
		Host.SetPointer(new Vector2(985, 737), false);
		Step(2);
		Assert.Equal(1f / 60f, Time.deltaTime, 4);
		Tap(new Vector2(985, 87));
		Assert.Equal("L6", Application.loadedLevelName);
		Tap(new Vector2(985, 31));
		Assert.Equal("L6", Application.loadedLevelName);
		Assert.Equal("Level Not Found", typeof(PrintCurrentScene).GetField("Loading", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(print));
		Tap(new Vector2(39, 31));
		Assert.Equal("L5", Application.loadedLevelName);
		Tap(new Vector2(985, 31));
		Assert.Equal("L6", Application.loadedLevelName);
		Assert.True(quit == null && kept != null);
		Host.PressKey(KeyCode.Escape);
		Step();
		Assert.True(Host.QuitRequested);
	}
}
