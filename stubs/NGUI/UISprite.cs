// Stand-in for NGUI's UISprite (atlas sprite): keeps the sprite name it shows.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName;
}
