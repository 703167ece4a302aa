// Stand-in for the TouchScript namespaces, which the scripts only name in using lines: one type each so that the namespaces exist.
namespace TouchScript
{
	public static class TouchScriptStandIn
	{
	}
}

namespace TouchScript.Gestures
{
	public static class TouchScriptGesturesStandIn
	{
	}
}
