// Stand-in for the Unity engine: what scene and asset loading would have filled in. A serialized reference field
// (public or [SerializeField], of an engine object type) left empty on a new script is filled with a blank placeholder;
// a serialized array, list or string left null is made empty, as deserialization leaves them. The scripts made as
// placeholders for a script's fields get engine placeholders only, no scripts (a script may refer to its own kind).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		static int s_Depth;

		internal static void Fill(Object o)
		{
			Type type = o.GetType();
			if (type.Assembly == typeof(Object).Assembly) return;
			GameObject owner = o is Component ? ((Component)o).gameObject : null;
			s_Depth++;
			try
			{
				foreach (FieldInfo f in Object.SerializedFields(type))
				{
					// A field hidden from the inspector is set by code only: the prefab leaves it empty.
					if (f.GetValue(o) != null || f.IsDefined(typeof(HideInInspector), true)) continue;
					Type ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					// (Unity does not serialize arrays of more than one dimension.)
					else if (ft.IsArray) v = ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) v = Activator.CreateInstance(ft);
					// Serialized plain classes (events, curves, [Serializable] data) exist once the scene is loaded.
					else if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && (ft.IsSerializable || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(ft)) && ft.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(ft);
					else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft != typeof(Object) && (s_Depth == 1 || ft.Assembly == typeof(Object).Assembly)) v = Make(ft, f.Name, owner);
					if (v != null) f.SetValue(o, v);
				}
			}
			finally { s_Depth--; }
		}

		static Object Make(Type type, string name, GameObject owner)
		{
			if (owner == null || !(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))) return Object.CreatePlaceholder(type, name);
			GameObject go = new GameObject(name, owner.m_InScene) { m_Placeholder = true };
			go.transform.SetParent(owner.transform, false);
			if (type == typeof(GameObject)) return go;
			if (type == typeof(Transform)) return go.transform;
			return go.GetComponent(type);
		}
	}
}
