// Stand-in for NGUI's UI2DSprite: keeps the Sprite it shows.
using UnityEngine;

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}
