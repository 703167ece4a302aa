/*
 * Holds delegate-typed properties for UI callbacks and a static action exposed through a custom
 * event. When the singleton starts, it invokes any handlers registered before then.
 */
using UnityEngine;
using System;

public class EventActionManager : Ray_Singleton<EventActionManager> {

    public delegate void OnActionPChSelectParticle();

    public delegate void OnActionProfilePhoto();

    public delegate void OnActionTopBar();

    /// <summary>
    /// Static, so handlers added through ActionDisableTalkBox survive across instances and can be
    /// registered before one exists.
    /// </summary>
    private static Action DisableEvent;

    public static event Action ActionDisableTalkBox

    {
        add
        {
            DisableEvent += value;
        }

        remove
        {
            DisableEvent -= value;
        }
    }




    public OnActionPChSelectParticle ActionChSelectParticle { set; get; } 

    public OnActionProfilePhoto ActionProfilePhoto { set; get; }

    public OnActionTopBar ActionTopBar { set; get; }

    // Use this for initialization
    void Start ()
    {
        // Handlers added after Start are never called by this class.
        if (DisableEvent != null)
        {
            Debug.Log("ActionDisableTalkBox 먹긔??????");
            DisableEvent();
        }

    }

    void OnDisable()
    {
    }
}
