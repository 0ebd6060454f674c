/*
 * Holds a story graph of label nodes and the transitions between them for a layer. EditorCheck
 * collects the UILabels under the controller, renames duplicate names and adds a node for each
 * label not yet listed. When the layer is enabled, every node label is hidden and each transition
 * sets up its trigger. A transition fires only while its source label is visible and only once. It
 * then waits Delay, fades the source label out and fades the target label in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class StoryEngine
{
  [SerializeField]
  public StoryNode StartupNode;
  [SerializeField]
  public StoryTransition StartupTransition;
  [SerializeField]
  public List<StoryNode> Nodes = new List<StoryNode>();
  [SerializeField]
  public List<StoryTransition> Transitions = new List<StoryTransition>();
  
  /// <summary>
  /// A new engine starts with one empty transition, which also serves as the startup transition.
  /// </summary>
  public StoryEngine()
  {
    var transition = new StoryTransition();
    Transitions.Add(transition);
    StartupTransition = transition;
  }

  public void EditorCheck(LayerController controller)
  {
    if(StartupTransition == null && Transitions.Count > 0) StartupTransition = Transitions[0];
    
    var list = new List<UILabel>(controller.GetComponentsInChildren<UILabel>());
    foreach(var label in list)
    {
      var l = label;
      // Of two labels with the same name, the first gets its instance ID appended. The later one
      // then has no twin and keeps its name.
      if(list.Exists(el => l != el && l.name == el.name)) l.name = l.name + l.GetInstanceID();
      if(!Nodes.Exists(el => el.Label == l)) Nodes.Add(new StoryNode() { Label = l });
    }
  }

  public void OnLayerEnabled(LayerController controller)
  {
    foreach(var n in Nodes)
    {
      if(n != null && n.Label != null) n.Label.gameObject.SetActive(false);
    }

    
    foreach(var t in Transitions)
    {
      t.OnLayerEnabled(controller);
    }
  }
}

[System.Serializable]
public class StoryNode
{
  [SerializeField]
  public UILabel Label;
  
  public string Name { get{ return Label == null ? "<empty>" : Label.name; } }
}

[System.Serializable]
public class StoryTransition
{
  public enum TransitionType
  {
    TriggerAfterEnabling,
    PlayerTapsScreen,
    PlayerTapsArea
  }

  public TransitionType Type = TransitionType.TriggerAfterEnabling;
  public StoryNode NodeFrom;
  public StoryNode NodeTo;
  public float Delay = 1f;
  public float FadeSpeed = 2f;
  
  public UIButton PlayerTapsAreaGo;

  private bool wasTriggered = false;
  
  public void OnLayerEnabled(LayerController controller)
  {
    if(Type == TransitionType.PlayerTapsArea)
    {
      // The click delegate is added on every call; wasTriggered still limits the transition to
      // running once.
      PlayerTapsAreaGo.onClick.Add(new EventDelegate(() => DoTrigger(controller)));
    }
  }
  
  public void OnUpdate(LayerController controller)
  {
    if(Type == TransitionType.TriggerAfterEnabling)
    {
      DoTrigger(controller);
    }
  }

  public void PlayerTapsScreen(LayerController controller)
  {
    if(Type == TransitionType.PlayerTapsScreen)
    {
      DoTrigger(controller);
    }
  }

  private void DoTrigger(LayerController controller)
  {
    if(NodeFrom != null && NodeFrom.Label != null)
    {
      // A hidden or disabled source label blocks the trigger before wasTriggered is set, so the
      // transition can still fire once the label shows.
      if(!NodeFrom.Label.enabled || !NodeFrom.Label.gameObject.activeInHierarchy)
      {
        return;
      }
    }

    if(wasTriggered) return;
    wasTriggered = true;

    // The coroutine runs on the controller because StoryTransition is a plain serializable class,
    // not a MonoBehaviour.
    controller.StartCoroutine(DoTriggerCrt());
  }

  private IEnumerator DoTriggerCrt()
  {
    if(Delay > 0) yield return new WaitForSeconds(Delay);
    
    if(NodeFrom != null && NodeFrom.Label != null)
    {
      // At FadeSpeed 2, fading from alpha 1 takes about half a second.
      while(NodeFrom.Label.alpha > 0f)
      {
        NodeFrom.Label.alpha = Mathf.MoveTowards(NodeFrom.Label.alpha, 0f, Time.deltaTime * FadeSpeed);
        yield return 0;
      }
      
      NodeFrom.Label.gameObject.SetActive(false);
    }
    
    // One frame passes between hiding the source label and showing the target label.
    yield return 0;
    
    if(NodeTo != null && NodeTo.Label != null)
    {
      NodeTo.Label.gameObject.SetActive(true);
      NodeTo.Label.enabled = true;

      while(NodeTo.Label.alpha < 1f)
      {
        NodeTo.Label.alpha = Mathf.MoveTowards(NodeTo.Label.alpha, 1f, Time.deltaTime * FadeSpeed);
        yield return 0;
      }
    }
  }
}
