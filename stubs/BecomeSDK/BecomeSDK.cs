// Stand-in for the Become SDK's namespace BecomeSDK, which the scripts only name in using lines: one type so that the namespace exists.
namespace BecomeSDK
{
	public static class BecomeSDKStandIn
	{
	}
}
