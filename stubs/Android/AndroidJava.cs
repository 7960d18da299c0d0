// Stand-in for the engine's Android Java bridge: there is no Java here, so each call is logged and answers its type's default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Log(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + className + "." + fieldName);
			return default(T);
		}

		public void Dispose()
		{
		}

		void Log(string methodName, object[] args)
		{
			Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
