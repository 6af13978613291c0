/*
 * Performs a chipout: a tap on a ball that is in flight. The move is allowed only while the ball
 * is in SHOOT or PHYSICS and the character is not in AutoDefstance. StartChipout is reached from
 * both Process methods. It scales the "chipout" clip toward the ball's predicted position at its
 * "ball_in" event, then tests reach with CheckChipOutDist. If reach passes, TimeCheck must also
 * confirm that the ball is past its apex or rebound point; training outside SkillPlay skips both
 * checks. On success, a physics preset force, aimed by the joystick when it is moved, goes into a
 * physics-ball request. The state is broadcast either way, and multiplayer adds server fields. Lua
 * Hook and Fix slots work as in BehindBack.
 */
using System;
using UnityEngine;

namespace FB
{
	//----------------------------------------------------------
	//
	//----------------------------------------------------------
	public class Chipout : CharacterBehaviour
	{
		//----------------------------------------------------------
		//
		//----------------------------------------------------------
		public enum Type
		{
			/// <summary>
			/// Cast to int, these values are the preset category passed to
			/// PhysicsPreset.SelectPreset: noInput is 0 and Input is 1. IsJoystickMoved chooses
			/// between them.
			/// </summary>
			noInput,
			Input
		}

		// last chipout started time
		private float _startTime = 0;
		/// <summary>
		/// Written through the out parameter of SelectPreset in GetForceToAdd. StartChipout then
		/// indexes physicsPreset with it to read canRebound.
		/// </summary>
		protected int selectedPhysicsPresetIndex;
		public Chipout.Type type = Chipout.Type.noInput;
		private static LuaInterface.LuaFunction m_Fix_Initialize = null;
		private static LuaInterface.LuaFunction m_Hook_OnAnimEnd = null;
		private static LuaInterface.LuaFunction m_Fix_OnAnimEnd = null;
		private static LuaInterface.LuaFunction m_Hook_OnEnable = null;
		private static LuaInterface.LuaFunction m_Fix_OnEnable = null;
		private static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_CanBehaviour = null;
		private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour = null;
		private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour = null;
		private static LuaInterface.LuaFunction m_Hook_GetRootAnimScale = null;
		private static LuaInterface.LuaFunction m_Fix_GetRootAnimScale = null;
		private const float SCALE_VALUE = 3f;
		private static LuaInterface.LuaFunction m_Hook_IsJoystickMoved = null;
		private static LuaInterface.LuaFunction m_Fix_IsJoystickMoved = null;
		/// <summary>
		/// Set true in StartChipout once TimeCheck passes. OnAnimEvent reads it to decide whether
		/// to play the touch sound.
		/// </summary>
		private bool isSucceeded = false;
		private static LuaInterface.LuaFunction m_Hook_OnAnimEvent = null;
		private static LuaInterface.LuaFunction m_Fix_OnAnimEvent = null;
		private static LuaInterface.LuaFunction m_Hook_GetForceToAdd = null;
		private static LuaInterface.LuaFunction m_Fix_GetForceToAdd = null;
		private static LuaInterface.LuaFunction m_Hook_TimeCheck = null;
		private static LuaInterface.LuaFunction m_Fix_TimeCheck = null;
		private static LuaInterface.LuaFunction m_Hook_StartChipout = null;
		private static LuaInterface.LuaFunction m_Fix_StartChipout = null;
		private string anim = "chipout";
		private static LuaInterface.LuaFunction m_Hook_CheckChipOutDist = null;
		private static LuaInterface.LuaFunction m_Fix_CheckChipOutDist = null;
		private static LuaInterface.LuaFunction m_Hook_Initialize = null;

		//----------------------------------------------
		// CharacterBehaviourのFB ビヘイビア ID取得
		//----------------------------------------------
		public override CharacterBehaviour.ID charBehavID
		{
			get
			{
				return CharacterBehaviour.ID.Chipout;
			}
		}

