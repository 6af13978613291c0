/*
 * Drives a defender's steal-and-catch in two phases. ProcessSingleBehaviour and
 * ProcessMultiBehaviour only send a pending packet; when OnReceivedPendingBehaviourPacket gets it
 * back without failure, the character stops and plays steal_catch_fever_ready. When that clip
 * ends, OnAnimEnd stamps m_fStartTime and starts StartSteal_Single or StartSteal_Multi, which
 * switch to steal_catch_fever and decide success from the owner's distance and behaviour. After
 * the steal clip, OnAnimEnd or, on the server, Update moves the character to Dribble if it now
 * owns the ball, else to CharacterMove.
 */
using UnityEngine;

namespace FB
{
	/// <summary>
	/// 훔치고 잡기 (Steal And Catch) : 뺏는 사람의 관점에서 어떤 행동인지: 이 행동은 만나는 위치가 중요하다.
	/// </summary>
	public class StealAndCatch : CharacterBehaviour
	{
		/// <summary>
		/// Maximum distance between the stealer and the ball owner: 1.5 passes, 2.0 fails.
		/// CanBehaviour and both start paths use it.
		/// </summary>
		private const  float STEAL_AND_CATCH_LIMIT_DIST  = 1.8f;                        // 현재 뺏고잡기 제한 거리. //194955

		private const string anim   = "steal_catch_fever";    
		public bool firstStart;
		/// <summary>
		/// Set when the ready clip ends; Update does nothing while it is 0.
		/// </summary>
		public float m_fStartTime   = 0f;

		public override CharacterBehaviour.ID charBehavID
		{
			get
			{ return CharacterBehaviour.ID.StealAndCatch; }
		}

		private static LuaInterface.LuaFunction m_Hook_PlayStartFx = null;
		private static LuaInterface.LuaFunction m_Fix_PlayStartFx = null;
		public override void PlayStartFx(bool bFever)       // 192816
		{
			if (m_Hook_PlayStartFx != null)
			{
				m_Hook_PlayStartFx.Call(this, bFever);
				return;
			}

			if (m_Fix_PlayStartFx != null)
				m_Fix_PlayStartFx.Call(this, bFever);

			// The ready clip is skipped, so the start effect plays with the steal clip rather than
			// the wind-up.
			if (state.charanim == "steal_catch_fever_ready")
				return;

			base.PlayStartFx(bFever);
		}

