// Stand-in for the Unity engine: the Java bridge of Android builds. No Android is here: no Java class is reached,
// calls do nothing and answer the default value, but for a device plugin's Vibrate(activity, pattern), which says
// that the device vibrated.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;
		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args)
		{
			if (methodName == "Vibrate" && args.Length > 0 && args[args.Length - 1] is long[])
				Debug.Log("device: vibrates (pattern " + string.Join(",", (long[])args[args.Length - 1]) + " ms)");
		}
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
		public override string ToString() { return m_ClassName; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

}
