/*
 * Command that activates or deactivates Target, either directly or through an EnableStrategy
 * coroutine. It can follow an activation with a timed deactivation that uses DisableStrategy.
 */
using UnityEngine;
using System.Collections;

public class CommandEnableGameObject : CommandBase
{
	public GameObject Target;
	public bool EnableOrDisable;

	public bool AutoDisable = false;
	public float AutoDisableDelay = 0;

	public EnableStrategyBase EnableStrategy;
	public EnableStrategyBase DisableStrategy;

	public override string GetDesc()
	{
		string action = EnableOrDisable ? "Enable " : "Disable ";

		if (Target != null)
		{
			action += "'" + Target.name + "'";
		}
		else
		{
			action += "<GameObject>";
		}

		return action;
	}

	public override void Run(LayerController layer)
	{
		base.Run(layer);

		if (Target == null)
		{
			return;
		}

		layer.StartCoroutine(RunCrt(layer, EnableOrDisable, EnableStrategy));
	}

	/// <summary>
	/// Recurses at most once for auto-disable: the follow-up call passes enable false, so it never
	/// schedules another.
	/// </summary>
	IEnumerator RunCrt(MonoBehaviour layer, bool enable, EnableStrategyBase strategy)
	{
		if (strategy == null)
		{
			Target.SetActive(enable);
		}
		else
		{
			// Waiting on the strategy makes AutoDisableDelay count from the end of its fade, not
			// from Run.
			yield return layer.StartCoroutine(strategy.Run(Target, enable));
		}

		if (enable && AutoDisable)
		{
			yield return new WaitForSeconds(AutoDisableDelay);
			layer.StartCoroutine(RunCrt(layer, false, DisableStrategy));
		}
	}
}
