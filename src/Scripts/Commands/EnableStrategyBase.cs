/*
 * A pluggable coroutine that shows or hides a GameObject. CommandEnableGameObject waits for it to
 * finish.
 */
using UnityEngine;
using System.Collections;

public abstract class EnableStrategyBase : ScriptableObject
{
	public abstract IEnumerator Run(GameObject go, bool enable);
}
