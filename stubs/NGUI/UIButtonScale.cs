// Stand-in for NGUI's UIButtonScale: keeps the hover and pressed scales; nothing hovers or presses headless.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Vector3 hover = Vector3.one;
	public Vector3 pressed = Vector3.one;
}
