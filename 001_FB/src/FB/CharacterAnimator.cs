/*
 * Drives a character model's Unity Animator from its gameplay state. OnCharacterStateChanged and
 * UpdateAnimation cross-fade to the state's mecanim name when that name changes or play is forced.
 * Each frame, Update runs ManualUpdate, which pushes movement, turn, nearest-character, ball and
 * look-target values into Animator float parameters. ManualUpdate also flags the end of the
 * current clip by comparing its length with the game time elapsed since the state began.
 * Initialize must run first, because it fetches the Character, CharacterPosition and model
 * Animator that every other method uses. Most methods first check a static Lua function pair: a
 * non-null hook replaces the whole body, and a non-null fix runs before the body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace FB{
	public class CharacterAnimator : MonoBehaviour
	{
		/// <summary>
		/// Static hash-to-name cache shared by all instances. UpdateAnimation adds each mecanim
		/// name it plays, and FixedUpdate uses it to turn a shortNameHash back into a readable
		/// name.
		/// </summary>
		static Dictionary<int, string> states = new Dictionary<int, string>();

		public struct AnimatorStateInfo
		{
			public string name;
			public float startTime;

			public AnimatorStateInfo(string name, float startTime)
			{
				this.name = name;
				this.startTime = startTime;
			}
		};

		Animator animator;
		/// <summary>
		/// The mecanim name last sent to the animator by UpdateAnimation, which is null until the
		/// first play. It can differ from the animator's real state while a cross-fade is running.
		/// </summary>
		string curAnimStateName;
		Character character;
		CharacterPosition positioner;

		public bool reset;

		/// <summary>
		/// Set by ManualUpdate once the current clip's length has elapsed, and cleared whenever
		/// UpdateAnimation starts a new state, so OnAnimEnd fires at most once per played state.
		/// </summary>
		private bool _animEnd = false;
		public bool animEnd { get { return _animEnd; } }

		private float _velocityRealZ;
		public float velocityRealZ { get { return _velocityRealZ; } }

		Vector3 target = Vector3.zero;

		/// <summary>
		/// These three properties read layer 0's current state, so during a transition they report
		/// the state being faded out.
		/// </summary>
		public bool loop
		{
			get
			{
				return animator.GetCurrentAnimatorStateInfo(0).loop;
			}
		}

		public float normalizedTime
		{
			get
			{
				return animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
			}
		}

		public float scaledLength
		{
			get
			{
				return animator.GetCurrentAnimatorStateInfo(0).length;
			}
		}

		/// <summary>
		/// Checks the current state first and then the next state, so a state that is still fading
		/// in is found too. Returns the first clip's length, which is not scaled by speed, or 0
		/// when neither state matches or there is no clip.
		/// </summary>
		public float GetClipLength(string animName)
		{
			if (animator.GetCurrentAnimatorStateInfo(0).IsName(animName))
			{
				if (animator.GetCurrentAnimatorClipInfo(0).Length > 0)
				{
					return animator.GetCurrentAnimatorClipInfo(0)[0].clip.length;
				}
			}
			else if (animator.GetNextAnimatorStateInfo(0).IsName(animName))
			{
				if (animator.GetNextAnimatorClipInfo(0).Length > 0)
				{
					return animator.GetNextAnimatorClipInfo(0)[0].clip.length;
				}
			}

			return 0;
		}

		/// <summary>
		/// Clip length times normalizedTime, which counts loops. For example, a 2 s looping clip
		/// halfway through its second loop gives 2 × 1.5 = 3 s.
		/// </summary>
		public float GetElapsedTime(string animName)
		{
			UnityEngine.AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
			AnimatorClipInfo[] clips = animator.GetCurrentAnimatorClipInfo(0);
			if (info.IsName(animName) && clips.Length > 0)
				return clips[0].clip.length * info.normalizedTime;

			info = animator.GetNextAnimatorStateInfo(0);
			clips = animator.GetNextAnimatorClipInfo(0);
			if (info.IsName(animName) && clips.Length > 0)
				return clips[0].clip.length * info.normalizedTime;

			return 0;
		}

		/// <summary>
		/// With isContains, "Run" matches "Normal.Run". The comparison is against the name last
		/// requested, not against what the animator is currently showing.
		/// </summary>
		public bool IsEqualCurrentStateMecanim(string mecanim, bool isContains=false)
		{
			if (isContains) return curAnimStateName.Contains(mecanim);

			return curAnimStateName == mecanim;
		}

		public bool IsName(string name)
		{
			return animator.GetCurrentAnimatorStateInfo(0).IsName(name);
		}

		public bool IsInTransition()
		{
			return animator.IsInTransition(0);
		}

		/// <summary>
		/// Components come from this object, while the Animator comes from the model. Root motion
		/// is enabled so that clips move the transform. Each call adds another AnimEventHandler to
		/// the model.
		/// </summary>
		public bool Initialize(GameObject model)
		{
		    // The hook's first return value, converted to bool, becomes the result, and the rest
		    // of the method is skipped.
		    if (m_Hook_Initialize != null)
		    {
		        return Convert.ToBoolean(m_Hook_Initialize.Call(this, model)[0]);
		    }

		    if (m_Fix_Initialize != null)
		    {
		        m_Fix_Initialize.Call(this, model);
		    }

			character = GetComponent<Character>();
			positioner = GetComponent<CharacterPosition>();
			animator = model.GetComponent<Animator>();
			animator.applyRootMotion = true;
			model.AddComponent<AnimEventHandler>();
		    return true;
		}	

		void Update()
		{
		    if (m_Hook_Update != null)
		    {
		        m_Hook_Update.Call(this);
		        return;
		    }

		    if (m_Fix_Update != null)
		    {
		        m_Fix_Update.Call(this);
		    }

			ManualUpdate(Time.deltaTime);
		}

		private Coroutine speedCoroutine;

		/// <summary>
		/// Stops any pending speed coroutine so that only one speed change is ever in flight. With
		/// both times at zero, speed resets to 1 at once and scale is not used. SetSpeed(0.5, 0.2,
		/// 1) waits 0.2 s, halves the speed, then restores 1 after another second.
		/// </summary>
		public void SetSpeed(float scale, float startTime = 0, float duration = 0)
		{
			if (!animator.isInitialized) {
				return;
			}

			// AS-IS Coroutine 처리와 달리 노말하게 Coroutine을 쓰면 아티팩트가 생긴다.
			// OK. 노말하게 코루틴을 쓰면서도 애니메이션도 보정해줄 수 있는 방법을 찾았다.
			// Smoother란 것을 사용해주면된다. StopCoroutine이 확실하게 처리된 것을 확인함.
			if(speedCoroutine != null){
				StopCoroutine(speedCoroutine);
				speedCoroutine = null;
			}

			if (startTime == 0 && duration == 0)
			{
				animator.speed = 1;
			}
			else
			{
				speedCoroutine = StartCoroutine(SetSpeedCoroutine(scale, startTime, duration));
			}
		}

		/// <summary>
		/// Unlike the other methods, this coroutine runs after the fix function and still performs
		/// the wait and speed changes itself.
		/// </summary>
		IEnumerator SetSpeedCoroutine(float scale, float startTime, float duration)
	    {
	        if (m_Hook_SetSpeedCoroutine != null)
	        {
	            m_Hook_SetSpeedCoroutine.Call(this, scale, startTime, duration);
                yield break;
	        }
            if (m_Fix_SetSpeedCoroutine != null)
	        {
	            m_Fix_SetSpeedCoroutine.Call(this, scale, startTime, duration);
	        }
            // 요부분은 byPass를 몬한다.
	        
            if (startTime > 0) 
			{
				yield return new WaitForSeconds(startTime);
			}
			// Computed from the speed at this moment, not from 1. A stopped coroutine can leave
			// speed at 0.5, so a new scale of 0.5 gives 0.25.
			float destSpeed = animator.speed * scale;
			if (Singleton<Define>.Instance &&
				Singleton<Define>.Instance.SHOOT_SMOOTHER_INPTERP_USE) {

				float interpDuration = Singleton<Define>.Instance.SHOOT_SMOOTHER_INPTERP_DUR;
				float interpStartTime = Time.realtimeSinceStartup;

				// The loop is timed with realtimeSinceStartup, which ignores timeScale, but it
				// steps by deltaTime. The step multiplies deltaTime by the configured value each
				// frame, so the speed approaches the target without reaching it exactly.
				while (Time.realtimeSinceStartup - interpStartTime < interpDuration) {
					animator.speed = Mathf.Lerp(animator.speed, destSpeed, Time.deltaTime * Singleton<Define>.Instance.SHOOT_SMOOTHER_INPTERP_VALUE);
					yield return null;
				}

			}
			// Snaps to the exact target after smoothing. When duration is 0, the speed stays here
			// until the next SetSpeed.
			animator.speed = destSpeed;
			if (duration > 0)
			{
				yield return new WaitForSeconds(duration);
				animator.speed = 1;
			}
		}

		public float GetSpeed()
		{
		    if (m_Hook_GetSpeed != null)
		    {
		        return Convert.ToSingle(m_Hook_GetSpeed.Call(this)[0]);
		    }

		    if (m_Fix_GetSpeed != null)
		    {
		        m_Fix_GetSpeed.Call(this);
		    }

			return animator.speed;
		}

		/// <summary>
		/// Unity's bool conversion treats a missing or destroyed Animator as false, so nothing runs
		/// before Initialize has found one.
		/// </summary>
		public void ManualUpdate(float deltaTime)
		{
		    if (m_Hook_ManualUpdate != null)
		    {
		        m_Hook_ManualUpdate.Call(this, deltaTime);
		        return;
		    }

		    if (m_Fix_ManualUpdate != null)
		    {
		        m_Fix_ManualUpdate.Call(this, deltaTime);
		    }

            if (!animator)
				return;

			UpdateBlendingParameters(deltaTime);

			// AS-IS 여기서 animation을 체크하고 멈추고 있었음. To-Be에서는 Animation Event를 사용해서 End타임에 온게임플레이를 멈추게 처리해준다.
			// 실제 호출부분
			// 1. ManualUpdate(Time.deltaTime)
			// 2. ManualUpdate(deltaTime) from RemoteCharacter.TimeCorrection
			if (!_animEnd) {
				// The end is only tested while the animator actually sits in the requested state,
				// so no end is reported during the cross-fade out of the previous state.
				if (animator.GetCurrentAnimatorStateInfo(0).IsName(curAnimStateName)) {
					// Compares the state's length with game time since the state began. A 1.2 s
					// state that started at 10.0 is flagged once GameTime.local reaches 11.2.
					if (animator.GetCurrentAnimatorStateInfo(0).length <= GameTime.local - character.state.time) {
						_animEnd = true;
						character.downToGround = true;
						character.m_fStartAniTime = 0f;

					    // In basic training, the training behaviour is told before the character.
					    if (GameModeHelper.isBasicTraining)
					    {
					        if (Singleton<GameManager>.Instance.basicTrainingManager.currentTrainingBehaviour != null)
					        {
					            Singleton<GameManager>.Instance.basicTrainingManager.currentTrainingBehaviour.OnAnimEnd(curAnimStateName);
					        }
					    }

						character.OnAnimEnd(curAnimStateName);
					}
				}
			}
		}

		/// <summary>
		/// Converts state velocity into this character's local space with the vertical part
		/// removed. Turn is yawVelocity divided by 720, so a yawVelocity of 360 gives 0.5. Each
		/// SetFloat is guarded by isInitialized.
		/// </summary>
		void UpdateBlendingParameters(float deltaTime)
		{
		    if (m_Hook_UpdateBlendingParameters != null)
		    {
		        m_Hook_UpdateBlendingParameters.Call(this, deltaTime);
		        return;
		    }

		    if (m_Fix_UpdateBlendingParameters != null)
		    {
		        m_Fix_UpdateBlendingParameters.Call(this, deltaTime);
		    }

		    if (!animator.isActiveAndEnabled)
				return;

			Vector3 velocityLocal = transform.InverseTransformDirection((Vector3)character.state.velocity);
			velocityLocal = Vector3.ProjectOnPlane(velocityLocal, Vector3.up);

			float turn = positioner.yawVelocity / 720.0f;

			// During StuckBoxOut every parameter keeps its previous value.
			if (character.state.behaviour == CharacterBehaviour.ID.StuckBoxOut) return;

			if (character.state.behaviour == CharacterBehaviour.ID.CharacterMove || 
				character.state.behaviour == CharacterBehaviour.ID.Dribble ||
				character.state.behaviour == CharacterBehaviour.ID.AutoDefstance ||
			    character.state.behaviour == CharacterBehaviour.ID.Defstance)
			{
				// In networked, non-replay play, the forward value comes from the distance to
				// m_vDest times 100, so being 0.01 units away already clamps to 1. A zero
				// direction forces 0.
				if (!GameModeHelper.singlePlay && !ReplayManager.isReplayingMode)
				{
					float dist = Vector3.Distance(transform.position, character.m_vDest);
					float velZ = dist * 100.0f;
				    if (character.m_vDirection == Vector3.zero)
				    {
				        velZ = 0.0f;
				    }

			        if (character.state.behaviour == CharacterBehaviour.ID.AutoDefstance ||
						character.state.behaviour == CharacterBehaviour.ID.Defstance) {
						//no code
					} else if(character.m_fBoundMoveSpeed <= -1000) {
						//리턴본드 임시방편 코드임.
						velZ = 100.0f;
			        }

					// Stored unclamped. UpdateAnimation checks for the exact value 100 written by
					// the bound-speed branch above.
					character.m_fFowardMove = velZ;
					if(animator.isInitialized) {
						animator.SetFloat("MoveForward", Mathf.Clamp(character.m_fFowardMove, -1.0f, 1.0f), 0f, deltaTime);
					}
				}
				else
				{
					// Single play and replays use the local velocity directly.
					character.m_fFowardMove = velocityLocal.z;
					if (animator.isInitialized)
					{
						animator.SetFloat("MoveForward", Mathf.Clamp(character.m_fFowardMove, -1.0f, 1.0f), 0f, deltaTime);
					}
				}
			}
			else
			{
				// While receiving, MoveForward and m_fFowardMove keep their previous values.
				if (character.state.behaviour != CharacterBehaviour.ID.Receive)
				{
					float velZ = velocityLocal.z;

					character.m_fFowardMove = velZ;
					if (animator.isInitialized)
					{
						animator.SetFloat("MoveForward", Mathf.Clamp(character.m_fFowardMove, -1.0f, 1.0f), 0f, deltaTime);
					}
				}
			}

			if (animator.isInitialized)
			{
				// A damp time of 0 applies the value at once, and it is not clamped, unlike
				// MoveForward.
				animator.SetFloat("MoveRight", velocityLocal.x, 0f, deltaTime);
			}

			if (character.state.behaviour == CharacterBehaviour.ID.CharacterMove || 
				character.state.behaviour == CharacterBehaviour.ID.Dribble)
			{
				// In networked move or dribble, turn is zeroed within 0.05 units of the
				// destination or when there is no direction, so the character does not keep
				// turning on arrival.
				if (!GameModeHelper.singlePlay && !ReplayManager.isReplayingMode)
				{
					float dist = Vector3.Distance(transform.position, character.m_vDest);
					if (dist < 0.05f) turn = 0;
				    if (character.m_vDirection == Vector3.zero)
				    {
				        turn = 0f;
				    }

					if (animator.isInitialized)
					{
						animator.SetFloat("Turn", turn, 0.01f, deltaTime);
					}
				}
				else
				{
					if (animator.isInitialized)
					{
						animator.SetFloat("Turn", turn, 0.01f, deltaTime);
					}
				}
			}
			else
			{
				if (animator.isInitialized)
				{
					animator.SetFloat("Turn", turn, 0.01f, deltaTime);
				}
			}

			// The real velocity from the positioner, in local space. Its z is cached for the
			// velocityRealZ property before it is damped into the parameter.
			Vector3 velocityReal = transform.InverseTransformDirection(positioner.realVelocity);
			_velocityRealZ = velocityReal.z;
			// 필요할경우 이 애니메이션 플래그를 사용해야함.
			// 이 특정 얘니에니션은 remote캐릭터에서 참조해서 발을 땅에 딛게해준다. 그두부분을 참조하자.
			if (animator.isInitialized)
			{
				animator.SetFloat("velocityReal.z", velocityReal.z, 0.1f, deltaTime);
			}

			if (positioner.closestChar != null)
			{
				// The nearest character's ground position expressed in this character's yaw frame.
				Vector3 v = character.position.YZero().WorldToLocalPoint(
					character.yaw, positioner.closestChar.position.YZero());
				// The distance is frozen in these defensive, move and box-out behaviours, while
				// the x and z offsets below are always updated.
				if (character.state.behaviour != CharacterBehaviour.ID.Defstance &&
					character.state.behaviour != CharacterBehaviour.ID.StuckDefence &&
					character.state.behaviour != CharacterBehaviour.ID.CharacterMove &&
					character.state.behaviour != CharacterBehaviour.ID.StuckBoxOut &&
					animator.isInitialized)
					animator.SetFloat("ClosestCharDistance", v.magnitude, 0.1f, deltaTime);

				if (animator.isInitialized)
				{
					animator.SetFloat("ClosestChar.x", v.x, 0.1f, deltaTime);
					animator.SetFloat("ClosestChar.z", v.z, 0.1f, deltaTime);
				}

			}
			else if (character.state.behaviour != CharacterBehaviour.ID.Defstance)
			{
				if (animator.isInitialized)
					animator.SetFloat("ClosestCharDistance", 1.1f, 0.1f, deltaTime);
			}

			// RemoteCharacter의 경우에만 필요한 부분  DestPlayer인 경우
			if (!Singleton<Ball>.Instance.IsOwner(character.charID))
			{
				// character space
				Vector3 ballPos = Singleton<Ball>.Instance.position;
				Vector3 ballDirPrev = character.position.WorldToLocalPoint(
					positioner.fCuryaw, ballPos);
				if (animator.isInitialized)
				{
					animator.SetFloat("Ball.z", ballDirPrev.z);
					animator.SetFloat("Ball.y", ballDirPrev.y);
					animator.SetFloat("Ball.x", ballDirPrev.x);
				}
				// The target field keeps the last look target when none is set, starting from the
				// zero vector.
				if (character.state.lookTargetPos != null)
				{
					target = (Vector3)character.state.lookTargetPos;
				}
				
				Vector3 v = character.position.WorldToLocalPoint(positioner.fCuryaw, target);

				if (animator.isInitialized)
				{
					animator.SetFloat("TargetAngle", v.Yaw());
				}
			}
		}

		void FixedUpdate()
		{
		    if (m_Hook_FixedUpdate != null)
		    {
		        m_Hook_FixedUpdate.Call(this);
		        return;
		    }

		    if (m_Fix_FixedUpdate != null)
		    {
		        m_Fix_FixedUpdate.Call(this);
		    }

		    if (DebugUI.isOn)
            {
				int hash = animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
				// The name falls back to "hash_" plus the number for states that UpdateAnimation
				// has not played yet.
				string name = states.ContainsKey(hash) ? states[hash] : "hash_" + hash;
			}
		}

		/// <summary>
		/// True for the shooting behaviours listed here. UpdateAnimation uses it to re-time the
		/// ball's release.
		/// </summary>
		public bool CheckTraceBehavior()
		{
		    if (m_Hook_CheckTraceBehavior != null)
		    {
		        return Convert.ToBoolean(m_Hook_CheckTraceBehavior.Call(this)[0]);
		    }

		    if (m_Fix_CheckTraceBehavior != null)
		    {
		        m_Fix_CheckTraceBehavior.Call(this);
		    }

		    if (character.state.behaviour == CharacterBehaviour.ID.Shoot ||
				character.state.behaviour == CharacterBehaviour.ID.FocusThreepointShot ||
				character.state.behaviour == CharacterBehaviour.ID.ThreePointFadeaway ||
				character.state.behaviour == CharacterBehaviour.ID.Layup || 
				character.state.behaviour == CharacterBehaviour.ID.Dunk || 
				character.state.behaviour == CharacterBehaviour.ID.BackstepFastFadeaway ||
				character.state.behaviour == CharacterBehaviour.ID.FeverManualThreepointshot ||
				character.state.behaviour == CharacterBehaviour.ID.ThreePointFreeThrow ||
				character.state.behaviour == CharacterBehaviour.ID.ThreePointFadeaway)
		    {
		        return true;
            }

            return false;
		}

		/// <summary>
		/// Clears downToGround on every call. A new state plays only when forced or when its name
		/// differs from the last one played, and never for an empty name or a frozen character.
		/// </summary>
		public void UpdateAnimation(CharacterState state)
		{
		    if (m_Hook_UpdateAnimation != null)
		    {
		        m_Hook_UpdateAnimation.Call(this, state);
		        return;
		    }

		    if (m_Fix_UpdateAnimation != null)
		    {
		        m_Fix_UpdateAnimation.Call(this, state);
		    }

		    character.downToGround = false;

		    // 원래는 animation이 끝났냐 안끝났냐로 판단했는데, PV를 위해서(?) 문제되는 사항은 고쳐봤음.
		    // animation이 끝났냐 안끝났냐는 긴급도가 낮아보이고, 픽업에서 Catch할때 Hand 모션나오는데 PlayAnimation 다시 불려지면서 CrossFade 꼬인게 원인임.
			if(state.forceAnimPlay || curAnimStateName != state.mecanim) {
				if (!string.IsNullOrEmpty(state.mecanim) && !character.m_bIsFreeze) {

					// 100 is the value UpdateBlendingParameters writes during the bound-speed
					// move, so the move animation is not restarted in that case.
					if(state.behaviour == CharacterBehaviour.ID.CharacterMove && 
						character.m_fBoundMoveSpeed <= -1000 && 
						character.m_fFowardMove == 100) {
						// 리턴본드중이라면 스킵해버린다.
						return;
					}

					// Seconds since the state began on the game clock, used as a fixed-time start
					// offset. A state stamped 5.0 that arrives at 5.3 starts 0.3 s into its clip.
					float t = GameTime.local - state.time;
					// TabDunk and TipIn keep their height in the animation pivot, while every
					// other behaviour is flattened to the ground.
					if (state.behaviour == CharacterBehaviour.ID.TabDunk ||
						state.behaviour == CharacterBehaviour.ID.TipIn) {
						Vector3 pos = transform.position;
						character.state.position = (Vec3)pos;
						positioner.pivotForAnim = pos;
					} else {
						Vector3 pos = transform.position.YZero();
						character.state.position = (Vec3)pos;
						positioner.pivotForAnim = pos;
					}

					if (CheckTraceBehavior())
					{
						// The lookup uses character.state.mecanim, not the incoming state's name.
						CharacterAnimation charAnim = CharacterAnimation.Find(character.table.bodyShape, character.state.mecanim);
						CharacterAnimation.Event revBallAnim = charAnim.FindEvent("ball_out");

						// On a client with a pending shot move, the flag is consumed once. The
						// ball's next state is then rescheduled to the clip's ball_out time: an
						// event at 0.4 with local time 20 gives 20.4.
						if (!character.server && character.m_bShotMove) {
							// Hooking ball_out
							character.m_bShotMove = false;
							character.m_fBallOutTime = revBallAnim.time;

							if (Singleton<Ball>.Instance.nextState != null) {
								BallState nextState = Singleton<Ball>.Instance.nextState;
								nextState.time = character.m_fBallOutTime + GameTime.local;
								Singleton<Ball>.Instance.InsertBallState(nextState);
							}
						}
					} 

					// The previous name and start time are saved on the character before being
					// overwritten.
					character.m_StrOldAnim = curAnimStateName;
					curAnimStateName = state.mecanim;

					character.m_fOldStartAniTime = character.m_fStartAniTime;
					character.m_fStartAniTime = GameTime.local;

					// 특정분기.
					if (state.forceAnimPlay && curAnimStateName == state.mecanim) {
						animator.CrossFadeInFixedTime(state.mecanim, 0f);
					} else {
						if (character.state.behaviour == CharacterBehaviour.ID.DoubleClutch ||
							character.state.behaviour == CharacterBehaviour.ID.Crossover ||
							character.state.behaviour == CharacterBehaviour.ID.DriveinLayup ||
							character.state.behaviour == CharacterBehaviour.ID.TabDunk ||
							character.state.behaviour == CharacterBehaviour.ID.TipIn ||
							character.state.behaviour == CharacterBehaviour.ID.JumpShotFakePass) {
							// These behaviours fade over 0.25 of normalized time and start from
							// the beginning. All others fade for 0.1 s and start at the offset t.
							animator.CrossFade(state.mecanim, 0.25f);
						} else {
							animator.CrossFadeInFixedTime(state.mecanim, 0.1f, 0, t);
						}
					}

					_animEnd = false;

					// Parameters are refreshed immediately so that the new state blends from
					// current values instead of waiting for the next frame.
					UpdateBlendingParameters(Time.deltaTime);

					int hash = Animator.StringToHash(curAnimStateName);
					if (!states.ContainsKey(hash))
						states.Add(hash, curAnimStateName);
				}
			}


		}

		public void OnCharacterStateChanged(CharacterState state)
		{
		    if (m_Hook_OnCharacterStateChanged != null)
		    {
		        m_Hook_OnCharacterStateChanged.Call(this, state);
		        return;
		    }

		    if (m_Fix_OnCharacterStateChanged != null)
		    {
		        m_Fix_OnCharacterStateChanged.Call(this, state);
		    }

		    UpdateAnimation(state);
		}

		public void SetNormalizedTime(float normalizedTime)
		{
		    if (m_Hook_SetNormalizedTime != null)
		    {
		        m_Hook_SetNormalizedTime.Call(this, normalizedTime);
		        return;
		    }

		    if (m_Fix_SetNormalizedTime != null)
		    {
		        m_Fix_SetNormalizedTime.Call(this, normalizedTime);
		    }

		    // Restarts the character's current mecanim at the given normalized point, with a 0.1
		    // normalized fade. It does not touch curAnimStateName or the end flag.
		    animator.CrossFade(character.state.mecanim, 0.1f, 0, normalizedTime);
		}

		public bool IsMove() {
		    if (m_Hook_IsMove != null)
		    {
		        return Convert.ToBoolean(m_Hook_IsMove.Call(this)[0]);
		    }

		    if (m_Fix_IsMove != null)
		    {
		        m_Fix_IsMove.Call(this);
		    }

		    // Reads the damped MoveForward parameter, so backward or stationary motion returns
		    // false.
		    return animator.GetFloat("MoveForward") > 0; 
		}
			
		#region 상태 용어 정리
		// state.mecanim 				-	서버에서 throw되는 애니메이션 이름 (Normal.Idle, Normal.Run)
		// char.state.mecanim			-	실제 게임플레이에서 참조하는 애니메이션 이름 (Idle.Ready, Normal.Run)
		// animator.GetClip().name		-	현재 동작하고 있는 애니메이션 이름. crossfade 처리때문에 다를 수 있음.
		// character.state.mecanim == CharacterAnimator.GetClip().name 같음.
		#endregion

        private static LuaInterface.LuaFunction m_Hook_Initialize = null;
        /// <summary>
        /// These fields are static, so a hook or fix applies to every instance. While a field is
        /// null, its method runs only its C# body.
        /// </summary>
        private static LuaInterface.LuaFunction m_Fix_Initialize = null;
        private static LuaInterface.LuaFunction m_Hook_Update = null;
        private static LuaInterface.LuaFunction m_Fix_Update = null;
        private static LuaInterface.LuaFunction m_Hook_SetSpeedCoroutine = null;
        private static LuaInterface.LuaFunction m_Fix_SetSpeedCoroutine = null;
        private static LuaInterface.LuaFunction m_Hook_GetSpeed = null;
        private static LuaInterface.LuaFunction m_Fix_GetSpeed = null;
        private static LuaInterface.LuaFunction m_Hook_ManualUpdate = null;
        private static LuaInterface.LuaFunction m_Fix_ManualUpdate = null;
        private static LuaInterface.LuaFunction m_Hook_UpdateBlendingParameters = null;
        private static LuaInterface.LuaFunction m_Fix_UpdateBlendingParameters = null;
        private static LuaInterface.LuaFunction m_Hook_FixedUpdate = null;
        private static LuaInterface.LuaFunction m_Fix_FixedUpdate = null;
        private static LuaInterface.LuaFunction m_Hook_CheckTraceBehavior = null;
        private static LuaInterface.LuaFunction m_Fix_CheckTraceBehavior = null;
        private static LuaInterface.LuaFunction m_Hook_UpdateAnimation = null;
        private static LuaInterface.LuaFunction m_Fix_UpdateAnimation = null;
        private static LuaInterface.LuaFunction m_Hook_OnCharacterStateChanged = null;
        private static LuaInterface.LuaFunction m_Fix_OnCharacterStateChanged = null;
        private static LuaInterface.LuaFunction m_Hook_SetNormalizedTime = null;
        private static LuaInterface.LuaFunction m_Fix_SetNormalizedTime = null;
        private static LuaInterface.LuaFunction m_Hook_IsMove = null;
        private static LuaInterface.LuaFunction m_Fix_IsMove = null;
	}
}
