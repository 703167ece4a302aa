// Stand-in for the Tapjoy Unity plugin: the callbacks base class and the Android binding, which only logs its install.
using UnityEngine;

namespace TapjoyUnity
{
	public abstract class TapjoyRuntimeCallbacks
	{
		public abstract string GetFyberUserId();
	}
}

namespace TapjoyUnity.Internal
{
	public static class ApiBindingAndroid
	{
		public static void Install()
		{
			Debug.Log("TapjoyUnity.Internal.ApiBindingAndroid.Install");
		}
	}
}
