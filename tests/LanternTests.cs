/*
 * Tests two flame puzzles. In the first, tapping a flame puts it out and ducks the music. In the
 * second, an anagram, the flames must be tapped in the order of a word's letters. Each test builds
 * its scene once, through Puzzle or Anagram inside Launch, then drives taps and time and checks
 * animation clips, audio sources and which objects are active. The clip fields are shared
 * instances, so Assert.Same can prove which exact clip a flame or audio source ended up holding.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Anim = UnityEngine.Animation;

public class LanternTests : SceneTest
{
	/// <summary>
	/// Fields rather than locals so the same clip objects handed to the puzzle in Launch can be
	/// compared by reference in the assertions.
	/// </summary>
	readonly AnimationClip start = Animation("Start", 0.5f), loop = Animation("Loop", 1f, WrapMode.Loop), tapped = Animation("Tapped", 0.5f), wrong = Animation("Wrong", 0.5f);
	readonly AudioClip flameOut = Clip("FlameOut", 1f);

	/// <summary>
	/// Builds a tappable flame at the given x and y -100, with a 60 by 60 box collider for hit
	/// tests, an AudioSource for its sounds and the loop clip as its resting animation. The
	/// optional parent puts the anagram's flames under its layers object.
	/// </summary>
	GameObject Flame(string name, float x, Component parent = null)
	{
		var flame = Make(name, parent);
		flame.transform.position = new Vector3(x, -100f, 0f);
		flame.AddComponent<BoxCollider>().size = new Vector3(60f, 60f, 1f);
		// With playOnAwake off, isPlaying turns true only when the puzzle itself plays a clip on
		// this source.
		flame.AddComponent<AudioSource>().playOnAwake = false;
		flame.AddComponent<Anim>().clip = loop;
		return flame;
	}

	/// <summary>
	/// The puzzle sits on the music object, so tests read the music volume through
	/// puzzle.GetComponent&lt;AudioSource&gt;. It gets two flames at x -200 and 200, with one
	/// reignite delay per flame.
	/// </summary>
	LanternPuzzle Puzzle()
	{
		LanternPuzzle puzzle = null;
		Launch(() =>
		{
			var music = Add<AudioSource>("Lanterns");
			music.clip = Clip("Music", 10f);
			music.loop = true;
			puzzle = music.gameObject.AddComponent<LanternPuzzle>();
			puzzle.TheCamera = PixelCamera();
			puzzle.MelmelinTriggerOff = Make("MelmelinTriggerOff");
			puzzle.FlameOut = flameOut;
			puzzle.Flames = new[] { Flame("A", -200f), Flame("B", 200f) };
			puzzle.ReigniteDelays = new[] { 1f, 2f };
			puzzle.FlameStartAnim = start;
			puzzle.FlameLoopAnim = loop;
			puzzle.FlameTappedAnim = tapped;
		});
		Step();
		return puzzle;
	}

	[Fact]
	public void FlamesGoOutAndRelight()
	{
		var puzzle = Puzzle();
		var a = puzzle.Flames[0];
		// The tap lands 20 units off centre and still hits flame A, while the 50-unit offset in
		// TapBesideFlame misses. Both are consistent with the collider's 30-unit half-size.
		Tap(ScreenOf(a.transform) + new Vector2(20f, 20f));
		Assert.Same(tapped, a.GetComponent<Anim>().clip);
		Assert.True(a.GetComponent<AudioSource>().isPlaying && a.GetComponent<AudioSource>().clip == flameOut);
		// A tapped flame halves the music. After 1.5 s of Run, flame A is back on its loop clip
		// and the volume is back to 1.
		Assert.Equal(0.5f, puzzle.GetComponent<AudioSource>().volume);
		Run(1.5f);
		Assert.Same(loop, a.GetComponent<Anim>().clip);
		Assert.Equal(1f, puzzle.GetComponent<AudioSource>().volume);
		// Two Began touches in one frame, one on each flame, solve the puzzle: the trigger object
		// goes inactive, the component disables itself and the music drops to 0.
		Host.SetTouches(new Touch { phase = TouchPhase.Began, position = ScreenOf(a.transform) }, new Touch { phase = TouchPhase.Began, position = ScreenOf(puzzle.Flames[1].transform) });
		Step();
		Assert.False(puzzle.MelmelinTriggerOff.activeSelf);
		Assert.False(puzzle.enabled);
		Assert.Equal(0f, puzzle.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void TapBesideFlame()
	{
		var puzzle = Puzzle();
		// A touch 50 units above the centre is outside the collider, so neither the clip nor the
		// volume changes.
		TouchBegan(ScreenOf(puzzle.Flames[0].transform) + new Vector2(0f, 50f));
		Assert.Same(loop, puzzle.Flames[0].GetComponent<Anim>().clip);
		Assert.Equal(1f, puzzle.GetComponent<AudioSource>().volume);
	}

	/// <summary>
	/// Field because the Launch lambda in Anagram assigns it and AnagramSpellsTheWord reads its
	/// alpha afterwards.
	/// </summary>
	UITexture fade;

	/// <summary>
	/// Builds the word "ONE" as three yellow labels, each with its own note clip and exactly one
	/// flame. A SoundManager is added so PuzzleTests.Playing can find the wrong sound among its
	/// sources.
	/// </summary>
	LanternAnagram Anagram()
	{
		LanternAnagram anagram = null;
		Launch(() =>
		{
			Add<SoundManager>("SoundManager");
			var layers = Make("Layers").transform;
			anagram = Add<LanternAnagram>("Anagram", layers);
			anagram.TheCamera = PixelCamera();
			anagram.MelmelinTriggerOff = Make("MelmelinTriggerOff");
			anagram.WrongSound = Clip("Wrong", 1f);
			anagram.WrongSoundSFX = new SFX();
			anagram.WordLength = "ONE".Select((c, i) =>
			{
				var label = Add<UILabel>(c.ToString(), layers);
				label.text = c.ToString();
				label.color = Color.yellow;
				// i * 60 - 60 places the letters at x -60, 0 and 60. The flames below use i * 200
				// - 200, giving -200, 0 and 200.
				label.transform.position = new Vector3(i * 60f - 60f, 300f, 0f);
				return new LanternAnagram.Sequence { Letter = label.gameObject, RightSound = Clip("Note" + c, 1f), PossibleFlames = new[] { Flame("Flame" + c, i * 200f - 200f, layers) } };
			}).ToArray();
			fade = Add<UITexture>("Glow");
			anagram.AlsoFadeOut = new[] { fade.gameObject };
			anagram.FlameStartAnim = start;
			anagram.FlameLoopAnim = loop;
			anagram.FlameTappedAnim = tapped;
			anagram.FlameWrongAnim = wrong;
		});
		Step();
		return anagram;
	}

	/// <summary>
	/// Taps the centre of the single flame that belongs to the letter at index.
	/// </summary>
	static void TapFlame(LanternAnagram anagram, int index)
	{
		Tap(ScreenOf(anagram.WordLength[index].PossibleFlames[0].transform));
	}

	[Fact]
	public void AnagramSpellsTheWord()
	{
		// A correct tap gives the flame that letter's RightSound and the tapped clip. After 0.6 s
		// the letter is shown at its own position. Once all three are done the trigger object is
		// off, and 1.1 s later the glow listed in AlsoFadeOut is at alpha 0.
		var anagram = Anagram();
		for (int i = 0; i < 3; i++)
		{
			TapFlame(anagram, i);
			var flame = anagram.WordLength[i].PossibleFlames[0];
			Assert.Same(anagram.WordLength[i].RightSound, flame.GetComponent<AudioSource>().clip);
			Assert.Same(tapped, flame.GetComponent<Anim>().clip);
			Run(0.6f);
			Assert.True(anagram.WordLength[i].Letter.activeSelf);
			Assert.Equal(new Vector3(i * 60f - 60f, 300f, 0f), anagram.WordLength[i].Letter.transform.position);
		}
		Assert.False(anagram.MelmelinTriggerOff.activeSelf);
		Run(1.1f);
		Assert.Equal(0f, fade.alpha);
	}

	[Fact]
	public void WrongTapResetsTheWord()
	{
		var anagram = Anagram();
		// Letter N is index 1, so tapping its flame first is out of order.
		var flameN = anagram.WordLength[1].PossibleFlames[0];
		TapFlame(anagram, 1);
		Assert.Same(wrong, flameN.GetComponent<Anim>().clip);
		// Exactly one source under the SoundManager is playing the wrong clip.
		Assert.Equal(1, PuzzleTests.Playing(anagram.WrongSound));
		Run(0.5f);
		// Half a second later the flame's LanternAnagramChild shows a floating label holding the
		// wrong letter "N", above local y 400.
		var floating = flameN.GetComponent<LanternAnagramChild>().WrongLetterFloat;
		Assert.True(floating.gameObject.activeSelf && floating.text == "N" && floating.transform.localPosition.y > 400f);
		// O is correct and lights letter 0. E is then wrong, because N is expected next, so after
		// 1 s letter 0 is hidden again and every flame is back on its loop clip. Tapping O again
		// restarts the word, and the trigger stays active because the word is unfinished.
		TapFlame(anagram, 0);
		Assert.True(anagram.WordLength[0].Letter.activeSelf);
		TapFlame(anagram, 2);
		Run(1f);
		Assert.False(anagram.WordLength[0].Letter.activeSelf);
		Assert.All(anagram.WordLength, w => Assert.Same(loop, w.PossibleFlames[0].GetComponent<Anim>().clip));
		TapFlame(anagram, 0);
		Assert.True(anagram.WordLength[0].Letter.activeSelf);
		Assert.True(anagram.MelmelinTriggerOff.activeSelf);
	}
}
