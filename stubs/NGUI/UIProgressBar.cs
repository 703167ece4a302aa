// Stand-in for NGUI's UIProgressBar: keeps its value, clamped to 0..1 as NGUI does.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp(value, 0f, 1f); }
	}
}
