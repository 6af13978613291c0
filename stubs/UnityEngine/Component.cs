// Stand-in for the Unity engine: Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		internal override string GetName() { return m_GameObject != null ? m_GameObject.name : base.GetName(); }
		internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }

		internal override void DestroyNow()
		{
			// Destroying the Transform here destroys its whole GameObject, while Unity refuses to
			// destroy a Transform and logs an error asking for the GameObject to be destroyed
			// instead.
			if (this is Transform) { m_GameObject.DestroyNow(); return; }
			DestroyComponent(m_GameObject.activeInHierarchy);
		}
		// live: the component's object was active, so its behaviour hears OnDisable.
		internal virtual void DestroyComponent(bool live)
		{
			m_Destroyed = true;
			if (!(this is Transform)) m_GameObject.m_Components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awake, m_OnEnabled;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (!m_Awake) return;
				if (value && m_GameObject.activeInHierarchy) Wake(); else if (!value) Sleep();
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }

		// Called when the behaviour becomes live: Awake the first time, then OnEnable when enabled.
		internal void Wake()
		{
			if (!m_Awake) { m_Awake = true; OnAwake(); if (m_Destroyed) return; }
			if (m_Enabled && !m_OnEnabled && m_GameObject.activeInHierarchy) { m_OnEnabled = true; OnEnabled(); }
		}
		internal void Sleep()
		{
			if (m_OnEnabled) { m_OnEnabled = false; OnDisabled(); }
		}
		internal virtual void OnAwake() { }
		internal virtual void OnEnabled() { }
		internal virtual void OnDisabled() { }
		internal virtual void OnDestroyed() { }

		internal override void DestroyComponent(bool live)
		{
			Sleep();
			if (m_Awake) OnDestroyed();
			base.DestroyComponent(live);
		}
	}
}