		private static LuaInterface.LuaFunction m_Hook_StartSteal_Single = null;
		private static LuaInterface.LuaFunction m_Fix_StartSteal_Single = null;
		// ---------[[[[[[[[[[[ 싱글 모드
		public void StartSteal_Single()
		{
			if (m_Hook_StartSteal_Single != null)
			{
				m_Hook_StartSteal_Single.Call(this);
				return;
			}

			if (m_Fix_StartSteal_Single != null)
				m_Fix_StartSteal_Single.Call(this);

			// The character turns to face the ball at the moment the steal starts.
			state.behaviour      = charBehavID;
			state.turn           = gameManager.state.turn;
			state.time           = GameTime.local;
			state.position       = position.YZero();
			state.yaw            = VectorEx.Yaw(ball.position - position);
			state.velocity       = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.mecanim        = anim;
			state.charanim       = anim;
			state.rootAnimScale  = null;
			state.lookTarget     = 0;
			state.feverStyle     = 0;

			// 성공 체크하기.
			if (ball.owner == null)
			{
				state.success = false;
			}
			else
			{
				float distance = Vector3.Distance(ball.owner.transform.position, character.transform.position);
				if (distance > STEAL_AND_CATCH_LIMIT_DIST)
				{
					state.success = false;
				}
				else
				{
					state.success = true;
                    if (state.success)
                    {
                        if (ball.owner.state.behaviour == CharacterBehaviour.ID.Pass || ball.owner.state.behaviour == CharacterBehaviour.ID.Receive)
						{
							state.success = false;
						}
						else
							state.success = true;
					}
				}

				if (Define.STEAL_AND_CATCH_EXCEPT_BEHAVIOURS != null &&
				    Define.STEAL_AND_CATCH_EXCEPT_BEHAVIOURS.Length > 0)
				{
					for (int i = 0; i < Define.STEAL_AND_CATCH_EXCEPT_BEHAVIOURS.Length; i++)
					{
						if (ball.owner.state.behaviour == Define.STEAL_AND_CATCH_EXCEPT_BEHAVIOURS[i])
						{
							state.success = false;
						}
					}
				}

				// [@] 즉시 체킹.
				// 체크 방법이 바뀌었다. finish라는 별도의 코루틴 함수에서 체크하는 것이 아니라 바로 체킹하고 행동이 바뀐다.
                CharacterAnimation.Event animEvent = AnimEvent(anim, "ball_in");
				// On the server a successful candidate is resolved at once. The ball and character
				// are projected to the ball_in event time, and Steal.Determine tests whether the
				// arm, lengthened by stealncatchMultiply, reaches the ball.
				if (server && state.success)
				{
					// 볼의 미래 위치 예측.
					var predictBallPos    = ball.PredictPosition(state.time + animEvent.time);


					// 캐릭터의 미래 위치 예측.
					Vector3 futureCharacterPos = character.PredictPosition(state.time + animEvent.time);

					// 발사지점은 캐릭터 위치로 부터 Ball의 위치는 애니메이션 이벤트 값을 사용하여 계산.
					Vector3 startPos = VectorEx.LocalToWorldPoint(futureCharacterPos, state.yaw, animEvent.ballPosition);
					Vector3 hitPoint = Vector3.zero;
					if (Steal.Determine(character, false, futureCharacterPos, startPos, predictBallPos, ref hitPoint, stat.stealArmLength * stat.global.stealncatchMultiply))
					{
						// Ownership is requested for the moment of ball_in, not for the current
						// time.
						ball.SendOwnBallRequest(charID, state.time + animEvent.time, charBehavID);

						// 네트웍 모드에서 이펙트가 붙어있는 캐릭터일경우 방해했을 때.
						if (character == Character.user ||
							(Singleton<Ball>.Instance.owner != null && Singleton<Ball>.Instance.owner == Character.user))
						{
							// The training manager is told only in training mode, and only when
							// the user is the stealer or the current owner.
							if (GameModeHelper.isTraining)
							{
								Singleton<GameManager>.Instance.trainingManager.OnCharacterStateChanged(CharacterBehaviour.ID.StealAndCatch);
							}
						}
					}

				}
			}

			NotifyStateChanged(false);
		}

