using UnityEngine;
using System.Collections.Generic;

public class LayerController : MonoBehaviour
{
	public List<MELMELINAction> Actions = new List<MELMELINAction>();

	[SerializeField]
	public StoryEngine StoryEngine = new StoryEngine();

	// PrefsSource.GameSession: kept for as long as the game runs, shared by all layers
	static Dictionary<string, object> gameSessionPrefs = new Dictionary<string, object>();

	bool isActive = false;

	void Awake()
	{
		// Early, so that a trigger run from another object's Start reaches its action
		foreach (MELMELINAction action in Actions)
		{
			action.OnStart(this);
		}
	}

	public void ActivateLayer(bool active)
	{
		isActive = active;

		foreach (MELMELINAction action in Actions)
		{
			action.OnActivateLayer(this, active);
		}

		if (active)
		{
			StoryEngine.OnLayerEnabled(this);
		}
	}

	void Update()
	{
		if (!isActive)
		{
			return;
		}

		foreach (MELMELINAction action in Actions)
		{
			action.OnUpdate(this);
		}

		bool tapped = Tapped();

		foreach (StoryTransition transition in StoryEngine.Transitions)
		{
			transition.OnUpdate(this);

			if (tapped)
			{
				transition.PlayerTapsScreen(this);
			}
		}
	}

	// A tap or click on the screen in this frame
	public static bool Tapped()
	{
		bool tapped = Input.GetMouseButtonDown(0);

		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				tapped = true;
			}
		}

		return tapped;
	}

	public void SetBool(string key, bool value, PrefsSource source)
	{
		gameSessionPrefs[key] = value;
	}

	public void SetInt(string key, int value, PrefsSource source)
	{
		gameSessionPrefs[key] = value;
	}

	public int GetInt(string key, PrefsSource source, int defaultValue)
	{
		object value;
		if (gameSessionPrefs.TryGetValue(key, out value) && value is int)
		{
			return (int)value;
		}

		return defaultValue;
	}

	public void SetString(string key, string value, PrefsSource source)
	{
		gameSessionPrefs[key] = value;
	}
}
