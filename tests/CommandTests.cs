/*
 * Clicks a button that runs a list of commands in a path level, then steps time in set increments
 * and asserts what each command has done at each point. It also checks the commands' joined
 * descriptions and the error logged by a play-animation command with nothing assigned.
 */
using UnityEngine;
using Xunit;

public class CommandTests : PathLevelTest
{
	[Fact]
	public void CommandsRun()
	{
		UIButton run = null, stop = null;
		UIWidget widget = null, shown = null;
		GameObject hidden = null;
		Animator animator = null;
		MELMELINAction action = null;
		Level(() =>
		{
			var layer = Node(0);
			Node(300);
			Add<SoundManager>("SoundManager");
			widget = Add<UIWidget>("Widget");
			widget.enabled = false;
			shown = Add<UIWidget>("T");
			shown.gameObject.SetActive(false);
			hidden = Make("H");
			animator = Add<Animator>("Animator");
			animator.enabled = false;
			run = Button(layer,
				New<CommandCameraAnimationPlay>(c => { c.Clip = Animation("look", 1); c.Speed = 2; }),
				New<CommandEnableComponent>(c => { c.SelectedComponent = widget; c.DelayComp = 0.5f; c.AutoDisableTime = 1; }),
				New<CommandEnableGameObject>(c => { c.Target = shown.gameObject; c.EnableOrDisable = true; c.EnableStrategy = Asset<EnableStrategySimple>(); c.AutoDisable = true; c.AutoDisableDelay = 1; c.DisableStrategy = c.EnableStrategy; }),
				New<CommandEnableGameObject>(c => c.Target = hidden),
				New<CommandPlayAnimation>(c => { c.Anim = animator; c.AnimationName = "Open"; c.Speed = 2; c.Duration = 1; }),
				New<CommandPlaySound>(c => c.sound.Clip = Clip("step", 2)),
				Count("v", 5, false), Count("v", 2));
			action = layer.Actions[0];
			stop = Button(layer, New<CommandCameraAnimationStop>());
		});
		Step();
		run.gameObject.SendMessage("OnClick");
		// At 0.25 s the widget is still waiting for its 0.5 s DelayComp, the shown object is half
		// faded in, and the two counter commands have given 5 + 2 = 7.
		Run(0.25f);
		var look = cam.GetComponent<Animation>();
		Assert.True(look.IsPlaying("look") && look["look"].speed == 2);
		Assert.False(widget.enabled);
		Assert.True(shown.gameObject.activeSelf);
		Assert.Equal(0.5f, shown.alpha, 1);
		Assert.False(hidden.activeSelf);
		Assert.True(animator.enabled && animator.speed == 2 && animator.GetCurrentAnimatorStateInfo(0).IsName("Open"));
		Assert.Contains(SoundManager.Instance.GetComponentsInChildren<AudioSource>(), s => s.isPlaying && s.clip.name == "step");
		Assert.Equal(7, Get("v"));
		// At 0.75 s the widget is on and the fade-in is done; at 1.25 s the animator, played for
		// Duration 1 at speed 2, is off; at 1.75 s AutoDisableTime has turned the widget off again
		// and the fade-out is half done; at 2.25 s the shown object is inactive.
		Run(0.5f);
		Assert.True(widget.enabled);
		Assert.Equal(1f, shown.alpha);
		Run(0.5f);
		Assert.False(animator.enabled);
		Assert.True(shown.gameObject.activeSelf);
		Run(0.5f);
		Assert.False(widget.enabled);
		Assert.Equal(0.5f, shown.alpha, 1);
		Run(0.5f);
		Assert.False(shown.gameObject.activeSelf);
		Assert.True(look.IsPlaying("look"));
		// The camera animation keeps playing until the stop button's command runs, and the test
		// gives that 0.6 s to take effect.
		stop.gameObject.SendMessage("OnClick");
		Run(0.6f);
		Assert.False(look.isPlaying);
		Assert.Equal("Play Camera Animation\nEnable Component\nEnable 'T'\nDisable 'H'\nPlay Animation\nPlay Sound\nSave MELMELIN Event " + id + "v = 5\nSave MELMELIN Event " + id + "v = 2", action.GetCommandDesc());
	}

	[Fact]
	public void PlayAnimationWithoutAnimatorLogsError()
	{
		UIButton button = null;
		Level(() => button = Button(Node(0), New<CommandPlayAnimation>()));
		Step();
		button.gameObject.SendMessage("OnClick");
		Assert.Contains("Error: there is no animation assigned", Host.Log);
	}
}
