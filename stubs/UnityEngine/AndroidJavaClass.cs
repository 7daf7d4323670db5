// Stand-in for Unity's Java bridge and the game-center SDK behind it (a Java library that can't be
// had here): each call is logged as "<class>.<method>(arguments)"; what it would return is default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Dispose ()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		string className;

		public AndroidJavaClass (string className)
		{
			this.className = className;
		}

		public void CallStatic (string methodName, params object[] args)
		{
			Debug.Log (className + "." + methodName + "(" + string.Join (", ", args) + ")");
		}

		public T CallStatic<T> (string methodName, params object[] args)
		{
			CallStatic (methodName, args);
			return default (T);
		}

		public T GetStatic<T> (string fieldName)
		{
			return default (T);
		}
	}
}
