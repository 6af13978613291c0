/*
 * Tells whether a 2D collider is under a touch or under the left mouse button, using
 * Physics2D.OverlapPoint at the raw screen position. Each method first checks a static Lua
 * function. A Hook function replaces the method and supplies its result from Lua's return values.
 * A Fix function is called first, and then the C# logic still runs.
 */
using System;
using LuaInterface;
using UnityEngine;

namespace FB
{
	public static class InputEx
	{
		private static LuaFunction m_Fix_IsTouched;

		private static LuaFunction m_Hook_IsTouchedBegan;

		private static LuaFunction m_Fix_IsTouchedBegan;

		private static LuaFunction m_Hook_IsTouched_1;

		private static LuaFunction m_Fix_IsTouched_1;

		/// <summary>
		/// Returns at the first touch whose point hits exactly coll, and only then writes pos.
		/// OverlapPoint returns a single collider, so another collider at the same point makes this
		/// test false.
		/// </summary>
		public static bool IsTouched(Collider2D coll, ref Vector2 pos)
		{
			if (m_Hook_IsTouched != null)
			{
				// The hook must return the result first (converted to bool) and a Vector2 second,
				// which is written to pos.
				object[] array = m_Hook_IsTouched.Call(coll);
				pos = (Vector2)array[1];
				return Convert.ToBoolean(array[0]);
			}
			if (m_Fix_IsTouched != null)
			{
				m_Fix_IsTouched.Call(coll);
			}
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (coll == Physics2D.OverlapPoint(touch.position))
				{
					pos = touch.position;
					return true;
				}
			}
			if (Input.GetMouseButton(0) && coll == Physics2D.OverlapPoint(Input.mousePosition))
			{
				pos = Input.mousePosition;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only touches in the Began phase, or a left click pressed this frame, count here.
		/// </summary>
		public static bool IsTouchedBegan(Collider2D collider, ref Vector2 pos)
		{
			if (m_Hook_IsTouchedBegan != null)
			{
				object[] array = m_Hook_IsTouchedBegan.Call(collider);
				pos = (Vector2)array[1];
				return Convert.ToBoolean(array[0]);
			}
			if (m_Fix_IsTouchedBegan != null)
			{
				m_Fix_IsTouchedBegan.Call(collider);
			}
			Touch[] touches = Input.touches;
			foreach (Touch touch in touches)
			{
				if (touch.phase == TouchPhase.Began && collider == Physics2D.OverlapPoint(touch.position))
				{
					pos = touch.position;
					return true;
				}
			}
			if (Input.GetMouseButtonDown(0) && collider == Physics2D.OverlapPoint(Input.mousePosition))
			{
				pos = Input.mousePosition;
				return true;
			}
			return false;
		}

		/// <summary>
		/// This hook returns only the bool. Otherwise the call falls through to the two-argument
		/// overload, which runs its own hook and fix checks.
		/// </summary>
		public static bool IsTouched(Collider2D coll)
		{
			if (m_Hook_IsTouched_1 != null)
			{
				return Convert.ToBoolean(m_Hook_IsTouched_1.Call(coll)[0]);
			}
			if (m_Fix_IsTouched_1 != null)
			{
				m_Fix_IsTouched_1.Call(coll);
			}
			Vector2 pos = Vector3.zero;
			return IsTouched(coll, ref pos);
		}

		private static LuaFunction m_Hook_IsTouched = null;
	}
}
