// Stand-in for NGUI's UIDragObject: nothing is dragged headless; scripts only enable and disable it.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
}