		//----------------------------------------------
		// 
		//----------------------------------------------
		protected StatSetTable.Row reboundRow
		{
			get
			{
				return StatSetTable.rebound;
			}
		}

		//----------------------------------------------
		// 
		//----------------------------------------------
		protected StatSetTable.Row jumpRow
		{
			get
			{
				return StatSetTable.jump;
			}
		}

		//----------------------------------------------
		// get Last chipout started time
		//----------------------------------------------
		public float startTime { get { return _startTime; } }

		//----------------------------------------------
		//
		//----------------------------------------------
		public override bool Initialize()
		{
			if (m_Hook_Initialize != null)
			{
				return System.Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
			}
			if (m_Fix_Initialize != null)
			{
				m_Fix_Initialize.Call(this);
			}
			SetAnimationInventory(false);
			// Sets up PhysicsPreset for the Chipout ID, which GetForceToAdd later selects presets
			// from.
			Singleton<PhysicsPreset>.Instance.Initialize(this.charBehavID);
			return true;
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
			// 発動終了時にCharacterMoveに遷移(デフォがオフェンスモード移行はあり)
			skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
		}

		//----------------------------------------------
		//
		//----------------------------------------------
		private void OnEnable()
		{
			if (m_Hook_OnEnable != null)
			{
				m_Hook_OnEnable.Call(this);
				return;
			}
			if (m_Fix_OnEnable != null)
			{
				m_Fix_OnEnable.Call(this);
			}
			// Each enable stamps the real clock, which startTime exposes and CanBehaviour compares
			// against.
			this._startTime = Time.realtimeSinceStartup;
		}

