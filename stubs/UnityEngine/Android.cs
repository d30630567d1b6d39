// Stand-in for Unity's AndroidJavaClass and AndroidJavaObject: there is no Java VM. The one system
// call the game makes, android.os.SystemClock.elapsedRealtime, answers the machine's uptime in
// milliseconds; any other static call runs nothing and answers the type's default (0, false, null).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string javaClass;

		protected AndroidJavaObject(string className) { javaClass = className; }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			if (javaClass == "android.os.SystemClock" && methodName == "elapsedRealtime")
				return (ReturnType)Convert.ChangeType(Environment.TickCount64, typeof(ReturnType));
			return default(ReturnType);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
