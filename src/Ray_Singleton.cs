/*
 * Provides a lazily created singleton for MonoBehaviour components, one per type. The first read
 * of Instance finds or builds the component, and later reads return the cached reference.
 * Subclasses name themselves as T, as Ray_SNSManager and Ray_StatisticsManager do.
 */
using UnityEngine;

/// <summary>
/// 싱글톤 클래스의 base
/// </summary>
public abstract class Ray_Singleton<T> : MonoBehaviour where T : Ray_Singleton<T>
{
    private static T _instance;

    protected Ray_Singleton() { }
    public static T Instance
    {
        get
        {
            // Under Unity's equality, a destroyed instance compares equal to null, so it is looked
            // up again.
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null)
                {
                    // The name is the type's full name. An existing GameObject with that name gets
                    // the component added to it instead of a new object being made.
                    string instanceName = typeof(T).ToString();
                    GameObject instanceGO = GameObject.Find(instanceName);
                    if (instanceGO == null)
                    {
                        instanceGO = new GameObject();
                        instanceGO.name = instanceName;
                    }

                    _instance = instanceGO.AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Clears the cache so that a later read does not return the component being torn down.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        // release reference on exit
        _instance = null;
    }

    /// <summary>
    /// A null name leaves the parent unchanged. Otherwise the named root object is found, or
    /// created if missing, and becomes the parent.
    /// </summary>
    protected void SetParent(string parentGOName)
    {
        if (parentGOName != null)
        {
            GameObject parentGO = GameObject.Find(parentGOName);
            if (parentGO == null)
            {
                parentGO = new GameObject();
                parentGO.name = parentGOName;
            }
            transform.parent = parentGO.transform;
        }
    }
}
