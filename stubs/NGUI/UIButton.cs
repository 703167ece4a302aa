// Stand-in for NGUI's UIButton: keeps the normal-state Sprite set on it, and shows it on the button's UI2DSprite as NGUI does in the normal state; taps come from the host calling the scripts.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	Sprite mNormalSprite2D;

	public Sprite normalSprite2D
	{
		get { return mNormalSprite2D; }
		set { mNormalSprite2D = value; UI2DSprite shown = GetComponent<UI2DSprite>(); if (shown != null) shown.sprite2D = value; }
	}
}
