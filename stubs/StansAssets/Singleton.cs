// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton<T>: a MonoBehaviour made on first use, on an object named after its type.
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		// Not cleared by the engine's Reset (a generic type), but the object it holds is destroyed then, so it reads as null and is made again.
		static T sInstance;

		public static T Instance
		{
			get
			{
				if (sInstance == null)
				{
					sInstance = (T)FindObjectOfType(typeof(T));
					if (sInstance == null) sInstance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return sInstance;
			}
		}
	}
}
