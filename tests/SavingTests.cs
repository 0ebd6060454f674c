/*
 * Checks how SavingScenes persists progress. Start resets Host, points it at this test's data
 * folders and registers 62 levels, each with a SavingScenes plus whatever the build callback adds,
 * then launches level 0. Tests change SavingScenes.Saver, load levels, and call Start again to
 * read back what was written to the persistent folder. Continue adds a LoadLevelFromSave to level
 * 0 and returns the level the game resumes in.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SavingTests : SceneTest
{
	/// <summary>
	/// Holds the SavingScenes made by the most recently built level, so a test can see whether that
	/// one survived.
	/// </summary>
	SavingScenes second;

	// The game (re)started in level 0 of levels 0..61 (1 is "RecapScene"), each holding a SavingScenes and what build makes
	void Start(Action<int> build = null)
	{
		// Folder is the same on every call, so a restart keeps the save file written before it.
		Host.Reset();
		Host.SetDataFolders(Path.Combine(Folder, "persistent"), Path.Combine(Folder, "data"));
		for (int i = 0; i < 62; i++)
		{
			// Copies i so that each level's closure keeps its own level number.
			int level = i;
			Host.RegisterLevel(i == 1 ? "RecapScene" : "L" + i, () =>
			{
				second = Add<SavingScenes>("SavingScenes");
				second.DebugMode = true;
				if (build != null)
				{
					build(level);
				}
			});
		}
		Host.Launch(0);
	}

	[Fact]
	public void Saves()
	{
		Start(i => Add<SavePoint>("SavePoint"));
		Step();
		var saver = SavingScenes.Saver;
		saver.PuzzleOpened02 = true;
		Application.LoadLevel(61);
		Step(2);
		// The SavingScenes made by level 61 is gone (Unity's == null), while the static Saver is
		// still the same object.
		Assert.True(second == null && SavingScenes.Saver == saver);
		Application.LoadLevel(5);
		Step(2);
		Start(i => Add<LoadSave>("LoadSave"));
		saver = SavingScenes.Saver;
		// After a restart the file holds levels 0 and 61 as completed and keeps PuzzleOpened02.
		Assert.True(saver.LevelsCompleted[0] && saver.LevelsCompleted[61] && saver.PuzzleOpened02);
		saver.LastLevelOpen = 0;
		Step();
		Assert.Equal(61, saver.LastLevelOpen);
		// The tap near the bottom centre clears level 61's completion and the puzzle flag and sets
		// LastLevelOpen back to 0.
		Tap(new Vector2(512, 30));
		Assert.False(saver.LevelsCompleted[61] || saver.PuzzleOpened02);
		Assert.Equal(0, saver.LastLevelOpen);
		Start();
		Assert.False(SavingScenes.Saver.LevelsCompleted[0]);
	}

	[Fact]
	public void OtherLevelCountIsCleared()
	{
		Start();
		// A save with 100 level entries is written at level 5. The next start drops its level 5
		// and puzzle flags, and the start after that has level 0 completed.
		SavingScenes.Saver.LevelsCompleted = new bool[100];
		SavingScenes.Saver.PuzzleOpened01 = true;
		SavingScenes.Saver.SaveGame(5);
		Start();
		Assert.False(SavingScenes.Saver.LevelsCompleted[5] || SavingScenes.Saver.PuzzleOpened01);
		Start();
		Assert.True(SavingScenes.Saver.LevelsCompleted[0]);
	}

	[Fact]
	public void OtherTypeIsRefused()
	{
		using (var file = File.Create(Path.Combine(Folder, "persistent", "CurrentUserProgress.dat")))
		{
			// Writes a list instead of the expected save object. The start logs the unexpected
			// type and does not load it, yet level 2's completion is still saved afterwards.
			new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<bool>());
		}
		Start();
		Assert.Contains(Host.Log, line => line.Contains("Unexpected type in save file: System.Collections.Generic.List"));
		Assert.DoesNotContain("Save Loaded", Host.Log);
		Application.LoadLevel(2);
		Step();
		Start();
		Assert.True(SavingScenes.Saver.LevelsCompleted[2]);
	}

	// With no levels given, what the save file holds is continued
	int Continue(params int[] completed)
	{
		Start(i =>
		{
			if (i == 0)
			{
				LevelLoadingTests.Loader();
				Add<LoadLevelFromSave>("Continue").StatueRoomsRange = new Vector2(59, 61);
			}
		});
		// Writes an 80-entry completion array and LastLevelOpen 55 only when levels are given.
		if (completed.Length > 0)
		{
			SavingScenes.Saver.LevelsCompleted = new bool[80];
			foreach (int level in completed)
			{
				SavingScenes.Saver.LevelsCompleted[level] = true;
			}
			SavingScenes.Saver.LastLevelOpen = 55;
		}
		Run(3f);
		return Application.loadedLevel;
	}

	[Fact]
	public void Continues()
	{
		// Completed levels {3, 10, 76} resume at 10, {3, 60, 76} resume at 55, and {10} stays at
		// 0. With no levels given, after visiting 61 the game resumes at 61.
		Assert.Equal(10, Continue(3, 10, 76));
		Assert.Equal(55, Continue(3, 60, 76));
		Assert.Equal(0, Continue(10));
		SavingScenes.Saver.LevelsCompleted[3] = true;
		Application.LoadLevel(61);
		Step(2);
		Application.LoadLevel(5);
		Step(2);
		Assert.Equal(61, Continue());
	}

	[Fact]
	public void OpensRecap()
	{
		var triggers = new GameObject[3];
		Start(i =>
		{
			if (i == 0)
			{
				LevelLoadingTests.Loader();
				Add<OpenRecapScreen>("OpenRecap");
			}
			if (i == 1)
			{
				var recap = Add<RecapScreenController>("Recap");
				recap.CurrentProgress = new RecapScreenController.Sequence[3];
				for (int k = 0; k < 3; k++)
				{
					triggers[k] = Make("Trigger" + k);
					triggers[k].SetActive(false);
					// The three sequences need 0, 5 and 10 levels. With levels 2 and 7 done, only
					// trigger 1 is expected to come on.
					recap.CurrentProgress[k] = new RecapScreenController.Sequence { LevelCompleted = k * 5, Trigger = triggers[k] };
				}
			}
		});
		SavingScenes.Saver.LevelsCompleted[2] = true;
		SavingScenes.Saver.LevelsCompleted[7] = true;
		Run(3f);
		Assert.Equal("RecapScene", Application.loadedLevelName);
		Assert.True(triggers[1].activeSelf);
		Assert.False(triggers[0].activeSelf || triggers[2].activeSelf);
	}

	[Fact]
	public void OffWithoutSaver()
	{
		GameObject trigger = null;
		RecapScreenController recap = null;
		LoadLevelFromSave continues = null;
		OpenRecapScreen open = null;
		Launch(() =>
		{
			trigger = Make("Trigger");
			trigger.SetActive(false);
			recap = Add<RecapScreenController>("Recap");
			recap.CurrentProgress = new[] { new RecapScreenController.Sequence { Trigger = trigger } };
			continues = Add<LoadLevelFromSave>("Continue");
			open = Add<OpenRecapScreen>("OpenRecap");
		});
		Step();
		// With no SavingScenes in the scene, all three components switch themselves off and the
		// trigger stays inactive.
		Assert.False(recap.enabled || continues.enabled || open.enabled || trigger.activeSelf);
	}
}
