// Stand-in for NGUI's UITweener, the base of TweenAlpha and TweenScale: runs in game time from its Update and, when a Once tween ends, sets the end value, disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;

	/// <summary>Run each time a Once tween ends. Begin empties it, so set it after Begin.</summary>
	public readonly List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mElapsed;

	/// <summary>Shows the tween at factor f (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float f);

	/// <summary>Prepares a tween on go for Begin: added if missing, restarted as a Once tween of that duration with no onFinished, enabled.</summary>
	protected static T Prepare<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.style = Style.Once;
		comp.duration = duration;
		comp.delay = 0f;
		comp.mStarted = false;
		comp.mElapsed = 0f;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}

	public void PlayForward()
	{
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mElapsed = 0f;
		OnUpdate(0f);
	}

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mElapsed = -delay;
		}
		mElapsed += Time.deltaTime;
		if (mElapsed < 0f) return;

		float t = duration > 0f ? mElapsed / duration : 1f;
		if (style == Style.Once)
		{
			if (t < 1f - 1e-4f)
			{
				OnUpdate(t);
				return;
			}
			OnUpdate(1f);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else if (style == Style.Loop) OnUpdate(t - (float)System.Math.Floor(t));
		else
		{
			float f = t % 2f;
			OnUpdate(f <= 1f ? f : 2f - f);
		}
	}
}
