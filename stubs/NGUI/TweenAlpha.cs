// Stand-in for NGUI's TweenAlpha: tweens an alpha from -> to in game time and gives it to the widgets on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mValue = 1f;

	/// <summary>The current alpha: that of the first widget on the object, else the tween's own.</summary>
	public float value
	{
		get
		{
			UIWidget[] widgets = GetComponents<UIWidget>();
			return widgets.Length > 0 ? widgets[0].alpha : mValue;
		}
		set
		{
			mValue = value;
			foreach (UIWidget w in GetComponents<UIWidget>()) w.alpha = value;
		}
	}

	protected override void OnUpdate(float f)
	{
		value = from + (to - from) * f;
	}

	/// <summary>Fades go from its current alpha to alpha over duration seconds, after delay seconds.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha comp = Prepare<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.delay = delay;
		return comp;
	}
}
