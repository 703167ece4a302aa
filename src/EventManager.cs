/*
 * Static talk-box actions that other code assigns and invokes; this class only holds them.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {
    
    public static System.Action ActionDisableTalkBox;
    public static System.Action ActionEnableTalkBox;

}
