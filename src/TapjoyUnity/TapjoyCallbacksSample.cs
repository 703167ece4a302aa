using UnityEngine;
using TapjoyUnity;

namespace TapjoyUnity
{
    /// <summary>
    /// TapjoyRuntimeCallbacks with a callback for a mediation partner.
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        // Fyber Mediation Implementation 
        public override string GetFyberUserId()
        {
            // Always reports an empty user ID to the mediation partner.
            return string.Empty;
        }
    }
}
