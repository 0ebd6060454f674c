/*
 * Base for sequenced commands stored as ScriptableObject assets. Callers invoke RunCommand, which
 * calls Run at once or, when Delay is positive, from a coroutine after Delay seconds.
 */
using UnityEngine;
using System.Collections;

public class CommandBase : ScriptableObject
{
	public float Delay = 0f;
	
	public virtual void OnStart(LayerController layer)
	{
	}

	public void RunCommand(LayerController layer)
	{
		if (Delay <= 0f)
		{
			Run(layer);
		}
		else
		{
			// A ScriptableObject cannot host a coroutine, so the layer's MonoBehaviour runs it.
			layer.StartCoroutine(WaitAndRun(layer));
		}
	}

	IEnumerator WaitAndRun(LayerController layer)
	{
		yield return new WaitForSeconds(Delay);
		Run(layer);
	}
	
	public virtual void Run(LayerController layer)
	{
		
	}
	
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
}
