/*
 * Sends HTTP GET and POST requests with Unity's WWW and waits for each one in a coroutine on one
 * shared component. When a request finishes, every OnHttpRequest listener gets the caller's id and
 * the WWW, and then the WWW is disposed. Several requests can run at once, and the id is the only
 * thing that tells their results apart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WWWManager : MonoBehaviour
{
    public delegate void HttpRequestDelegate(int id, WWW www);
    private HttpRequestDelegate mOnHttpRequest;
    public event HttpRequestDelegate OnHttpRequest
    {
        add
        {
            mOnHttpRequest += value;
        }
        remove
        {
            mOnHttpRequest -= value;
        }
    }

    /// <summary>
    /// Starts the request at once; the id is only passed back to listeners and is never checked for
    /// uniqueness.
    /// </summary>
    public void get(int id, string url)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(id, www));
    }

    private static WWWManager current;
    static GameObject container;
    public static WWWManager Instance
    {
        get
        {
            if (current == null)
            {
                // Unity's == reports a destroyed component as null, so if the host object was
                // destroyed, a new one is made here.
                container = new GameObject();
                container.name = "WWWManager";
                current = container.AddComponent(typeof(WWWManager)) as WWWManager;
            }
            return current;
        }
    }

    public void post(int id, string url, IDictionary<string, string> data)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> p in data)
        {
            form.AddField(p.Key, p.Value);
        }

        {
            WWW www = new WWW(url, form);
            StartCoroutine(WaitForRequest(id, www));
        }
    }

    private IEnumerator WaitForRequest(int id, WWW www)
    {
        yield return www;

        // With no listeners, the response is dropped, but the WWW is still disposed.
        bool hasCompleteListener = mOnHttpRequest != null;
        if (hasCompleteListener)
        {
            mOnHttpRequest(id, www);
        }

        // Disposed right after the listeners return, so they must read any response data during
        // the callback.
        www.Dispose();
    }
}
