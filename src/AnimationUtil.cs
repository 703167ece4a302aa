/*
 * Shows and hides popups with NGUI tweens. The "in" methods first activate the target and set its
 * starting alpha or scale, then tween it to full. PopupAlphaOut fades from the current alpha to
 * zero. Each method hands onDone to Finish, which attaches it only when it isn't null.
 */
using UnityEngine;

/// <summary>
/// 팝업 등장/퇴장 연출. 끝나면 콜백을 한 번 부른다(null 가능).
/// </summary>
public static class AnimationUtil
{
	private const float MID_SCALE = 0.7f;

	public static void PopupAlphaIn(GameObject target, EventDelegate.Callback onDone, float duration = 0.3f)
	{
		target.SetActive(true);
		TweenAlpha tween = TweenAlpha.Begin(target, duration, 1f);
		tween.from = 0f;
		// TweenAlpha.Begin starts from the object's current alpha, so setting from to 0 and
		// resetting makes every fade-in start fully transparent.
		tween.ResetToBeginning();
		Finish(tween, onDone);
	}

	public static void PopupAlphaOut(GameObject target, EventDelegate.Callback onDone, float duration = 0.3f)
	{
		Finish(TweenAlpha.Begin(target, duration, 0f), onDone);
	}

	/// <summary>
	/// 0 에서 1 로 커진다. 대상에 TweenScale 이 남는다.
	/// </summary>
	public static void PopupScaleIn(GameObject target, EventDelegate.Callback onDone, float duration = 0.3f)
	{
		target.SetActive(true);
		target.transform.localScale = Vector3.zero;
		Finish(TweenScale.Begin(target, duration, Vector3.one), onDone);
	}

	public static void ScaleIn_Mid(GameObject target, EventDelegate.Callback onDone = null, float duration = 0.3f)
	{
		target.SetActive(true);
		// The popup starts at 0.7 of full size, so a 100-pixel panel grows from 70 pixels.
		target.transform.localScale = Vector3.one * MID_SCALE;
		Finish(TweenScale.Begin(target, duration, Vector3.one), onDone);
	}

	private static void Finish(UITweener tween, EventDelegate.Callback onDone)
	{
		if (onDone != null)
			tween.SetOnFinished(onDone);
	}
}
