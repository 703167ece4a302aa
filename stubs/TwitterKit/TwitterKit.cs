// Stand-in for TwitterKit.Unity: the session and error types that the scripts' (unsubscribed) handlers take.
namespace TwitterKit.Unity
{
	public class TwitterSession
	{
		public long id;
	}

	public class ApiError
	{
		public int code;
		public string message;
	}
}