		private static LuaInterface.LuaFunction m_Hook_Update = null;
		private static LuaInterface.LuaFunction m_Fix_Update = null;
		private void Update()
		{
			if (m_Hook_Update != null)
			{
				m_Hook_Update.Call(this);
				return;
			}

			if (m_Fix_Update != null)
				m_Fix_Update.Call(this);

			// On the server, once the steal has started, this moves the character on after the
			// clip length plus 0.15 s even without OnAnimEnd; a 1.2 s clip transitions after 1.35
			// s.
			if (server && m_fStartTime > 0f)
			{
				// 192816
				CharacterAnimation currentAnimation = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);
				if (currentAnimation != null)
				{
					float timeElapsed = GameTime.local - m_fStartTime;

					if (state.mecanim != "steal_catch_fever_ready" && timeElapsed > currentAnimation.clip.length + 0.15f)         // 본선이 나올것을 감안한다.
					{
						// The owner goes to Dribble and anyone else to CharacterMove; if the
						// transition is refused, it is tried again on the next call.
						if (ball.IsOwner(charID))
						{
						   if (skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble))
							   return;
						}
                        else if (skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove))
							return;
					}
				}
			}
		}

		private static LuaInterface.LuaFunction m_Hook_StartSteal_Multi = null;
		private static LuaInterface.LuaFunction m_Fix_StartSteal_Multi = null;
		// ---------- 멀티 모드
		public void StartSteal_Multi()
		{
			if (m_Hook_StartSteal_Multi != null)
			{
				m_Hook_StartSteal_Multi.Call(this);
				return;
			}

			if (m_Fix_StartSteal_Multi != null)
				m_Fix_StartSteal_Multi.Call(this);

			// Unlike the single path, no server-side Steal.Determine runs here; the state with its
			// success flag is sent out instead.
			Vector3 start_position = base.transform.position;

			state.behaviour        = charBehavID;
			state.turn             = gameManager.state.turn;
			state.time             = GameTime.local;
			state.position         = start_position.YZero();
			state.yaw              = VectorEx.Yaw(ball.position - start_position);
			state.velocity         = Vector3.zero;
			state.targetVelocity   = Vector3.zero;
			state.rootAnimScale    = null;
			state.lookTarget       = 0;
			state.feverStyle       = 0;
			state.mecanim          = null;

			state.charanim        = null;

			// 성공 체크하기.
			if (ball.owner == null)
			{
				state.success = false;
			}
			else
			{
				float distance = Vector3.Distance(ball.owner.transform.position, character.transform.position);
				if (distance > STEAL_AND_CATCH_LIMIT_DIST)
				{
					state.success = false;
				}
				else
				{
					state.success = true;
					if (state.success)
					{
						// A receiving owner stays stealable only while playing receive_overhead
						// with Receive.isLand set; any other receive animation makes the steal
						// fail, as does a pass.
						if (ball.owner.state.behaviour == CharacterBehaviour.ID.Receive)
						{
							if (ball.owner.state.mecanim == "receive_overhead" &&
							    ball.owner.skill.GetFBBehaviour<Receive>().isLand == true)
							{
								float realBallInTime = ball.owner.skill.GetFBBehaviour<Receive>().m_fRealBallInTime;
								if (realBallInTime > 0f && GameTime.local > realBallInTime)
								{
									state.success = true;
								}
							}
							else
							{
								state.success = false;
							}
						}
						else if (ball.owner.state.behaviour == CharacterBehaviour.ID.Pass)
						{
							state.success = false;
						}
						else
							state.success = true;
					}

					if (Define.STEAL_AND_CATCH_EXCEPT_BEHAVIOURS != null &&
					    Define.STEAL_AND_CATCH_EXCEPT_BEHAVIOURS.Length > 0)
					{
						for (int i = 0; i < Define.STEAL_AND_CATCH_EXCEPT_BEHAVIOURS.Length; i++)
						{
							if (ball.owner.state.behaviour == Define.STEAL_AND_CATCH_EXCEPT_BEHAVIOURS[i])
							{
								state.success = false;
							}
						}
					}
				}
			}

			// true is passed while the animation names are still null. They, the stop position and
			// the input lock are set afterwards and go out with SendCharacterStateImmediately.
			NotifyStateChanged(true);
			state.mecanim = anim;
			state.charanim = anim;
			state.targetPosition = GetMoveStopPosition();
			DisableInputForSeconds(GetAnimLength(state.mecanim));

			character.CharacterStop(character.transform.position);
			character.SendCharacterStateImmediately(state);
		}

		private static LuaInterface.LuaFunction m_Hook_CanBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_CanBehaviour = null;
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

			// Not allowed during AttackReady, when nobody owns the ball, or when a teammate holds
			// it.
			if (gameManager.state.behaviour == GameBehaviour.ID.AttackReady)
				return false;

			if (ball.owner == null || ball.owner.team == character.team)
				return false;

			// The start paths check this limit again, after the ready clip has played, when the
			// owner may have moved.
			float distance = Vector3.Distance(ball.owner.transform.position, character.transform.position);
			if (distance > STEAL_AND_CATCH_LIMIT_DIST)
				return false;

			return true;
		}

		private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour = null;
		public override void ProcessMultiBehaviour()
		{
			if (m_Hook_ProcessMultiBehaviour != null)
			{
				m_Hook_ProcessMultiBehaviour.Call(this);
			}
			else
			{
				if (m_Fix_ProcessMultiBehaviour != null)
				{
					m_Fix_ProcessMultiBehaviour.Call(this);
				}
				// Nothing starts locally; the steal begins only when the pending packet comes
				// back.
				pending();
			}
		}

		private static LuaInterface.LuaFunction m_Hook_pending = null;
		private static LuaInterface.LuaFunction m_Fix_pending = null;
		public void pending()
		{
			if (m_Hook_pending != null)
			{
				m_Hook_pending.Call(this);
			}
			else
			{
				if (m_Fix_pending != null)
				{
					m_Fix_pending.Call(this);
				}
				character.skill.SendPendingBehaviourPacket(charBehavID);
			}
		}

		private static LuaInterface.LuaFunction m_Hook_OnReceivedPendingBehaviourPacket = null;
		private static LuaInterface.LuaFunction m_Fix_OnReceivedPendingBehaviourPacket = null;
		public override void OnReceivedPendingBehaviourPacket(PendingActionPacket packet)
		{
			if (m_Hook_OnReceivedPendingBehaviourPacket != null)
			{
				m_Hook_OnReceivedPendingBehaviourPacket.Call(this, packet);
			}
			else
			{
				if (m_Fix_OnReceivedPendingBehaviourPacket != null)
				{
					m_Fix_OnReceivedPendingBehaviourPacket.Call(this, packet);
				}
				// A failed pending response leaves the character's state untouched.
				if (packet.actionfailtype != ACTION_FAIL.NONE)
					return;

				Vector3 start_Position = base.transform.position;

				state.position        = start_Position.YZero();
				state.velocity        = Vector3.zero;
				state.behaviour       = charBehavID;
				state.yaw             = VectorEx.Yaw(ball.position - start_Position);
				// The ready animation runs first, and its end triggers the actual steal in
				// OnAnimEnd.
				state.charanim        = "steal_catch_fever_ready";
				state.mecanim         = "steal_catch_fever_ready";
				state.time            = GameTime.local;
				state.targetPosition  = GetMoveStopPosition();

				character.CharacterStop(character.transform.position);
				NotifyStateChanged();
				// The stop packet is sent only outside single play.
				if (!GameModeHelper.singlePlay)
					character.SendStopPacket();
			}
		}

		private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour = null;
		private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour = null;
		public override void ProcessSingleBehaviour()
		{
			if (m_Hook_ProcessSingleBehaviour != null)
			{
				m_Hook_ProcessSingleBehaviour.Call(this);
			}
			else
			{
				if (m_Fix_ProcessSingleBehaviour != null)
				{
					m_Fix_ProcessSingleBehaviour.Call(this);
				}
				pending();
			}
		}
		 
		private static LuaInterface.LuaFunction m_Hook_OnAnimEnd = null;
		private static LuaInterface.LuaFunction m_Fix_OnAnimEnd = null;
		// 194955
		public override void OnAnimEnd(string animEnd)
		{
			if (m_Hook_OnAnimEnd != null)
			{
				m_Hook_OnAnimEnd.Call(this, animEnd);
			}
			else
			{
				if (m_Fix_OnAnimEnd != null)
				{
					m_Fix_OnAnimEnd.Call(this, animEnd);
				}
				// If the ready clip's data cannot be found, nothing starts and m_fStartTime keeps
				// its previous value.
				if (animEnd == "steal_catch_fever_ready")
				{
					CharacterAnimation currentAnimation = CharacterAnimation.Find(character.table.bodyShape, character.state.charanim);
					if (currentAnimation == null)
						return;

					float animationLength = currentAnimation.clip.length;
					// Start time for Update's timeout, taken when the ready clip ends, just before
					// the steal clip begins.
					m_fStartTime = GameTime.local;

					{
						if (GameModeHelper.singlePlay)
							StartSteal_Single();
						else
							StartSteal_Multi();
					}
				}

				// End of the steal clip: the same Dribble or CharacterMove choice as in Update,
				// based on who holds the ball now.
				if (animEnd == anim)
				{
					if (ball.owner == character)
					{
						CharacterAnimation currentAnimation = CharacterAnimation.Find(character.table.bodyShape, character.state.charanim);
						if (currentAnimation == null)
							return;

						float animationLength = currentAnimation.clip.length;
                        if (skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble))
							return;
					}
					else
					{
						CharacterAnimation currentAnimation = CharacterAnimation.Find(character.table.bodyShape, character.state.charanim);
						if (currentAnimation == null)
							return;

						float animationLength = currentAnimation.clip.length;
                        if (skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove))
							return;
					}
				}
			}
		}

	}
}
