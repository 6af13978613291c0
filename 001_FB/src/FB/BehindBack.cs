/*
 * Runs a behind-the-back dribble move. It first picks a dribble side: away from the nearest
 * marking defender, or, if nobody marks, from where the character stands relative to the rim and
 * the ball's base position. It then writes a stationary state facing the rim and broadcasts it.
 * ProcessMultiBehaviour stops running coroutines and calls StartBehindBack, which notifies with
 * true and also sends the state immediately. ProcessSingleBehaviour fills a similar state and
 * notifies with false. When the animation ends, control passes to the Dribble behaviour. Each
 * method except charBehavID first checks a static Lua Hook that replaces its body, then a Lua Fix
 * that runs before the C# body.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FB
{
	//////////////////////////////////////////////////
	// Class : ボールを背中の後ろへ動かすバックビハインド
	//////////////////////////////////////////////////
	public class BehindBack : CharacterBehaviour
	{
		/// <summary>
		/// Lua function slots, one Hook and one Fix per method. A non-null Hook is called in place
		/// of the method and the method returns at once. A non-null Fix is called first and the C#
		/// body still runs. While both are null, only the C# code runs.
		/// </summary>
		private static LuaInterface.LuaFunction m_Fix_StartBehindBack = null;
		private static LuaInterface.LuaFunction m_Hook_OnAnimEnd = null;
		private static LuaInterface.LuaFunction m_Fix_OnAnimEnd = null;
		private static LuaInterface.LuaFunction m_Hook_OnCharacterCollision = null;
		private static LuaInterface.LuaFunction m_Fix_OnCharacterCollision = null;
		private static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_CanBehaviour = null;
		private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour = null;
		private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour = null;
		private static LuaInterface.LuaFunction m_Hook_StartBehindBack = null;

        // override：FB ビヘイビア ID取得 ＝ バックビハインド
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.BehindBack; } }

		// Left Right Dribble
		private bool bLeftDribble = true;

		//----------------------------------------------
		// FB スキル発動
		//----------------------------------------------
		private void StartBehindBack()
		{
			// A Hook skips all side selection and state setup, so the Lua function must do both
			// itself.
			if (m_Hook_StartBehindBack != null)
			{
				m_Hook_StartBehindBack.Call(this);
				return;
			}
			if (m_Fix_StartBehindBack != null)
			{
				m_Fix_StartBehindBack.Call(this);
			}

			// フリー状態として現在位置を取得
			Vector3 idlePosition = transform.position;

			// ゴールへの方向取得
			Vector3 ToRimDirect = rim.position - idlePosition;

			// bLeftDribble is reset here and then overwritten by exactly one of the two branches
			// below. Marking characters are looked up along the line from the character to the
			// rim, within the global interfere angle and radius.
			bLeftDribble = true;
			List<Character> markingCharacters = character.stat.GetMarkingCharacters(character.position, rim.position, this.stat.global.interfereAngle, this.stat.global.interfereRadius);

			if (markingCharacters.Count > 0)
			{
				Character markcharacter = null;
				// Linear scan for the closest marker. Because the comparison is strict, an equal
				// distance keeps the earlier entry.
				foreach (Character s in markingCharacters)
				{
					if (null == markcharacter)
						markcharacter = s;
					else if (Vector3.Distance(character.position, s.position) < Vector3.Distance(character.position, markcharacter.position))
						markcharacter = s;
				}
				// The side reported for the nearest marker is negated, so the dribble goes to the
				// side opposite the one GetTargetLeft reports for that defender.
				bLeftDribble = !character.stat.GetTargetLeft(character.position, rim.position, markcharacter.position);
			}
			else
			{
				// With no marker, the arguments change: rim position, ball base position, then the
				// character's own position.
				bLeftDribble = character.stat.GetTargetLeft(rim.position, Singleton<GameManager>.Instance.BaseBallPositon, character.position);
			}

			// 状態
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			// Position is flattened to y = 0, yaw points at the rim, and both velocities are zero,
			// so the character plays the move in place.
			state.position = (Vec3)VectorEx.YZero(idlePosition);
			state.yaw = VectorEx.Yaw(rim.position - idlePosition);
			state.targetVelocity = (Vec3)Vector3.zero;
			state.velocity = (Vec3)Vector3.zero;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.collision = true;
			state.mecanim = null;
			state.charanim = null;

			// 通信・画面反映
			NotifyStateChanged(true);

			// 立ち位置取得
			character.m_vDest = CharacterAnimation.Find(character.table.bodyShape, state.charanim).GetWorldPositionByAnimEnd(character, state.yaw);

			// 戻る立ち位置
			state.targetPosition = (Vec3)character.m_vDest;

			// All Directionのときのみ
			state.targetPosition = (Vec3)GetMoveStopPosition();

			// 通信・即座に送出
			character.SendCharacterStateImmediately(state);
		}

		//----------------------------------------------
		// アニメーション終了
		//----------------------------------------------
		public override void OnAnimEnd(string animEnd)
		{
			if (m_Hook_OnAnimEnd != null)
			{
				m_Hook_OnAnimEnd.Call(this, animEnd);
				return;
			}
			if (m_Fix_OnAnimEnd != null)
			{
				m_Fix_OnAnimEnd.Call(this, animEnd);
			}
			// Once the behind-back animation ends, the FB transition always goes to Dribble.
			skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble);
		}

		//----------------------------------------------
		//
		//----------------------------------------------
		public override void OnCharacterCollision(Character other)
		{
			// Apart from the Lua slots, a collision has no effect during this move.
			if (m_Hook_OnCharacterCollision != null)
			{
				m_Hook_OnCharacterCollision.Call(this, other);
				return;
			}
			if (m_Fix_OnCharacterCollision != null)
			{
				m_Fix_OnCharacterCollision.Call(this, other);
			}
		}

		//----------------------------------------------
		// 発動条件
		//----------------------------------------------
		public override bool CanBehaviour()
		{
			if (m_Hook_CanBehaviour != null)
			{
				// The first Lua return value is converted to bool. Without a Hook this behaviour
				// is always allowed.
				return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
			}
			if (m_Fix_CanBehaviour != null)
			{
				m_Fix_CanBehaviour.Call(this);
			}
			return true;
		}

		//----------------------------------------------
		// 開始時処理
		//----------------------------------------------
		public override void ProcessSingleBehaviour()
		{
			if (m_Hook_ProcessSingleBehaviour != null)
			{
				m_Hook_ProcessSingleBehaviour.Call(this);
				return;
			}

			if (m_Fix_ProcessSingleBehaviour != null)
			{
				m_Fix_ProcessSingleBehaviour.Call(this);
			}

			// ゴールへの方向取得
			Vector3 ToRimDirect = rim.position - position;

			// Same side selection as StartBehindBack, but it measures from the behaviour's
			// position rather than transform.position.
			bLeftDribble = true;
			List<Character> markingCharacters = character.stat.GetMarkingCharacters(character.position, rim.position, this.stat.global.interfereAngle, this.stat.global.interfereRadius);

			if (markingCharacters.Count > 0)
			{
				Character markcharacter = null;
				foreach (Character s in markingCharacters)
				{
					if (null == markcharacter)
						markcharacter = s;
					else if (Vector3.Distance(character.position, s.position) < Vector3.Distance(character.position, markcharacter.position))
						markcharacter = s;
				}

				bLeftDribble = !character.stat.GetTargetLeft(character.position, rim.position, markcharacter.position);
			}
			else
			{
				bLeftDribble = character.stat.GetTargetLeft(rim.position, Singleton<GameManager>.Instance.BaseBallPositon, character.position);
			}

			// 状態
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = (Vec3)VectorEx.YZero(position);
			state.yaw = VectorEx.Yaw(rim.position - position);
			state.targetVelocity = (Vec3)Vector3.zero;
			state.velocity = (Vec3)Vector3.zero;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.lookTarget = 0;
			state.collision = true;
			// Unlike StartBehindBack, this sets no animation fields and takes targetPosition
			// directly from GetMoveStopPosition.
			state.targetPosition = (Vec3)GetMoveStopPosition();

			// 通信・画面反映
			NotifyStateChanged(false);
		}

		//----------------------------------------------
		//
		//----------------------------------------------
		public override void ProcessMultiBehaviour()
		{
			if (m_Hook_ProcessMultiBehaviour != null)
			{
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			}

			// Coroutines are stopped before StartBehindBack so that an earlier move's coroutine
			// cannot keep changing this state.
			if (m_Fix_ProcessMultiBehaviour != null)
			{
				m_Fix_ProcessMultiBehaviour.Call(this);
			}

			// 前のコルーチンを止める
			StopAllCoroutines();

			// FB
			StartBehindBack();
		}
	}
}
