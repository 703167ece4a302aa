// Stand-in for NGUI's UIButton: keeps the normal-state Sprite set on it; taps come from the host calling the scripts.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Sprite normalSprite2D;
}
