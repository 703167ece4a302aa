/*
 * Sizes a speech bubble's background sprite to fit its label plus padding, and wraps the text once
 * it grows wider than MaxWidth.
 */
using UnityEngine;

public class MentBubble : MonoBehaviour {
	
	public UI2DSprite mentBg;
	public UILabel mentLabel;

	public int AddWidth; 
	public int AddHeight;

	public float MaxWidth;

	/// <summary>
	/// This is static, so it holds the height from whichever bubble ran setMent last.
	/// </summary>
	public static float returnMentHeight;

	// Use this for initialization
	void Start () {
		setMent();
	}
	
	public void setMent () 
	{
		// The label grows freely first so that its one-line width can be measured.
		mentLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
		Vector3 bgPos = mentBg.transform.localPosition;
		float Width = mentLabel.localSize.x;
		float Height = mentLabel.localSize.y;
		
		
		if(Width > MaxWidth)
		{
			Vector3 labelPos = mentLabel.transform.localPosition;
			mentLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
			// Fixing the width at MaxWidth makes the text wrap and the height grow. SetRect
			// repositions the label, so its position is put back afterwards.
			mentLabel.SetRect(0,0, MaxWidth, 1);
			mentLabel.transform.localPosition = labelPos;
			Width = mentLabel.localSize.x;
			Height = mentLabel.localSize.y;
		}

		mentBg.SetRect(0,0, Width + AddWidth, Height + AddHeight);
		mentBg.transform.localPosition = bgPos;
		returnMentHeight = (Height + AddHeight);
	}

	public float getBottomY()
	{
		return transform.localPosition.y - mentBg.height;
	}

	public static float getBgHeight()
	{
		return returnMentHeight;
	}
}
