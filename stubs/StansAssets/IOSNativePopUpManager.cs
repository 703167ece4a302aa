// Stand-in for Stan's Assets' IOSNativePopUpManager: closing the native alert only logs.
using UnityEngine;

public static class IOSNativePopUpManager
{
	public static void dismissCurrentAlert()
	{
		Debug.Log("IOSNativePopUpManager.dismissCurrentAlert");
	}
}
