// Stand-in for NGUI's UIToggle: keeps its value, which takes startsActive when the toggle starts.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	public bool value;

	void Start()
	{
		value = startsActive;
	}
}
