// Stand-in for NGUI's UITable: keeps the reposition request; there is no layout to redo.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public bool repositionNow;
}
