using UnityEngine;

public class BecomeSettings : MonoBehaviour
{
    public static BecomeDataSettings Instance
    {
        get
        {
#if UNITY_ANDROID
            return BecomeAOSSettings.Instance;
#elif UNITY_IOS
            return BecomeIOSSettings.Instance;
#else
            return BecomeAOSSettings.Instance;
#endif
        }
    }
}