		//----------------------------------------------
		// 発動条件
		//----------------------------------------------
		public override bool CanBehaviour()
		{
			if (m_Hook_CanBehaviour != null)
			{
				return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
			}
			if (m_Fix_CanBehaviour != null)
			{
				m_Fix_CanBehaviour.Call(this);
			}
			// This rejects only when the current real time is earlier than the stamp taken in
			// OnEnable.
			if (Time.realtimeSinceStartup - this._startTime < 0f)
			{
				return false;
			}
			// A shot or a loose physics ball is required. Even then, a character currently in
			// AutoDefstance is refused.
			if (ball.state.behaviour == BallBehaviour.ID.SHOOT || ball.state.behaviour == BallBehaviour.ID.PHYSICS)
			{
				if (character.currentBehaviour.charBehavID == CharacterBehaviour.ID.AutoDefstance)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		//----------------------------------------------
		// ている状態IDが送られてきた時の処理
		//----------------------------------------------
		public override void ProcessMultiBehaviour()
		{
			if (m_Hook_ProcessMultiBehaviour != null)
			{
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			}
			if (m_Fix_ProcessMultiBehaviour != null)
			{
				m_Fix_ProcessMultiBehaviour.Call(this);
			}
			// The multi and single paths both end in the same StartChipout, so both run the same
			// timing and reach checks.
			this.StartChipout();
		}

		//----------------------------------------------
		//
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
			this.StartChipout();
		}

		//----------------------------------------------
		// 
		//----------------------------------------------
		public override Vec3 GetRootAnimScale()
		{
			if (m_Hook_GetRootAnimScale != null)
			{
				return (m_Hook_GetRootAnimScale.Call(this)[0] as Vec3);
			}
			if (m_Fix_GetRootAnimScale != null)
			{
				m_Fix_GetRootAnimScale.Call(this);
			}
			float ballInTime;
			CharacterAnimation.Event event0;
			float y;
			Vector3 v;
			Vector3 vPos;
			// The public override returns only the scale and discards the event, yaw and position
			// outputs.
			return this.RootAnimScale(out ballInTime, out event0, out y, out v, out vPos);
		}

		//----------------------------------------------
		//
		//----------------------------------------------
		private Vec3 RootAnimScale(out float ballInTime, out CharacterAnimation.Event ballIn, out float yaw, out Vector3 ballPosition, out Vector3 root)
		{
			ballInTime = 0f;
			anim = "chipout";
			// Resets the clip name and fetches the clip's "ball_in" event. Its time is relative,
			// so ballInTime becomes the absolute moment the hand should meet the ball.
			ballIn = AnimEvent(anim, "ball_in");
			ballInTime = GameTime.local + ballIn.time;
			ballPosition = ball.PredictPosition(ballInTime, ball.state.behaviour == BallBehaviour.ID.PHYSICS);
			yaw = VectorEx.Yaw(ballPosition - this.position);
			// The predicted ball is moved into the character's local frame: the origin is the
			// y-zeroed position and the frame is rotated by the yaw toward the ball.
			ballPosition = VectorEx.WorldToLocalPoint(VectorEx.YZero(this.position), yaw, ballPosition);
			Vector3 a = ballPosition - ballIn.ballPosition;
			Vector3 value = Vector3.one;
			// Each horizontal axis is scaled by the ball's offset from the authored ball position
			// divided by the authored root offset, clamped to [-1, 1]; y stays 1. For example,
			// with offset 0.5 and root 1 the scale is 0.5, while offset 3 clamps to 1.
			value.x = Mathf.Clamp(a.x / ballIn.rootPosition.x, -1f, 1f);
			value.z = Mathf.Clamp(a.z / ballIn.rootPosition.z, -1f, 1f);
			root = ballIn.rootPosition;
			root.Scale(value);
			// In multiplayer, a non-server replaces x and z with the animation inventory's scale
			// toward the state's current targetPosition. root keeps the clamped values computed
			// above.
			if (!GameModeHelper.singlePlay && !server)
			{
				Vector3 xzScale = animationInventory.CalcScaleValueWithOutEvent((Vector3)state.targetPosition, Vector3.one * 3, AnimationInventory.ScaleOption.XYZ, false);
				value.x = xzScale.x;
				value.z = xzScale.z;
			}
			return (Vec3)value;
		}

		//----------------------------------------------
		//
		//----------------------------------------------
		private bool IsJoystickMoved()
		{
			if (m_Hook_IsJoystickMoved != null)
			{
				return System.Convert.ToBoolean(m_Hook_IsJoystickMoved.Call(this)[0]);
			}
			if (m_Fix_IsJoystickMoved != null)
			{
				m_Fix_IsJoystickMoved.Call(this);
			}
			bool result = false;
			this.type = Chipout.Type.noInput;
			// The threshold is on squared length: 0.1 means a stick magnitude above about 0.32
			// counts as input. This also sets type, which later picks the preset category.
			if (this.moveInput.sqrMagnitude > 0.1f)
			{
				result = true;
				this.type = Chipout.Type.Input;
			}
			return result;
		}

		//----------------------------------------------
		// アニメーションイベント
		//----------------------------------------------
		public override void OnAnimEvent(string evt)
		{
			if (m_Hook_OnAnimEvent != null)
			{
				m_Hook_OnAnimEvent.Call(this, evt);
				return;
			}
			if (m_Fix_OnAnimEvent != null)
			{
				m_Fix_OnAnimEvent.Call(this, evt);
			}
			// The touch sound plays only on "ball_in", and only for a chipout that TimeCheck
			// confirmed.
			if (evt == "ball_in" && this.isSucceeded)
			{
				Sound.Play("touch", character);
			}
		}

		//----------------------------------------------
		//
		//----------------------------------------------
		protected Vector3 GetForceToAdd(out BallAnimation ballAnimation, float yaw)
		{
			if (m_Hook_GetForceToAdd != null)
			{
				// The Lua Hook must return the force vector at index 0 and a BallAnimation at
				// index 1. On the C# path ballAnimation is always null.
				object[] array = m_Hook_GetForceToAdd.Call(this, yaw);
				ballAnimation = (array[1] as BallAnimation);
				return (Vector3)array[0];
			}
			if (m_Fix_GetForceToAdd != null)
			{
				m_Fix_GetForceToAdd.Call(this, yaw);
			}
			Vector3 zero = Vector3.zero;
			ballAnimation = null;
			PhysicsPreset.PhysicsPresetStruct? physicsPresetStruct = Singleton<PhysicsPreset>.Instance.SelectPreset(this.charBehavID, (int)this.type, out this.selectedPhysicsPresetIndex);
			// If no preset is selected, the force stays Vector3.zero.
			if (physicsPresetStruct != null)
			{
				zero = Singleton<PhysicsPreset>.Instance.GetForceToAdd(physicsPresetStruct.Value, yaw);
			}
			return zero;
		}

		//----------------------------------------------
		//
		//----------------------------------------------
		private bool TimeCheck()
		{
			if (m_Hook_TimeCheck != null)
			{
				return System.Convert.ToBoolean(m_Hook_TimeCheck.Call(this)[0]);
			}
			if (m_Fix_TimeCheck != null)
			{
				m_Fix_TimeCheck.Call(this);
			}
			// The earliest valid moment is ball.state.time plus an offset. For PHYSICS the offset
			// is the predicted path's apex time; for SHOOT it is the clip's rebound event time,
			// and with no rebound event the check fails. For example, state time 10.0 plus a
			// rebound event at 1.2 passes from 11.2 on.
			float offset = 0f;
			if (ball.state.behaviour == BallBehaviour.ID.PHYSICS)
			{
				offset = this.ball.predictPath.GetMaximumHeightTime();
			}
			else if (ball.state.behaviour == BallBehaviour.ID.SHOOT)
			{
				BallAnimation ballAnimation = BallAnimation.Find(ball.state.animation);
				BallAnimation.Event @event = ballAnimation.ReboundEvent();
				if (@event == null)
				{
					return false;
				}
				offset = @event.time;
			}
			return GameTime.local >= ball.state.time + offset;
		}

		//----------------------------------------------
		//
		//----------------------------------------------
		private void StartChipout()
		{
			if (m_Hook_StartChipout != null)
			{
				m_Hook_StartChipout.Call(this);
				return;
			}
			if (m_Fix_StartChipout != null)
			{
				m_Fix_StartChipout.Call(this);
			}
			float ballInTime;
			CharacterAnimation.Event event0;
			float yaw;
			Vector3 a;
			Vector3 root;
			// ルートアニメーションスケール取得
			Vector3 vector = (Vector3)this.RootAnimScale(out ballInTime, out event0, out yaw, out a, out root);
			// 発射するボールの位置取得
			Vector3 ballPosition = root + event0.ballPosition;
			ballPosition.x = 0;

			// サーバーでのスキル発動条件
			float ballstart_time = 0f;
			float idletime = 0f;

			// In single play both elapsed times stay 0. Otherwise they measure time since the last
			// shot was received and since the last shot was taken.
			if (!GameModeHelper.singlePlay)
			{
				// CharaならChara、サーバーならだれか
				ballstart_time = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
				// 次ボール取れる時間
				idletime = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootingTime;
			}

			// FB発動タイミングチェック
			bool isInTiming = this.CheckChipOutDist(event0.time);
			bool bTrainingCheck = false;	// trainingmanager終了時のみ判定

			// In training outside SkillPlay, reach and timing are not checked, so the chipout
			// always counts as successful.
			if (GameModeHelper.isTraining && null != gameManager.trainingManager && gameManager.trainingManager.trainingState != TrainingManager.State.SkillPlay)
			{
				isInTiming = true;
				bTrainingCheck = true;
			}

			// 発動不可
			if (!isInTiming && !bTrainingCheck)
			{
				// 状態
				state.behaviour = charBehavID;
				// Failure path: the same clip plays with success false and no ball request. In
				// multiplayer the character is also stopped.
				state.turn = Singleton<GameManager>.Instance.state.turn;
				state.time = GameTime.local;
				state.position = (Vec3)VectorEx.YZero(position);
				state.yaw = yaw;
				state.velocity = (Vec3)Vector3.zero;
				state.targetVelocity = (Vec3)Vector3.zero;
				state.mecanim = anim;
				state.charanim = anim;
				state.rootAnimScale = (Vec3)vector;
				state.lookTarget = 0;
				state.feverStyle = 0;
				state.success = false;

				// 戻る立ち位置
				state.targetPosition = (Vec3)GetMoveStopPosition();

				// 通信・画面反映
				if (!GameModeHelper.singlePlay)
				{
					// 動きを止める
					character.CharacterStop(character.transform.position);

					// 最短秒数
					state.ServerLastestTime = ballstart_time;
				}

				NotifyStateChanged();
				return;
			}

			// try physics patterns
			if (isInTiming && !bTrainingCheck)
			{
				// 成否の確定前にタイミング外したら失敗
				isInTiming = this.TimeCheck();
				// A chipout that passes the reach test can still fail here if the ball has not yet
				// reached its apex or rebound time.
				if (isInTiming)
				{
					// このチップアウトを成功と確定
					isSucceeded = true;
				}
			}

			// These stay zero unless the chipout succeeds. In multiplayer they are sent as ballPos
			// and ballVelocity.
			Vector3 force = Vector3.zero;
			Vector3 handPosition = Vector3.zero;
			if (isInTiming)
			{
				// チップアウト成功 
				if (GameModeHelper.isTraining)
				{
					Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.Chipout);
				}

				// By default the tap direction is the yaw toward the predicted ball; a moved
				// joystick overrides it with the stick's own yaw.
				float tipYaw = yaw;
				if (this.IsJoystickMoved())
				{
					tipYaw = VectorEx.Yaw(this.moveInput);
				}
				BallAnimation ballAnimation;
				force = this.GetForceToAdd(out ballAnimation, tipYaw);
				handPosition = animationInventory.GetHandPositionInWorld();
				// ballAnimation can be non-null only when the Lua Hook supplies it, and in that
				// case no physics-ball request is sent.
				if (ballAnimation != null)
				{
					// for physics pattern4
				}
				else
				{
					// Presets marked canRebound send the request as a SHOTBLOCK-type physics ball.
					if (Singleton<PhysicsPreset>.Instance.physicsPreset[this.selectedPhysicsPresetIndex].canRebound)
					{
						ball.SendPhysicsBallRequest(this.charID, ballInTime, this.charBehavID, handPosition, force, BallBehaviour.Type.SHOTBLOCK);
					}
					else
					{
						ball.SendPhysicsBallRequest(this.charID, ballInTime, this.charBehavID, handPosition, force);
					}
				}
				a = ball.PredictPosition(ballInTime, this.ball.state.behaviour == BallBehaviour.ID.PHYSICS);
			}

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = (Vec3)VectorEx.YZero(position);
			state.yaw = yaw;
			state.velocity = (Vec3)Vector3.zero;
			state.targetVelocity = (Vec3)Vector3.zero;
			state.mecanim = anim;
			state.charanim = anim;
			state.rootAnimScale = (Vec3)vector;
			state.shootpercent = 0;	// 割合　以前、遠距離失敗判定　シュート成功時とかに使用予定あり
			state.lookTarget = 0;

			// 戻る立ち位置
			state.targetPosition = (Vec3)GetMoveStopPosition();
			// success mirrors the final timing result, including the training override.
			state.success = isInTiming;

			// 通信・画面反映
			if (!GameModeHelper.singlePlay)
			{
				state.shootmarked = false;		// このフラグを立てるとServer側だけで再度ロジック判定になり自動マーク発動してしまうので固定false送出
				state.ballPos = (Vec3)handPosition;
				state.ballVelocity = (Vec3)force;
				// autoMove reports whether the selected preset allows a rebound.
				state.autoMove = Singleton<PhysicsPreset>.Instance.physicsPreset[this.selectedPhysicsPresetIndex].canRebound;

				// 動きを止める
				character.CharacterStop(character.transform.position);

				// Server情報
				character.m_fBallInTime = event0.time;
				// The server receives both the relative ball-in delay and the absolute time it
				// falls on.
				character.m_fRealBallInTime = GameTime.local + event0.time;

				// 最短秒数
				state.ServerLastestTime = ballstart_time;
			}

			NotifyStateChanged();
		}

