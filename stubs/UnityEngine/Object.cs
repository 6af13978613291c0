// Stand-in for the Unity engine: Object, the base of every engine object (name, destroy, instantiate, find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal static readonly List<Object> s_PendingDestroy = new List<Object>();
		readonly int m_InstanceID = ++s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_Placeholder;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }
		public override int GetHashCode() { return m_InstanceID; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || other == null && m_Destroyed; }
		public override string ToString() { return m_Name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object x, Object y) { bool xn = IsNull(x), yn = IsNull(y); return xn || yn ? xn && yn : ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0f) { PlayerLoop.After(t, () => Destroy(obj)); return; }
			if (!s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored and the object is always destroyed at once; Unity
		/// refuses to destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.DestroyNow(); }
		internal virtual void DestroyNow() { m_Destroyed = true; }
		internal static void FlushDestroys()
		{
			while (s_PendingDestroy.Count > 0)
			{
				Object o = s_PendingDestroy[0];
				s_PendingDestroy.RemoveAt(0);
				if (!IsNull(o)) o.DestroyNow();
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Unity only accepts a root object, or a component on one, and warns otherwise; here
			// any child silently marks its whole root.
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, rotation, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			Object clone = Clone(original, parent, false);
			Transform t = TransformOf(clone);
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}
		public static Object Instantiate(Object original) { return Clone(original, null, false); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace); }

		static Transform TransformOf(Object o) { return o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null; }

		static Object Clone(Object original, Transform parent, bool worldStays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcGo == null)
			{
				// This is a shallow copy of every field, whereas Unity copies the serialized data.
				// Here arrays, lists and nested objects stay shared with the original, and fields
				// Unity does not serialize are copied too.
				Object copy = (Object)original.MemberwiseClone();
				typeof(Object).GetField("m_InstanceID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, ++s_NextId);
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			if (parent != null) root.transform.SetParent(parent, worldStays);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Value is Component && !(kv.Value is Transform)) CopyFields(kv.Key, kv.Value, map, 0);
			root.Activate();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.m_Placeholder = src.m_Placeholder;
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag; go.layer = src.layer;
			map[src] = go;
			Transform st = src.transform;
			if (st is RectTransform) go.ReplaceTransform(new RectTransform());
			go.transform.CopyLocal(st);
			map[st] = go.transform;
			foreach (Component c in src.m_Components)
				if (!(c is Transform)) map[c] = go.AddComponentRaw(c.GetType());
			for (int i = 0; i < st.childCount; i++)
			{
				GameObject child = CloneTree(st.GetChild(i).gameObject, map);
				child.transform.SetParent(go.transform, false);
			}
			return go;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) yield return f;
		}

		// The fields a clone takes: the serialized fields of game types, every field of the stand-in's own component kinds.
		static IEnumerable<FieldInfo> ClonedFields(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly == typeof(Object).Assembly ? !f.IsInitOnly : IsSerialized(f)) yield return f;
		}

		static readonly object s_Skip = new object();

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
			foreach (FieldInfo f in ClonedFields(src.GetType()))
			{
				object v = Remap(f.GetValue(src), map, depth);
				if (v != s_Skip) f.SetValue(dst, v);
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if (o != null) { Object r; return map.TryGetValue(o, out r) ? r : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) { object e = Remap(a.GetValue(i), map, depth); copy.SetValue(e == s_Skip ? a.GetValue(i) : e, i); }
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object r = Remap(e, map, depth); copy.Add(r == s_Skip ? e : r); }
				return copy;
			}
			if (depth < 8 && t.IsSerializable && !(v is Delegate) && t.Assembly != typeof(object).Assembly && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object copy = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsNotSerialized) { object r = Remap(f.GetValue(v), map, depth + 1); if (r != s_Skip) f.SetValue(copy, r); }
				return copy;
			}
			return s_Skip;
		}

		// An asset that is not there: a blank object of the asked type. A placeholder GameObject adds a component asked of it.
		public static Object CreatePlaceholder(Type type, string name)
		{
			Object o;
			if (type == typeof(Object) || type == typeof(GameObject)) o = new GameObject(name, false) { m_Placeholder = true };
			else if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, false) { m_Placeholder = true };
				o = go.GetComponent(type) ?? go.AddComponent(type);
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ScriptableObject.CreateInstance(type);
			else
			{
				try { o = (Object)Activator.CreateInstance(type, true); }
				catch (MissingMethodException) { o = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
			}
			if (o == null) return null;
			o.m_Placeholder = true;
			if (!(o is Component)) o.name = name ?? "";
			return o;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in GameObject.s_Scene.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) list.Add(go);
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) list.Add(c);
			}
			return list.ToArray();
		}
	}
}
