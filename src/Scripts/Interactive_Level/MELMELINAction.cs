/*
 * A rule asset that pairs Triggers with Commands for a layer. OnStart prepares every trigger and
 * command, then wires each trigger's OnTrigger callback to TryRunCommands. When a trigger fires,
 * And mode needs all triggers activated and Or mode needs any one, and then every command is
 * started through RunCommand. TriggerOnce blocks further runs after the first success, and
 * tap-type triggers are cleared after each check.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MELMELINAction : ScriptableObject
{
    public enum MELMELINType
    {
        And,
        Or
    }

    /// <summary>
    /// NonSerialized, so the once-only state is not saved in the asset; OnStart also resets it.
    /// </summary>
    [NonSerialized]
    bool WasTriggered;
    public bool TriggerOnce;

    public List<TriggerBase> Triggers = new List<TriggerBase>();
    public List<CommandBase> Commands = new List<CommandBase>();
    public string Name = string.Empty;
    public MELMELINType ActionType;

    public string GetTriggersDesc()
    {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Descriptions are joined by newlines with none after the last, so two triggers give A, a
		// newline, then B.
		Utils.ForEach<TriggerBase>(Triggers, (el, i, total) =>
		{
			sb.Append(el.GetDesc());
			if (i < total - 1)
			{
				sb.Append("\n");
			}
		});
		return sb.ToString();
    }

    public string GetCommandDesc()
    {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		Utils.ForEach<CommandBase>(Commands, (el, i, total) =>
		{
			sb.Append(el.GetDesc());
			if (i < total - 1)
			{
				sb.Append("\n");
			}
		});
		return sb.ToString();
    }

    public void OnActivateLayer(LayerController layer, bool active)
    {
        foreach (TriggerBase item in Triggers)
        {
            item.OnActivateLayer(layer, active);
        }
    }

    public virtual void OnEditorCreate(LayerController layer)
    {
        foreach (TriggerBase item in Triggers)
        {
            item.OnEditorCreate(layer);
        }

        foreach (CommandBase item in Commands)
        {
            item.OnEditorCreate(layer);
        }
    }

    public virtual void OnEditorRemove(LayerController layer)
    {
        foreach (TriggerBase item in Triggers)
        {
            item.OnEditorRemove(layer);
        }

        foreach (CommandBase item in Commands)
        {
            item.OnEditorRemove(layer);
        }
    }
	
	public virtual void OnStart(LayerController layer)
	{
		foreach (TriggerBase item in Triggers)
		{
			item.OnStart(layer);
		}
		
		foreach (CommandBase item in Commands)
		{
			item.OnStart(layer);
		}
        
		foreach (TriggerBase item in Triggers)
		{
			// Assigning replaces any earlier callback, so calling OnStart again rebinds to the new
			// layer instead of adding a second call.
			item.OnTrigger = () => TryRunCommands(layer);
		}
        WasTriggered = false;
	}

    public virtual void OnUpdate(LayerController layer)
    {
        foreach (TriggerBase item in Triggers)
        {
            item.OnUpdate(layer);
        }
    }
	
	void TryRunCommands(LayerController layer) 
	{
        if (TriggerOnce && WasTriggered)
        {
            return;
        }

		bool conditionMet = false;
		
		if (ActionType == MELMELINType.And)
		{
			// With And, every trigger must still be Activated at this moment, not merely have
			// fired at some earlier point.
			conditionMet = Triggers.TrueForAll(el => el.Activated);
		}
		else
		{
			conditionMet = Triggers.Find(el => el.Activated) != null;
		}
		
		if (conditionMet)
		{
			Commands.ForEach(el => el.RunCommand(layer));
			WasTriggered = true;
		}
		
		// Runs whether or not the condition was met, so an unmatched tap is discarded too and must
		// be repeated.
		foreach (TriggerBase item in Triggers)
		{
			if (item as TriggerTapScreen != null)
			{
				item.Activated = false;
			}

			if (item as TriggerPlayerTapsArea != null)
			{
				item.Activated = false;
			}
		}
    }
}
