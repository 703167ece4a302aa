// Stand-in for NGUI's UISpriteAnimation: there are no frames to show, so Play does nothing.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public void Play() { }
}
