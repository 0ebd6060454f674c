/*
 * Checks SoundManager's pool and the music components across level loads. Sfx builds a sound whose
 * equaliser limits volume to 0.2–0.4 and pitch to 0.5–1.5. Pool lists the manager's child sources
 * that are playing. Levels registers level "a" built by the test and an empty level "b", and Load
 * switches to "b", so music components can be observed surviving and fading after a level change.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
	static SFX Sfx(float seconds, bool loop = false)
	{
		// The volume and pitch ranges here are the bounds PoolPlaysOnFreeSource asserts on each
		// playing source.
		return new SFX { Clip = Clip("fx", seconds), Loop = loop, Equilizer = new Equilizer { VolumeMin = .2f, VolumeMax = .4f, PitchMin = .5f, PitchMax = 1.5f } };
	}

	static AudioSource[] Pool()
	{
		return SoundManager.Instance.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).ToArray();
	}

	static AudioSource Source(string name, float seconds, bool loop = true)
	{
		var source = Add<AudioSource>(name);
		source.clip = Clip(name, seconds);
		source.loop = loop;
		return source;
	}

	static void Levels(Action build)
	{
		Host.RegisterLevel("a", build);
		Host.RegisterLevel("b", () => { });
		Host.Launch(0);
	}

	static void Load()
	{
		Application.LoadLevel(1);
		Step();
	}

	[Fact]
	public void PoolPlaysOnFreeSource()
	{
		Launch(() => Add<SoundManager>("SoundManager"));
		// The manager starts with 10 sources, yet 11 plays give 11 playing sources, so the pool
		// grows when every source is busy.
		Assert.Equal(10, SoundManager.Instance.GetComponentsInChildren<AudioSource>().Length);
		var sfx = Sfx(5, true);
		for (int i = 0; i < 11; i++)
		{
			SoundManager.Instance.PlaySound(sfx);
		}
		Step();
		var playing = Pool();
		Assert.Equal(11, playing.Length);
		Assert.All(playing, s => Assert.True(s.clip == sfx.Clip && s.loop && s.volume >= .2f && s.volume <= .4f && s.pitch >= .5f && s.pitch <= 1.5f));
	}

	[Fact]
	public void NullSoundPlaysNothing()
	{
		Launch(() => Add<SoundManager>("SoundManager"));
		SoundManager.Instance.PlaySound(null);
		// Neither a null sound nor one without a clip starts any source.
		SoundManager.Instance.PlaySound(new SFX());
		Step();
		Assert.Empty(Pool());
	}

	[Fact]
	public void DelayedSoundPlaysOnce()
	{
		PlaySoundWithDelay delayed = null;
		Launch(() =>
		{
			Add<SoundManager>("SoundManager");
			delayed = Add<PlaySoundWithDelay>("Delayed");
			delayed.Delay = 1;
			delayed.MySound = Sfx(.5f);
		});
		// With Delay 1, nothing plays at 0.9 s and one sound plays at 1.1 s. The 0.5 s clip has
		// ended by 3.1 s and the component has disabled itself.
		Run(.9f);
		Assert.Empty(Pool());
		Run(.2f);
		Assert.Single(Pool());
		Run(2);
		Assert.Empty(Pool());
		Assert.False(delayed.enabled);
	}

	[Fact]
	public void DelayedSoundWithoutManagerSwitchesOff()
	{
		var delayed = (PlaySoundWithDelay)null;
		Launch(() => delayed = Add<PlaySoundWithDelay>("Delayed"));
		Run(1);
		Assert.False(delayed.enabled);
		// Without a SoundManager the component disables itself and logs nothing.
		Assert.Empty(Host.Log);
	}

	[Fact]
	public void MelmelinSoundPlaysOnEachEnable()
	{
		MELMELINSound bell = null;
		var sfx = Sfx(1);
		Launch(() =>
		{
			bell = Add<MELMELINSound>("Bell");
			Set(bell, "sound", sfx);
		});
		var source = bell.GetComponent<AudioSource>();
		Assert.True(source.isPlaying && source.clip == sfx.Clip && source.volume >= .2f && source.volume <= .4f);
		Run(3);
		Assert.False(source.isPlaying);
		bell.gameObject.SetActive(false);
		// Reactivating the object plays the sound again after the first play ended.
		bell.gameObject.SetActive(true);
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void MusicBetweenScenesFadesInNextLevel()
	{
		MusicBetweenScenes music = null;
		Levels(() =>
		{
			music = Add<MusicBetweenScenes>("Music");
			music.MainMusic = music.gameObject.AddComponent<AudioSource>();
			music.MainMusic.clip = Clip("theme", 60);
		});
		Run(1);
		Load();
		// After the switch to level "b" the music keeps playing at about half volume 0.5 s in, and
		// its object is destroyed by 1.1 s.
		Run(.5f);
		Assert.True(music.MainMusic.isPlaying);
		Assert.InRange(music.MainMusic.volume, .4f, .6f);
		Run(.6f);
		Assert.True(music == null);
	}

	[Fact]
	public void MusicControlCrossfadesToEndLoop()
	{
		MusicControlScript control = null;
		Levels(() =>
		{
			control = Add<MusicControlScript>("Music");
			control.DontDestory = true;
			// With a 5 s main track and CutOff 2, the end loop must start between 2.9 s and 3.5 s,
			// close to 5 − 2 = 3 s, while the main track fades.
			control.CutOff = 2;
			control.MainMusic = Source("main", 5, false);
			control.EndLoop = Source("loop", 3);
			control.MainMusic.transform.parent = control.EndLoop.transform.parent = control.transform;
		});
		Run(2.9f);
		Assert.False(control.EndLoop.isPlaying);
		Run(.6f);
		Assert.True(control.EndLoop.isPlaying);
		Assert.InRange(control.EndLoop.volume, .3f, .6f);
		Assert.InRange(control.MainMusic.volume, .4f, .7f);
		Run(1);
		// By 4.5 s the crossfade is complete and the end loop is at full volume. After the level
		// switch it fades and the object is destroyed.
		Assert.Equal(1, control.EndLoop.volume);
		Load();
		Run(.5f);
		Assert.InRange(control.EndLoop.volume, .4f, .6f);
		Run(.6f);
		Assert.True(control == null);
	}

	[Fact]
	public void MultiTrackCrossfadesAndFadesAfterExtendLevel()
	{
		MultiTrackMusic music = null;
		Transform player = null;
		Levels(() =>
		{
			player = Make("Player").transform;
			music = Add<MultiTrackMusic>("Music");
			music.ThePlayer = player;
			music.AudioA = music.gameObject.AddComponent<AudioSource>();
			music.AudioB = music.gameObject.AddComponent<AudioSource>();
			music.Tracks = new[] { 0f, 10f, 20f }.Select(z => new MultiTrackMusic.Sequence { PlayerZ = z, MusicClip = Clip("t" + z, 60), VolumeLevel = .8f, FadeSpeed = 2 }).ToArray();
			// ExtendLevel 2 lets the music outlive the first level switch at full volume. The
			// second switch fades it with MainFadeOut 1, giving 0.4 at 0.5 s and destruction by
			// 1.1 s.
			music.ExtendLevel = 2;
			music.MainFadeOut = 1;
		});
		player.localPosition = new Vector3(0, 0, 1);
		Run(1);
		Assert.True(music.AudioA.isPlaying && music.AudioA.clip == music.Tracks[0].MusicClip && music.AudioA.volume == .8f);
		// Moving the player past z 10 hands track 1 to AudioB. With FadeSpeed 2, a quarter second
		// is half the fade, so both sources sit at 0.8 × 0.5 = 0.4.
		player.localPosition = new Vector3(0, 0, 11);
		Run(.25f);
		Assert.True(music.AudioB.clip == music.Tracks[1].MusicClip);
		Assert.Equal(.4f, music.AudioB.volume, 2);
		Assert.Equal(.4f, music.AudioA.volume, 2);
		Run(.5f);
		Load();
		Run(1);
		Assert.Equal(.8f, music.AudioB.volume);
		Load();
		Run(.5f);
		Assert.Equal(.4f, music.AudioB.volume, 1);
		Run(.6f);
		Assert.True(music == null);
	}

	[Fact]
	public void WordJumbleMusicRisesPerLetterAndSinks()
	{
		ClearWordJumbleMusic music = null;
		Transform letter = null;
		Launch(() =>
		{
			Add<SoundManager>("SoundManager");
			var jumble = Add<ClearWordJumble>("Jumble");
			jumble.TheCamera = PixelCamera();
			letter = Make("A", jumble).transform;
			letter.position = new Vector3(100, 0, 0);
			music = Add<ClearWordJumbleMusic>("Music");
			music.MusicPlayer = Source("music", 30);
			music.VolumePerSwipe = .2f;
			music.SoundPerLetter = Sfx(1);
			jumble.MusicControl = music;
		});
		Step(2);
		// The music rests at 0.1. One letter tap raises it to 0.1 + 0.2 = 0.3 and plays one pooled
		// letter sound. It keeps rising to 0.6–0.8 and is back at 0.1 after another second.
		Assert.Equal(.1f, music.MusicPlayer.volume);
		Tap(ScreenOf(letter));
		Assert.Equal(.3f, music.MusicPlayer.volume, 1);
		Assert.Single(Pool());
		Run(.5f);
		Assert.InRange(music.MusicPlayer.volume, .6f, .8f);
		Run(1);
		Assert.Equal(.1f, music.MusicPlayer.volume);
	}

	[Fact]
	public void GrindingFollowsHoldAndFadesAfterRelease()
	{
		GrindingSOundControl grind = null;
		Launch(() =>
		{
			var source = Source("GrindingSound", 20, false);
			source.playOnAwake = false;
			grind = source.gameObject.AddComponent<GrindingSOundControl>();
		});
		Step();
		// Set after the first frame, then pressing starts the clip at a whole second between 1 and
		// 4. Ten frames later the volume reaches 0.6. After release it fades, has stopped within
		// 25 frames, and SoundVolume drops to 0.
		grind.SoundVolume = .6f;
		Host.SetPointer(Vector2.zero, true);
		Step();
		var time = grind.MySound.time;
		Assert.True(grind.MySound.isPlaying && time >= 1 && time < 5 && time == (int)time);
		Step(10);
		Assert.Equal(.6f, grind.MySound.volume, 2);
		Host.SetPointer(Vector2.zero, false);
		Step(5);
		Assert.True(grind.MySound.isPlaying && grind.MySound.volume < .6f);
		Step(20);
		Assert.False(grind.MySound.isPlaying);
		Assert.Equal(0, grind.SoundVolume);
	}
}