		//----------------------------------------------
		//
		//----------------------------------------------
		protected bool CheckChipOutDist(float ballInTime)
		{
			if (m_Hook_CheckChipOutDist != null)
			{
				return System.Convert.ToBoolean(m_Hook_CheckChipOutDist.Call(this, ballInTime)[0]);
			}
			if (m_Fix_CheckChipOutDist != null)
			{
				m_Fix_CheckChipOutDist.Call(this, ballInTime);
			}
			// シュートでゴール入りの場合却下
			if (ball.state.behaviour == BallBehaviour.ID.SHOOT)
			{
				if (ball.state.goalIn)
				{
					return false;
				}
			}
			// Rebound物理状態以外却下
			else if (ball.state.behaviour != BallBehaviour.ID.PHYSICS)
			{
				return false;
			}

			Vector3 target = ball.PredictPosition(GameTime.local + ballInTime, ball.state.behaviour == BallBehaviour.ID.PHYSICS);
			
			// ドラッグで見たかったらDebugUIをOnにしておく
			if (DebugUI.isOn)
			{
				DebugUI.Sphere("ChipoutBallPos", target, 0.25f, ColorEx.Gold);
			}
			// The predicted ball at the ball-in moment must be at least 1.5 high.
			if (target.y < 1.5f)
			{
				return false;
			}

			// チップアウト時のｷｬﾗ足元を基準する
			Vector3 from = character.transform.position;
			// Distances are measured from the character's feet at ground level, so the first
			// distance below includes the ball's height.
			from.y = 0;
			// 成否はチップアウト時のｷｬﾗ足元とｲﾍﾞﾝﾄ発生時のﾎﾞｰﾙ位置とで判定する
			float dist = Vector3.Distance(target, from);
			// ﾃﾞﾌｫﾙﾄﾘﾊﾞｳﾝﾄﾞ + mentorDistance ＜ 成否の距離
			float ChipoutDistance = character.GetApplySpecificStat(MentorBehaviour.ID.ChipoutDistance, 0);
			float ReboundDist = this.stat.GetReboundDistance(this.charBehavID, true);
			// Allowed reach is rebound distance plus the mentor ChipoutDistance. For example, 2.0
			// + 0.5 = 2.5, or 2.125 after the 0.85 factor below.
			float baseDist = ReboundDist + ChipoutDistance;

			// バックビハインド受け判定
			bool bAttach;
			// The 0.85 factor applies when the Rebound behaviour reports IsAffected.
			baseDist *= skill.GetFBBehaviour<Rebound>().IsAffected(out bAttach) ? 0.85f : 1.0f;

			// 判定
			if (dist > baseDist)
			{
				// For example, a ball 1.8 high and 1.2 away horizontally is about 2.16 away. That
				// fits within 2.5 but fails against 2.125.
				return false;
			}

			// 一定以下にボールがあるかのチェック
			Vector3 vTargetLowerY = target;
			vTargetLowerY.y = 0.0f;
			// Even within reach, the ball's ground-level distance from the feet must be at most
			// 1.5.
			float resultDist = Vector3.Distance(vTargetLowerY, from);
			if (resultDist > 1.5)
				return false;

			return true;
		}
	}
}
