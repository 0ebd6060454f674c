/*
 * Base for rule triggers. Subclasses set Activated through TryActivate, which calls the OnTrigger
 * callback set by MELMELINAction whenever the new state is true.
 */
using UnityEngine;

public class TriggerBase : ScriptableObject
{
    public System.Action OnTrigger;
	public bool Activated = false;
	
    public virtual string GetDesc()
    {
        return this.GetType().ToString();
    }

    public virtual void OnEditorCreate(LayerController layer)
    {

    }

    public virtual void OnEditorRemove(LayerController layer)
    {

    }

    public virtual void OnStart(LayerController layer)
    {

    }
    
    public virtual void OnActivateLayer(LayerController layer, bool active)
    {

    }
    
    public virtual void OnUpdate(LayerController layer)
    {

    }

    public virtual void DrawGizmos(LayerController layer)
    {
    }

	/// <summary>
	/// Deactivating only stores false and runs no callback, so a condition turning false never
	/// starts commands.
	/// </summary>
	protected void TryActivate(bool active = true)
	{
		Activated = active;
		
		if (Activated && OnTrigger != null)
		{
			OnTrigger();
		}
	}
}
