// Stand-in for NGUI's UIWidget, the base of the labels and sprites: keeps color (alpha in color.a) and a size; draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>Only the size is kept; there is no layout to place the widget in.</summary>
	public void SetRect(float x, float y, float width, float height)
	{
		this.width = Mathf.RoundToInt(width);
		this.height = Mathf.RoundToInt(height);
	}

	/// <summary>No art to measure, so the size stays as it is.</summary>
	public virtual void MakePixelPerfect() { }
}
