/*
 * Stores one ball motion clip as a scriptable asset: a position curve, a rotation curve and a list
 * of named, timed events, plus the shot-arc area used to pick it. Playback queries evaluate the
 * curves at a time or at a fraction of the duration. Shoot queries shift and turn the recorded
 * path so it starts at the real release point. Event lookups build on FindEvent and FindEventLast,
 * and the rebound, loose-ball and collision queries try event names in a fixed order. Most
 * instance methods first check a matching static Lua function, and the static Find overloads hand
 * selection to the game manager's animation container.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

namespace FB
{
	public class BallAnimation : ScriptableObject
	{
		/// <summary>
		/// Named marker on the clip timeline, in the same time units as the curve keys; the lookups
		/// below search for names such as RimCollision, GoalIn, GroundCollision,
		/// BackboardCollision, Rebound, Looseball and Alleyoop.
		/// </summary>
		[Serializable]
		public class Event
		{
			public float time;
			public string name;
		}

		/// <summary>
		/// Static, so every clip measures its shot arc from the same point.
		/// </summary>
		public static Vector3 shootArcCenter = new Vector3(0, 0, 12);

		/// <summary>
		/// Direction of the middle of the allowed arc in degrees; InsideShootArc accepts offsets
		/// within half of shootArcAngle on either side of it, so 360 admits every direction.
		/// </summary>
		[Range(-180, 180)]
		public float shootArcYaw = 0.0f;
		[Range(0, 360)]
		public float shootArcAngle = 360.0f;
		/// <summary>
		/// Together with the maximum below, this forms a ring of allowed flat distances from
		/// shootArcCenter; anything nearer than the minimum or farther than the maximum fails
		/// InsideShootArc.
		/// </summary>
		[Range(0, 30)]
		public float shootArcRadiusMin = 0.0f;
		[Range(0, 30)]
		public float shootArcRadiusMax = 20.0f;

		[Range(0, 100)]
		public float goalInPercentMin = 0.0f;
		[Range(0, 100)]
		public float goalInPercentMax = 100.0f;

		[Range(1, 50)]
		public int level = 1;

		/// <summary>
		/// 类型
		/// </summary>
		public BallBehaviour.Type type;

		/// <summary>
		/// 位置曲线
		/// </summary>
		public Vector3Curve posCurve = new Vector3Curve();

		/// <summary>
		/// 方向曲线
		/// </summary>
		public QuaternionCurve rotCurve = new QuaternionCurve();

		/// <summary>
		/// 事件
		/// </summary>
		public List<Event> events = new List<Event>();

		private const float TAP_LENGTH = 0.1f;
		private const float REBOUND_HEIGHT = 3.05f;

		/// <summary>
		/// 长度
		/// </summary>
		public float duration
		{
			get
			{
				// A zero value counts as not yet cached, so a clip whose curve has zero length
				// reads the curve again on each access.
				if (_duration == 0.0f)
				{
					_duration = posCurve.duration;
				}
				return _duration;
			}
		}

		/// <summary>
		/// 起点与重点的距离
		/// </summary>
		public float distance
		{
			get { return Vector3.Distance(startPosition.YZero(), posCurve.Evaluate(posCurve.duration).YZero()); }
		}

		/// <summary>
		/// 前板弹起的高度
		/// </summary>
		public float reboundHeight
		{
			// List.Find returns null when no event is named Rebound, so such an event must exist
			// first, for example by calling ReboundEvent.
			get { return posCurve.Evaluate(events.Find(x => x.name == "Rebound").time).y; }
		}

		public bool goalIn
		{
			// UpdateReboundEvent uses this to skip made shots, which get no rebound.
			get { return FindEvent("GoalIn") != null; }
		}

		/// <summary>
		/// 获得开始点位置
		/// </summary>
		public Vector3 startPosition
		{
			get 
			{ 
				return posCurve.Evaluate(0);
			}
		}

		/// <summary>
		/// 投篮弧线动画允许投篮的范围。
		/// </summary>
		/// <param name="pos">Position.</param>
		public bool InsideShootArc(Vector3 pos)
		{
			// Each hook below works the same way: a set hook gets this clip and the arguments, and
			// its first return value becomes the result; a set fix gets the same arguments, its
			// return is dropped, and the C# body still runs.
			if (m_Hook_InsideShootArc != null)
			{
				return Convert.ToBoolean(m_Hook_InsideShootArc.Call(new object[] { this, pos })[0]);
			}
			if (m_Fix_InsideShootArc != null)
			{
				m_Fix_InsideShootArc.Call(new object[] { this, pos });
			}
			// From here on only the flattened offset of pos from shootArcCenter counts, so the
			// shooter's height never decides the result.
			Vector3 vec = shootArcCenter.WorldToLocalPoint(180, pos).YZero();
			float distance = vec.magnitude;
			// Example: with a minimum of 0 and a maximum of 20, an offset of length 22 is rejected
			// before any angle is checked.
			if ((distance < shootArcRadiusMin) || (distance > shootArcRadiusMax))
			{
				return false;
			}
			Vector3 vecYaw = VectorEx.FromYaw(shootArcYaw);
			// Vector3.Angle returns 0 to 180 degrees, so the test is symmetric: yaw 0 and angle 90
			// accept offsets up to 45 degrees either side of the yaw direction.
			if (Vector3.Angle(vecYaw, vec) > shootArcAngle * 0.5f)
			{
				return false;
			}
			return true;
		}

		public Vector3 GetShootBallPosition(float time, Vector3 _startPosition)
		{
			if (m_Hook_GetShootBallPosition != null)
			{
				return (Vector3)m_Hook_GetShootBallPosition.Call(new object[] { this, time, _startPosition })[0];
			}
			if (m_Fix_GetShootBallPosition != null)
			{
				m_Fix_GetShootBallPosition.Call(new object[] { this, time, _startPosition });
			}
			// The recorded path is moved so it starts at _startPosition, and the offset then fades
			// out by the first collision, so the ball still meets the rim, goal or ground where
			// the clip recorded it.
			Vector3 pos = GetPosition(time);
			Vector3 offset = _startPosition - startPosition;
			// Cached in the instance field on first use, so later changes to events do not alter
			// it for this clip.
			if (collisionEvent == null)
			{
				collisionEvent = GetFirstCollisionEvent();
			}
			float collisionTime = 0.0f;
			if (collisionEvent != null)
			{
				collisionTime = collisionEvent.time;
			}
			// Example: an offset of length 2 with a collision at time 1.0 leaves an offset of
			// length 1 at time 0.5 and none from time 1.0 on.
			float timeLerp = Mathf.InverseLerp(0, collisionTime, time);
			// With no collision event, or one at time 0, there is no span to fade over, so
			// timeLerp is forced to 1 and the path plays exactly as recorded.
			if (collisionTime <= 0.0f)
			{
				timeLerp = 1.0f;
			}
			Vector3 offsetLerped = Vector3.Slerp(offset, Vector3.zero, timeLerp);
			// CHIPOUT clips keep the whole offset for their entire length instead of fading it.
			if (type == BallBehaviour.Type.CHIPOUT)
			{
				pos += offset;
			}
			else
			{
				pos += offsetLerped;
			}
			return pos;
		}

		/// <summary>
		/// 获取某一个时间的位置
		/// </summary>
		/// <returns>The position.</returns>
		/// <param name="time">Time.</param>
		public Vector3 GetPosition(float time)
		{
			if (m_Hook_GetPosition != null)
			{
				return (Vector3)m_Hook_GetPosition.Call(new object[] { this, time })[0];
			}
			if (m_Fix_GetPosition != null)
			{
				m_Fix_GetPosition.Call(new object[] { this, time });
			}
			return posCurve.Evaluate(time);
		}

		public Vector3 GetPositionByNormalized(float t)
		{
			if (m_Hook_GetPositionByNormalized != null)
			{
				return (Vector3)m_Hook_GetPositionByNormalized.Call(new object[] { this, t })[0];
			}
			if (m_Fix_GetPositionByNormalized != null)
			{
				m_Fix_GetPositionByNormalized.Call(new object[] { this, t });
			}
			// t is a fraction of duration: t 0.5 on a 2-second clip evaluates at 1 second, and
			// Mathf.Lerp clamps t to the 0..1 range.
			float time = Mathf.Lerp(0.0f, duration, t);
			return posCurve.Evaluate(time);
		}

		public Quaternion GetShootBallRotation(float time, Vector3 _startPosition, Vector3 rim)
		{
			if (m_Hook_GetShootBallRotation != null)
			{
				return (Quaternion)m_Hook_GetShootBallRotation.Call(new object[] { this, time, _startPosition, rim })[0];
			}
			if (m_Fix_GetShootBallRotation != null)
			{
				m_Fix_GetShootBallRotation.Call(new object[] { this, time, _startPosition, rim });
			}
			// Both start points are taken relative to the rim.
			Vector3 hand1 = startPosition - rim;
			Vector3 hand2 = _startPosition - rim;
			// The recorded rotation is turned about the vertical axis by the flat signed angle
			// between the two vectors, so a ball released from another side of the hoop spins the
			// same way relative to it.
			float rotAngle = VectorEx.SignedAngle(hand1.YZero(), hand2.YZero(), Vector3.up);
			return Quaternion.Euler(0, rotAngle, 0) * rotCurve.Evaluate(time);
		}

		public Quaternion GetRotationByNormalized(float t)
		{
			if (m_Hook_GetRotationByNormalized != null)
			{
				return (Quaternion)m_Hook_GetRotationByNormalized.Call(new object[] { this, t })[0];
			}
			if (m_Fix_GetRotationByNormalized != null)
			{
				m_Fix_GetRotationByNormalized.Call(new object[] { this, t });
			}
			float time = Mathf.Lerp(0.0f, duration, t);
			return rotCurve.Evaluate(time);
		}

		public Quaternion GetRotation(float time)
		{
			if (m_Hook_GetRotation != null)
			{
				return (Quaternion)m_Hook_GetRotation.Call(new object[] { this, time })[0];
			}
			if (m_Fix_GetRotation != null)
			{
				m_Fix_GetRotation.Call(new object[] { this, time });
			}
			return rotCurve.Evaluate(time);
		}

		/// <summary>
		/// 清除曲线信息
		/// </summary>
		public void ClearKeys()
		{
			if (m_Hook_ClearKeys != null)
			{
				m_Hook_ClearKeys.Call(new object[] { this });
				return;
			}
			if (m_Fix_ClearKeys != null)
			{
				m_Fix_ClearKeys.Call(new object[] { this });
			}
			// Both curves are cleared together so their keys stay paired, while events are left as
			// they are.
			posCurve.ClearKeys();
			rotCurve.ClearKeys();
		}

		/// <summary>
		/// 添加一帧动画信息
		/// </summary>
		/// <returns>The key.</returns>
		/// <param name="time">Time.</param>
		/// <param name="t">T.</param>
		public int AddKey(float time, Transform t)
		{
			if (m_Hook_AddKey != null)
			{
				return Convert.ToInt32(m_Hook_AddKey.Call(new object[] { this, time, t })[0]);
			}
			if (m_Fix_AddKey != null)
			{
				m_Fix_AddKey.Call(new object[] { this, time, t });
			}
			// Position and rotation keys go in at the same time so the two curves keep matching
			// key times; the returned index comes from the rotation curve.
			posCurve.AddKey(time, t.localPosition);
			return rotCurve.AddKey(time, t.localRotation);
		}

		/// <summary>
		/// 添加一帧动画的角色动态帧
		/// </summary>
		public int AddKey(float time, Vector3 pos, Quaternion rot)
		{
			if (m_Hook_AddKey_1 != null)
			{
				return Convert.ToInt32(m_Hook_AddKey_1.Call(new object[] { this, time, pos, rot })[0]);
			}
			if (m_Fix_AddKey_1 != null)
			{
				m_Fix_AddKey_1.Call(new object[] { this, time, pos, rot });
			}
			posCurve.AddKey(time, pos);
			return rotCurve.AddKey(time, rot);
		}

		/// <summary>
		/// 添加一个特性动画事件
		/// </summary>
		/// <param name="_time">事件时间</param>
		/// <param name="_name">事件名称</param>
		public void AddEvent(float _time, string _name)
		{
			if (m_Hook_AddEvent != null)
			{
				m_Hook_AddEvent.Call(new object[] { this, _time, _name });
				return;
			}
			if (m_Fix_AddEvent != null)
			{
				m_Fix_AddEvent.Call(new object[] { this, _time, _name });
			}
			// The event is appended without sorting, and FindEvent returns the first match in list
			// order, so call SortEventsByTime after adding events out of time order.
			events.Add(new Event() { name = _name, time = _time });
		}

		/// <summary>
		/// 寻找某一个事件
		/// </summary>
		/// <returns>The event.</returns>
		/// <param name="evtName">Evt name.</param>
		public Event FindEvent(string evtName)
		{
			if (m_Hook_FindEvent != null)
			{
				return m_Hook_FindEvent.Call(new object[] { this, evtName })[0] as Event;
			}
			if (m_Fix_FindEvent != null)
			{
				m_Fix_FindEvent.Call(new object[] { this, evtName });
			}
			// Linear scan in list order: with duplicate names the earliest-listed event wins,
			// whereas FindEventLast returns the latest-listed one.
			for (int i = 0; i < events.Count; i++)
			{
				Event evt = events[i];
				if (evt.name == evtName)
				{
					return evt;
				}
			}
			return null;
		}

		public Event FindEventLast(string evtName)
		{
			if (m_Hook_FindEventLast != null)
			{
				return m_Hook_FindEventLast.Call(new object[] { this, evtName })[0] as Event;
			}
			if (m_Fix_FindEventLast != null)
			{
				m_Fix_FindEventLast.Call(new object[] { this, evtName });
			}
			return events.FindLast(x => x.name == evtName);
		}

		/// <summary>
		/// 是否是传球动画
		/// </summary>
		private bool isPass
		{
			get
			{
				// These six pass types make UpdateReboundEvent and GetLooseballEvent return null.
				return type == BallBehaviour.Type.PASS_ALLEYOOP
				|| type == BallBehaviour.Type.PASS_BASEBALL
				|| type == BallBehaviour.Type.PASS_BOUND
				|| type == BallBehaviour.Type.PASS_CHEST
				|| type == BallBehaviour.Type.PASS_OVERHEAD
				|| type == BallBehaviour.Type.PASS_SHORT;
			}
		}

		public Event UpdateReboundEvent()
		{
			if (m_Hook_UpdateReboundEvent != null)
			{
				return m_Hook_UpdateReboundEvent.Call(new object[] { this })[0] as Event;
			}
			if (m_Fix_UpdateReboundEvent != null)
			{
				m_Fix_UpdateReboundEvent.Call(new object[] { this });
			}
			// Passes and made shots get no rebound event.
			if (isPass)
				return null;
			if (goalIn)
				return null;

			// Earlier Rebound events are removed so that after the add the list holds just the one
			// built here.
			events.RemoveAll(x => x.name == "Rebound");
			Event rebound = null;

			// The peak search starts at the last rim collision, or at time 0 when there is none.
			Event evtLast = FindEventLast("RimCollision");
			float time = evtLast != null ? evtLast.time : 0.0f;

			// find key index
			Vector3[] vecs = posCurve.GetKeyValues();
			float[] keys = posCurve.GetKeyTimes();

			int n = vecs.Length;
			int index = 0;
			int index2 = 0;
			float max = 0.0f;
			// Finds the first key at or after that time; if every key is earlier, index stays 0
			// and the whole curve is searched.
			for (int i = 0; i < n; i++)
			{
				if (keys[i] < time)
					continue;

				index = i;
				break;
			}
			// Only heights above 0 count, and ties keep the earlier key. Example: key heights 1,
			// 4, 3 from index on put index2 at the key with height 4.
			for (int i = index; i < n; i++)
			{
				if (vecs[i].y > max)
				{
					index2 = i;
					max = vecs[i].y;
				}
			}

			// The rebound is timed at the key just after the highest point.
			rebound = new Event() { name = "Rebound", time = keys[index2 + 1] };
			events.Add(rebound);

			// 重新排序
			SortEventsByTime();
			return rebound;
		}

		public void SortEventsByTime()
		{
			if (m_Hook_SortEventsByTime != null)
			{
				m_Hook_SortEventsByTime.Call(new object[] { this });
				return;
			}
			if (m_Fix_SortEventsByTime != null)
			{
				m_Fix_SortEventsByTime.Call(new object[] { this });
			}
			// 重新排序
			events.Sort((Event x, Event y) =>
			{
				// Events at time 0 sort before all others and compare equal among themselves; the
				// rest sort by ascending time.
				if (x.time == 0.0f && y.time == 0.0f)
				{
					return 0;
				}
				else if (x.time == 0.0f)
				{
					return -1;
				}
				else if (y.time == 0.0f)
				{
					return 1;
				}
				return x.time.CompareTo(y.time);
			});
		}

		/// <summary>
		/// 寻找反弹事件
		/// </summary>
		/// <returns>The event.</returns>
		public Event ReboundEvent()
		{
			if (m_Hook_ReboundEvent != null)
			{
				return m_Hook_ReboundEvent.Call(new object[] { this })[0] as Event;
			}
			if (m_Fix_ReboundEvent != null)
			{
				m_Fix_ReboundEvent.Call(new object[] { this });
			}
			// The rebound event is built only when the clip has none; for passes and made shots
			// UpdateReboundEvent gives null, so this returns null too.
			Event evt = FindEvent("Rebound");
			if (evt == null)
			{
				evt = UpdateReboundEvent();
			}
			return evt;
		}

		/// <summary>
		/// 获取最晚球出去的动作的时间点
		/// </summary>
		/// <returns>The looseball event.</returns>
		public Event GetLooseballEvent()
		{
			if (m_Hook_GetLooseballEvent != null)
			{
				return m_Hook_GetLooseballEvent.Call(new object[] { this })[0] as Event;
			}
			if (m_Fix_GetLooseballEvent != null)
			{
				m_Fix_GetLooseballEvent.Call(new object[] { this });
			}
			// 传球不算
			if (isPass)
				return null;

			// Fallback order: last Looseball, first GoalIn, last RimCollision, then first
			// GroundCollision; null when the clip has none of them.
			Event evt = FindEventLast("Looseball");
			if (evt == null)
			{
				evt = FindEvent("GoalIn");
			}
			if (evt == null)
			{
				evt = FindEventLast("RimCollision");
			}
			if (evt == null)
			{
				evt = FindEvent("GroundCollision");
			}
			return evt;
		}

		/// <summary>
		/// 获取第一个碰撞点的时间点
		/// </summary>
		/// <returns>The RimC ollision event.</returns>
		public Event GetFirstCollisionEvent()
		{
			if (m_Hook_GetFirstCollisionEvent != null)
			{
				return m_Hook_GetFirstCollisionEvent.Call(new object[] { this })[0] as Event;
			}
			if (m_Fix_GetFirstCollisionEvent != null)
			{
				m_Fix_GetFirstCollisionEvent.Call(new object[] { this });
			}
			// Order: first RimCollision, then GoalIn, then GroundCollision; unlike
			// GetParabolaCollisionEvent, backboard hits are not considered.
			Event evt = FindEvent("RimCollision");
			if (evt == null)
			{
				evt = FindEvent("GoalIn");
			}
			if (evt == null)
			{
				evt = FindEvent("GroundCollision");
			}
			return evt;
		}

		/// <summary>
		/// 获取第一个碰撞点的时间点Parabola用
		/// </summary>
		/// <returns>The RimC ollision event.</returns>
		public Event GetParabolaCollisionEvent()
		{
			if (m_Hook_GetParabolaCollisionEvent != null)
			{
				return m_Hook_GetParabolaCollisionEvent.Call(new object[] { this })[0] as Event;
			}
			if (m_Fix_GetParabolaCollisionEvent != null)
			{
				m_Fix_GetParabolaCollisionEvent.Call(new object[] { this });
			}
			// Takes the first of each of the four collision kinds and keeps the one with the
			// earliest time among those present; a strict less-than keeps the earlier array entry
			// on ties. Example: backboard at 0.9 and rim at 0.7 gives the rim event.
			Event[] evts = new Event[] { 
				FindEvent("BackboardCollision"), 
				FindEvent("RimCollision"),
				FindEvent("GoalIn"), 
				FindEvent("GroundCollision")
			};

			Event evt = FindEvent("BackboardCollision");
			for (int i = 0; i < 4; i++)
			{
				if (evts[i] == null)
					continue;

				if (evt == null)
					evt = evts[i];
				else if (evts[i].time < evt.time)
					evt = evts[i];
			}

			return evt;
		}

		/// <summary>
		/// 获取最后松球位置
		/// </summary>
		/// <returns>The loose ball position.</returns>
		public Vector3 GetLooseBallPosition()
		{
			if (m_Hook_GetLooseBallPosition != null)
			{
				return (Vector3)m_Hook_GetLooseBallPosition.Call(new object[] { this })[0];
			}
			if (m_Fix_GetLooseBallPosition != null)
			{
				m_Fix_GetLooseBallPosition.Call(new object[] { this });
			}
			// With no loose-ball event the time is 0, so the result is the start of the path.
			float time = GetLooseBallTime();
			return posCurve.Evaluate(time);
		}

		public float GetLooseBallTime()
		{
			if (m_Hook_GetLooseBallTime != null)
			{
				return Convert.ToSingle(m_Hook_GetLooseBallTime.Call(new object[] { this })[0]);
			}
			if (m_Fix_GetLooseBallTime != null)
			{
				m_Fix_GetLooseBallTime.Call(new object[] { this });
			}
			// Passes return 0 here because GetLooseballEvent gives null for them.
			var looseEvent = GetLooseballEvent();
			if (looseEvent == null)
				return 0.0f;
			return looseEvent.time;
		}

		public Vector3[] GetKeyValues()
		{
			if (m_Hook_GetKeyValues != null)
			{
				return (Vector3[])m_Hook_GetKeyValues.Call(new object[] { this })[0];
			}
			if (m_Fix_GetKeyValues != null)
			{
				m_Fix_GetKeyValues.Call(new object[] { this });
			}
			return posCurve.GetKeyValues();
		}

		public float[] GetKeyTime()
		{
			if (m_Hook_GetKeyTime != null)
			{
				return (float[])m_Hook_GetKeyTime.Call(new object[] { this })[0];
			}
			if (m_Fix_GetKeyTime != null)
			{
				m_Fix_GetKeyTime.Call(new object[] { this });
			}
			return posCurve.GetKeyTimes();
		}

		/// <summary>
		/// 获取篮筐碰撞时间
		/// </summary>
		/// <returns>The rim collision time.</returns>
		public float GetLastRimCollisionTime()
		{
			if (m_Hook_GetLastRimCollisionTime != null)
			{
				return Convert.ToSingle(m_Hook_GetLastRimCollisionTime.Call(new object[] { this })[0]);
			}
			if (m_Fix_GetLastRimCollisionTime != null)
			{
				m_Fix_GetLastRimCollisionTime.Call(new object[] { this });
			}
			// Uses FindEvent, so with several rim collisions the earliest-listed one is returned;
			// 0 when there is none.
			var rimCollision = FindEvent("RimCollision");
			if (rimCollision == null)
				return 0.0f;
			return rimCollision.time;
		}

		/// <summary>
		/// 被动技Alleyoop触发球进玩家一侧框
		/// </summary>
		/// <returns>The alleyoop event time.</returns>
		public float GetAlleyoopEventTime()
		{
			if (m_Hook_GetAlleyoopEventTime != null)
			{
				return Convert.ToSingle(m_Hook_GetAlleyoopEventTime.Call(new object[] { this })[0]);
			}
			if (m_Fix_GetAlleyoopEventTime != null)
			{
				m_Fix_GetAlleyoopEventTime.Call(new object[] { this });
			}
			// Returns 0 when the clip has no Alleyoop event.
			var alleyoop = FindEvent("Alleyoop");
			if (alleyoop == null)
				return 0.0f;
			return alleyoop.time;
		}

		/// <summary>
		/// 寻找上动画
		/// </summary>
		/// <returns>The shoot animation.</returns>
		/// <param name="name">Name of Animation.</param>
		public static BallAnimation Find(string name)
		{
			if (m_Hook_Find != null)
			{
				return m_Hook_Find.Call(new object[] { name })[0] as BallAnimation;
			}
			if (m_Fix_Find != null)
			{
				m_Fix_Find.Call(new object[] { name });
			}
			// The name lookup itself happens in the game manager's animation container.
			return GameManager.Instance.animationContainer.FindBallAnim(name);
		}

		public static BallAnimation Find(Vector3 position, bool goalIn, BallBehaviour.Type type)
		{
			return GameManager.Instance.animationContainer.FindBallAnim(position, goalIn, type);
		}

		public static BallAnimation Find(BallBehaviour.Type type)
		{
			return GameManager.Instance.animationContainer.FindBallAnim(type);
		}

		public static BallAnimation Find(BallBehaviour.Type type, uint level)
		{
			return GameManager.Instance.animationContainer.FindBallAnim(type, level);
		}

		/// <summary>
		/// When grouping is on, shoot, near-shot and alley-oop pass types are chosen by start
		/// position, goal-in flag and type alone, and level and goalInPercent are ignored.
		/// </summary>
		public static BallAnimation Find(BallBehaviour.Type type, uint level, Vector3 startPos, bool goalIn, float goalInPercent)
		{
			// 如果开启动画分组
			if (GameManager.Instance.isBallAnimationGrouped)
			{
				if (type == BallBehaviour.Type.SHOOT || type == BallBehaviour.Type.NEAR_SHOT || type == BallBehaviour.Type.PASS_ALLEYOOP)
				{
					return BallAnimation.Find(startPos, goalIn, type);
				}
			}
			return GameManager.Instance.animationContainer.FindBallAnim(type, level, startPos, goalIn, goalInPercent);
		}

		public static BallAnimation PassBallFind(BallBehaviour.Type type, float curDistance)
		{
			return GameManager.Instance.animationContainer.FindPassBallAnim(type, curDistance);
		}

		/// <summary>
		/// These NonSerialized runtime values are not saved with the asset; they are filled in at
		/// run time.
		/// </summary>
		[NonSerialized]
		public float velocity; // 速度
		[NonSerialized]
		public float velocity2; // 反弹后球的速度
		/// <summary>
		/// Zero means not yet read from posCurve; see duration.
		/// </summary>
		private float _duration; // 这段完整动画的长度
		/// <summary>
		/// Set by the first GetShootBallPosition call and kept for the life of this instance.
		/// </summary>
		private Event collisionEvent;

		[NonSerialized]
		public Quaternion rotation = Quaternion.identity;
		[NonSerialized]
		public Vector3 torque = Vector3.zero;
		[NonSerialized]
		public Quaternion rotation2 = Quaternion.identity;
		[NonSerialized]
		public Vector3 torque2 = Vector3.zero;

		[HeaderAttribute("Group")]
		public Stage.GroupStruct[] group = new Stage.GroupStruct[1];
		
		/// <summary>
		/// Static Lua replacements shared by all clips, one per method; while one is null, the C#
		/// body runs.
		/// </summary>
		private static LuaFunction m_Hook_InsideShootArc = null;
		private static LuaFunction m_Hook_GetShootBallPosition = null;
		private static LuaFunction m_Hook_GetPosition = null;
		private static LuaFunction m_Hook_GetPositionByNormalized = null;
		private static LuaFunction m_Hook_GetShootBallRotation = null;
		private static LuaFunction m_Hook_GetRotationByNormalized = null;
		private static LuaFunction m_Hook_GetRotation = null;
		private static LuaFunction m_Hook_ClearKeys = null;
		private static LuaFunction m_Hook_AddKey = null;
		private static LuaFunction m_Hook_AddKey_1 = null;
		private static LuaFunction m_Hook_AddEvent = null;
		private static LuaFunction m_Hook_FindEvent = null;
		private static LuaFunction m_Hook_FindEventLast = null;
		private static LuaFunction m_Hook_UpdateReboundEvent = null;
		private static LuaFunction m_Hook_SortEventsByTime = null;
		private static LuaFunction m_Hook_ReboundEvent = null;
		private static LuaFunction m_Hook_GetLooseballEvent = null;
		private static LuaFunction m_Hook_GetFirstCollisionEvent = null;
		private static LuaFunction m_Hook_GetParabolaCollisionEvent = null;
		private static LuaFunction m_Hook_GetLooseBallPosition = null;
		private static LuaFunction m_Hook_GetLooseBallTime = null;
		private static LuaFunction m_Hook_GetKeyValues = null;
		private static LuaFunction m_Hook_GetKeyTime = null;
		private static LuaFunction m_Hook_GetLastRimCollisionTime = null;
		private static LuaFunction m_Hook_GetAlleyoopEventTime = null;
		private static LuaFunction m_Hook_Find = null;

		/// <summary>
		/// Static Lua functions called before the C# body of the matching method; their return
		/// values are ignored.
		/// </summary>
		private static LuaFunction m_Fix_InsideShootArc = null;
		private static LuaFunction m_Fix_GetShootBallPosition = null;
		private static LuaFunction m_Fix_GetPosition = null;
		private static LuaFunction m_Fix_GetPositionByNormalized = null;
		private static LuaFunction m_Fix_GetShootBallRotation = null;
		private static LuaFunction m_Fix_GetRotationByNormalized = null;
		private static LuaFunction m_Fix_GetRotation = null;
		private static LuaFunction m_Fix_ClearKeys = null;
		private static LuaFunction m_Fix_AddKey = null;
		private static LuaFunction m_Fix_AddKey_1 = null;
		private static LuaFunction m_Fix_AddEvent = null;
		private static LuaFunction m_Fix_FindEvent = null;
		private static LuaFunction m_Fix_FindEventLast = null;
		private static LuaFunction m_Fix_UpdateReboundEvent = null;
		private static LuaFunction m_Fix_SortEventsByTime = null;
		private static LuaFunction m_Fix_ReboundEvent = null;
		private static LuaFunction m_Fix_GetLooseballEvent = null;
		private static LuaFunction m_Fix_GetFirstCollisionEvent = null;
		private static LuaFunction m_Fix_GetParabolaCollisionEvent = null;
		private static LuaFunction m_Fix_GetLooseBallPosition = null;
		private static LuaFunction m_Fix_GetLooseBallTime = null;
		private static LuaFunction m_Fix_GetKeyValues = null;
		private static LuaFunction m_Fix_GetKeyTime = null;
		private static LuaFunction m_Fix_GetLastRimCollisionTime = null;
		private static LuaFunction m_Fix_GetAlleyoopEventTime = null;
		private static LuaFunction m_Fix_Find = null;
	}
}
