/*
 * Builds one story on a layer and walks it with screen taps and a button click, checking which
 * label is shown and how it fades in. EditorCheck expands the single hand-made node to four, one
 * per label, with distinct names and a first transition. The test then points that transition at
 * node 0 and chains taps-screen and taps-area transitions through nodes 1 and 2. StoryManager
 * fills label 0's text on the first frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoryTests : SceneTest
{
	[Fact]
	public void StoryTextMovesOn()
	{
		LayerController layer = null;
		var labels = new List<UILabel>();
		UIButton button = null;
		Launch(() =>
		{
			layer = Add<LayerController>("Layer");
			foreach (var name in new[] { "A", "B", "Text", "Text" })
			{
				labels.Add(Add<UILabel>(name, layer));
				labels[labels.Count - 1].alpha = 0;
			}
			var story = layer.StoryEngine;
			story.Nodes.Add(new StoryNode { Label = labels[0] });
			// Afterwards the engine has four nodes with distinct names, while the fourth label
			// keeps the duplicate name "Text", and Transitions[0] exists to be set below.
			story.EditorCheck(layer);
			button = Add<UIButton>("Next", layer);
			story.Transitions[0].NodeTo = story.Nodes[0];
			story.Transitions[0].Delay = 0.5f;
			story.Transitions.Add(new StoryTransition { Type = StoryTransition.TransitionType.PlayerTapsScreen, NodeFrom = story.Nodes[0], NodeTo = story.Nodes[1], Delay = 0 });
			story.Transitions.Add(new StoryTransition { Type = StoryTransition.TransitionType.PlayerTapsArea, NodeFrom = story.Nodes[1], NodeTo = story.Nodes[2], Delay = 0, PlayerTapsAreaGo = button });
			var manager = Add<StoryManager>("Story");
			manager.Items.Add(new StoryManager.Item { Label = labels[0], Text = "Once upon a time" });
		});
		var nodes = layer.StoryEngine.Nodes;
		Assert.Equal(4, nodes.Count);
		Assert.Equal(4, new HashSet<string>(nodes.ConvertAll(n => n.Name)).Count);
		Assert.Equal("Text", labels[3].name);
		Step();
		Assert.Equal("Once upon a time", labels[0].text);
		// Activating the layer hides every label until a transition shows it.
		layer.ActivateLayer(true);
		Assert.DoesNotContain(labels, l => l.gameObject.activeSelf);
		// After the tap and the 0.5 s delay, label 0 is shown and still fading at 0.6 s, and fully
		// opaque by 1.1 s.
		Tap(Vector2.zero);
		Run(0.6f);
		Assert.True(labels[0].gameObject.activeSelf);
		Assert.True(labels[0].alpha < 1);
		Run(0.5f);
		Assert.Equal(1f, labels[0].alpha);
		Assert.False(labels[1].gameObject.activeSelf);
		// A screen tap moves from node 0 to node 1, hiding label 0.
		Tap(Vector2.zero);
		Run(1.1f);
		Assert.False(labels[0].gameObject.activeSelf);
		Assert.True(labels[1].gameObject.activeSelf && labels[1].alpha == 1);
		// Clicking the button that is set as PlayerTapsAreaGo moves from node 1 to node 2.
		button.gameObject.SendMessage("OnClick");
		Run(1.1f);
		Assert.False(labels[1].gameObject.activeSelf);
		Assert.True(labels[2].gameObject.activeSelf && labels[2].alpha == 1);
		Assert.False(labels[0].gameObject.activeSelf);
	}
}
