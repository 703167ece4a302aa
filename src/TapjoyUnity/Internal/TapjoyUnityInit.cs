using TapjoyUnity.Internal;
using UnityEngine;

namespace TapjoyUnity.Internal
{
    /// <summary>
    /// Installs the Tapjoy Android API binding when this component wakes up.
    /// </summary>
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// Runs in Awake so the binding is installed before Start callbacks use Tapjoy.
        /// </summary>
        void Awake()
        {
            ApiBindingAndroid.Install();
        }
    }
}
