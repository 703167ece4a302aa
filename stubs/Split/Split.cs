// Stand-in for the Split and Split_Unicode namespaces, which the scripts only name in using lines: one type each so that the namespaces exist.
namespace Split
{
	public static class SplitStandIn
	{
	}
}

namespace Split_Unicode
{
	public static class SplitUnicodeStandIn
	{
	}
}
