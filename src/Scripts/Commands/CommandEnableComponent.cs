/*
 * Command that waits DelayComp seconds from Run, then sets SelectedComponent.enabled to Enable.
 * When enabling with a positive AutoDisableTime, it switches the component off again that many
 * seconds later. With Delay 1 and DelayComp 0.5, the change lands 1.5 seconds after RunCommand.
 */
using UnityEngine;
using System.Collections;

public class CommandEnableComponent : CommandBase
{
	public GameObject TargetObject;
	
	public float DelayComp = 0f;
	
	public Behaviour SelectedComponent;

	public float AutoDisableTime = 0f;
	
	public bool Enable = true;
    
	
	public override void Run(LayerController layer)
	{
		base.Run(layer);

        // Run returns at once, and the coroutine on the layer does the waiting.
        layer.StartCoroutine(RunCrt(layer));
	}

    IEnumerator RunCrt(MonoBehaviour layer)
    {
        yield return new WaitForSeconds(DelayComp);

        // A null component ends the coroutine silently, even after the wait.
        if (SelectedComponent == null)
        {
            yield break;
        }

        SelectedComponent.enabled = Enable;

        if (SelectedComponent != null)
        {
            Debug.Log((Enable ? "Enable " : "Disable ") + SelectedComponent.GetType() + " in " + SelectedComponent.name + " for " + layer.name );
        }

        if (Enable && AutoDisableTime > 0f)
        {
            yield return new WaitForSeconds(AutoDisableTime);
            SelectedComponent.enabled = false;
        }
    }
	
    
	public override string GetDesc()
    {
        return "Enable Component";
    }		
}
