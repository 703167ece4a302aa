// Stand-in for NGUI's UIWrapContent: the base of scrolling item lists; nothing scrolls headless, so UpdateItem is never called by it.
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;

	protected virtual void UpdateItem(Transform item, int index) { }
}
