// Stand-in for the Unity engine: ScriptableObject, a data object outside the scene.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			Placeholders.Fill(o);
			// Exceptions from Awake or OnEnable propagate out of here, wrapped by reflection;
			// Unity logs them instead.
			MonoInvoke(o, "Awake");
			MonoInvoke(o, "OnEnable");
			return o;
		}
		static void MonoInvoke(ScriptableObject o, string name)
		{
			System.Reflection.MethodInfo m = o.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(o, null);
		}
	}
}
