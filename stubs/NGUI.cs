// Stand-in for the NGUI plug-in: a label prints its new text, and the tweens print each Play and move
// their value from `from` to `to` over `duration`, after `delay`.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	string shown;

	public string text {
		get { return shown; }
		set {
			shown = value;
			print (gameObject.name + ": " + value);
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float delay, duration = 1, tweenFactor;
	float start;
	int direction;

	public void Play (bool forward)
	{
		print (gameObject.name + (forward ? " forward" : " back"));
		direction = forward ? 1 : -1;
		start = Time.time + delay;
	}

	protected void Update ()
	{
		if (direction == 0 || Time.time < start)
			return;
		tweenFactor = Math.Min (1, Math.Max (0, tweenFactor + direction * Time.deltaTime / duration));
		Sample (tweenFactor);
	}

	protected abstract void Sample (float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample (float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}

public class TweenAlpha : UITweener
{
	public float from, to, value;

	protected override void Sample (float factor)
	{
		value = from + (to - from) * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to, value;

	protected override void Sample (float factor)
	{
		value = from + (to - from) * factor;
	}
}
