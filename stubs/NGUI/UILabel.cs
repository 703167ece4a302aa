// Stand-in for NGUI's UILabel: keeps its text (default "") and overflow setting; no font, so its size is only what was set.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public Overflow overflowMethod = Overflow.ShrinkContent;
}
