// Small working replacement for NGUI (stubs/NGUI): tweens play from `from` to `to` over `duration` after `delay` once
// enabled, then disable themselves.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public bool ignoreTimeScale = true;

	float factor;
	float direction = 1f;
	bool started;
	float startTime;

	protected abstract void Apply(float amount);

	public abstract void SetStartToCurrentValue();

	void Update()
	{
		float now = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!started)
		{
			started = true;
			startTime = now + delay;
		}
		if (now < startTime)
		{
			return;
		}
		factor += duration > 0f ? (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration * direction : direction;
		// Every tween here stops and disables itself at either end; NGUI's UITweener can loop or
		// ping-pong instead, by its style setting.
		if (factor >= 1f || factor <= 0f)
		{
			factor = Mathf.Clamp01(factor);
			Apply(factor);
			enabled = false;
		}
		else
		{
			// The raw factor is applied here, without NGUI's easing method or animation curve.
			Apply(factor);
		}
	}

	public void PlayForward()
	{
		direction = 1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		direction = -1f;
		enabled = true;
	}

	public void Toggle()
	{
		direction = -direction;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		started = false;
		factor = direction > 0f ? 0f : 1f;
		Apply(factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// The alpha of the widget, or else the panel, on this object
	public float value
	{
		get
		{
			var widget = GetComponent<UIWidget>();
			var panel = GetComponent<UIPanel>();
			return widget != null ? widget.alpha : panel != null ? panel.alpha : 1f;
		}
		set
		{
			var widget = GetComponent<UIWidget>();
			var panel = GetComponent<UIPanel>();
			if (widget != null)
			{
				widget.alpha = value;
			}
			else if (panel != null)
			{
				panel.alpha = value;
			}
		}
	}

	protected override void Apply(float amount)
	{
		value = Mathf.Lerp(from, to, amount);
	}

	public override void SetStartToCurrentValue()
	{
		from = value;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		var tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		tween.SetStartToCurrentValue();
		tween.to = alpha;
		tween.duration = duration;
		tween.PlayForward();
		tween.ResetToBeginning();
		if (duration <= 0f)
		{
			tween.value = alpha;
			tween.enabled = false;
		}
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float amount)
	{
		transform.localPosition = Vector3.Lerp(from, to, amount);
	}

	public override void SetStartToCurrentValue()
	{
		from = transform.localPosition;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float amount)
	{
		transform.localEulerAngles = Vector3.Lerp(from, to, amount);
	}

	public override void SetStartToCurrentValue()
	{
		from = transform.localEulerAngles;
	}
}
