// Stand-in for Stan's Assets' SA.Common.Models.Result: the outcome of a plugin call.
namespace SA.Common.Models
{
	public class Result
	{
		public Result(bool isSucceeded)
		{
			IsSucceeded = isSucceeded;
		}

		public bool IsSucceeded { get; private set; }
	}
}
