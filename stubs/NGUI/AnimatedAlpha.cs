// Stand-in for NGUI's AnimatedAlpha: keeps the alpha an animation would drive.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;
}
