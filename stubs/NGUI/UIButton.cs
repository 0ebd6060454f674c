// Small working replacement for NGUI (stubs/NGUI): a button runs its onClick delegates when it gets the OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public void Execute()
	{
		callback();
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (var item in list.ToArray())
		{
			item.Execute();
		}
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}
