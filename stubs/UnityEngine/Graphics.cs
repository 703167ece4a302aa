// Stand-in for Unity's rendering and physics components that the scripts touch: plain objects with the
// called members (Camera, RenderTexture, Texture2D, Animation, colliders, GUI); nothing is drawn.
using System;

namespace UnityEngine
{
	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>
		/// EncodeToPNG returns an empty array in this stub; Unity returns the texture's pixels
		/// encoded as PNG bytes.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Camera.main gives the oldest active Camera component of any tag in this stub; Unity
		/// gives the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
		public float orthographicSize { get; set; } = 1f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture { get; set; }
		public void Render() { }
		/// <summary>
		/// WorldToScreenPoint returns the world position unchanged in this stub; Unity projects it
		/// to the camera's pixel coordinates.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	/// <summary>Legacy animation: plays nothing.</summary>
	public class Animation : Behaviour
	{
		public bool Play(string animation) { return true; }
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}
}
