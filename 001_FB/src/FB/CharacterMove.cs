/*
 * Drives a character's free movement. Each frame, Update waits for the game to be ready, ticks the
 * pass-request cooldown and enters or leaves the defensive-check pose. On the server it then tries
 * a fixed priority list of skill transitions from the button inputs. StartMove is the common way
 * back into movement: it will not interrupt shooting, rebound, stepback and similar animations
 * until their clips finish. After that it fills the shared state with velocity, predicted target,
 * yaw and the animation chosen by SelectAnimation, prepares interpolation through SetMove, sends a
 * move packet and notifies listeners. Pushes and pass requests are held in pushChar and
 * state.giveMeTheBall, which steer yaw and animation until cleared. Most methods first consult a
 * pair of static Lua functions that can replace or precede their C# body.
 */
using System;
using LuaInterface;

using System.Collections.Generic;
using UnityEngine;
using Config;
namespace FB
{
	public class CharacterMove : CharacterBehaviour
	{
		public Vector3 direction;

		public float arcYaw;

		public bool isInsideArc;

        /// <summary>
        /// Seconds a pass request (state.giveMeTheBall) stays active; Update clears it once
        /// giveMeTheBallElapsed goes past this value.
        /// </summary>
        private const float GIVEMETHEBALL_DURATION = 1f;

		/// <summary>
		/// Seconds added to the stepback elapsed time in StartMove, so the stepback guard releases
		/// this much earlier than the clip length; with a 0.6 s clip, movement is allowed 0.45 s
		/// after the stepback started.
		/// </summary>
		private const float LIMIT_LATENCY = 0.15f;

		/// <summary>
		/// Threshold on moveInput.sqrMagnitude, not on its length: below 0.1 (a length under about
		/// 0.316) a character with an active pass request turns to face the ball instead of its
		/// input.
		/// </summary>
		private const float MOVE_LIMIT_DIST = 0.1f;

		/// <summary>
		/// Seconds since the current pass request began; zeroed when a request starts and advanced
		/// in Update except while an alley-oop pass is pending.
		/// </summary>
		public float giveMeTheBallElapsed;

		/// <summary>
		/// Cooldown clock for pass requests, advanced by CheckPassRequest while canPassReq is false
		/// and zeroed when the cooldown ends or the component is disabled.
		/// </summary>
		private float _passReqElapsedTime;

		/// <summary>
		/// Cooldown in seconds before another pass request is allowed.
		/// </summary>
		public const float PASS_REQ_DURATION = 3f;

		/// <summary>
		/// False from the moment a pass request is made until CheckPassRequest has counted past
		/// PASS_REQ_DURATION.
		/// </summary>
		public bool canPassReq = true;

		/// <summary>
		/// Character currently pushing this one; set by OnCharacterPushed and cleared in Update
		/// once it leaves positioner.closedChars. While it is set, yaw faces it and SelectAnimation
		/// may pick the pushed animation.
		/// </summary>
		private Character pushChar;

		/// <summary>
		/// Sum of the push offsets received since pushChar was last cleared; OnEnable, OnDisable
		/// and the Update cleanup reset it to zero.
		/// </summary>
		private Vector3 pushedOffset = Vector3.zero;
		private const float PUSHED_DISTANCE_FALL = 1.0f;
		/// <summary>
		/// Read-only view of the pass-request cooldown clock.
		/// </summary>
		public float passReqElapsedTime
		{
			get
			{
				return this._passReqElapsedTime;
			}
		}

        /// <summary>
        /// Each method below pairs a hook and a fix Lua function. A non-null hook is called in
        /// place of the C# body and, for methods that return a value, its first result is converted
        /// and returned. A non-null fix is called first with its result discarded, and the C# body
        /// then runs. All start null.
        /// </summary>
        private static LuaFunction m_Hook_ChangeMaterialColor = null;
		private static LuaFunction m_Fix_ChangeMaterialColor = null;

		private static LuaFunction m_Hook_OnEnable = null;
		private static LuaFunction m_Fix_OnEnable = null;
		
		private static LuaFunction m_Hook_OnDisable = null;
		private static LuaFunction m_Fix_OnDisable = null;
		
		private static LuaFunction m_Hook_LateUpdate = null;
		private static LuaFunction m_Fix_LateUpdate = null;
		
		private static LuaFunction m_Hook_CheckPassRequest = null;
		private static LuaFunction m_Fix_CheckPassRequest = null;

		private static LuaFunction m_Hook_Update = null;
		private static LuaFunction m_Fix_Update = null;

		private static LuaFunction m_Hook_OnMoveInputChanged = null;
		private static LuaFunction m_Fix_OnMoveInputChanged = null;

		private static LuaFunction m_Hook_RectangleInputTransition = null;
		private static LuaFunction m_Fix_RectangleInputTransition = null;
		
		private static LuaFunction m_Hook_TriangleInputTransition = null;
		private static LuaFunction m_Fix_TriangleInputTransition = null;

        private static LuaFunction m_Hook_CircleInputTransition = null;
        private static LuaFunction m_Fix_CircleInputTransition = null;
        
        private static LuaFunction m_Hook_OnCharacterPushed = null;
        private static LuaFunction m_Fix_OnCharacterPushed = null;
        
        private static LuaFunction m_Hook_AngleBetweenTarget2RimAndTarget2Mine = null;
        private static LuaFunction m_Fix_AngleBetweenTarget2RimAndTarget2Mine = null;
        
        private static LuaFunction m_Hook_OnFeverInputChanged = null;
        private static LuaFunction m_Fix_OnFeverInputChanged = null;

        private static LuaFunction m_Hook_CanBehaviour = null;
        private static LuaFunction m_Fix_CanBehaviour = null;

        private static LuaFunction m_Hook_ProcessMultiBehaviour = null;
        private static LuaFunction m_Fix_ProcessMultiBehaviour = null;

        private static LuaFunction m_Hook_AnimCheck = null;
        private static LuaFunction m_Fix_AnimCheck = null;

        private static LuaFunction m_Hook_CheckRebound_1 = null;
        private static LuaFunction m_Fix_CheckRebound_1 = null;

        private static LuaFunction m_Hook_CheckScreen = null;
        private static LuaFunction m_Fix_CheckScreen = null;

        private static LuaFunction m_Hook_SelectAnimation = null;
        private static LuaFunction m_Fix_SelectAnimation = null;

        private static LuaFunction m_Hook_SetMove = null;
        private static LuaFunction m_Fix_SetMove = null;


        private static LuaFunction m_Hook_StartMove = null;
        private static LuaFunction m_Fix_StartMove = null;

        private static LuaFunction m_Hook_ProcessSingleBehaviour = null;
        private static LuaFunction m_Fix_ProcessSingleBehaviour = null;

        private static LuaFunction m_Hook_CheckColDist = null;
        private static LuaFunction m_Fix_CheckColDist = null;

        private static LuaFunction m_Hook_CanDefensiveCheck_1 = null;
        private static LuaFunction m_Fix_CanDefensiveCheck_1 = null;

        private static LuaFunction m_Hook_GetDistanceFrom = null;
        private static LuaFunction m_Fix_GetDistanceFrom = null;

        private static LuaFunction m_Hook_IsInsideCircle = null;
        private static LuaFunction m_Fix_IsInsideCircle = null;

        private static LuaFunction m_Hook_OnCharacterCollision = null;
        private static LuaFunction m_Fix_OnCharacterCollision = null;

        /// <summary>
        /// Animation name chosen by CanDefensiveCheck from the angle to the nearest opponent. It
        /// keeps its last value when that method returns false, and Update compares the animator
        /// against it to leave the check pose.
        /// </summary>
        [HideInInspector]
        public string defensiveCheckAnimation;

        /// <summary>
        /// Lets CanDefensiveCheck run at all; when false, the defensive-check pose is never
        /// entered.
        /// </summary>
        public bool isDefensiveCheck = true;

        /// <summary>
        /// Identity written into state.behaviour by StartMove, StartCharacterMove and
        /// ProcessSingleBehaviour.
        /// </summary>
        public override ID charBehavID
        {
            get { return ID.CharacterMove; }
        }
        /// <summary>
        /// Resets the skinned mesh material tint to white; called on enable and on disable.
        /// </summary>
        private void ChangeMaterialColor()
        {
			if (null != m_Hook_ChangeMaterialColor)
			{
				m_Hook_ChangeMaterialColor.Call(this);
				return;
			} 
			if (null != m_Fix_ChangeMaterialColor)
			{
				m_Fix_ChangeMaterialColor.Call(this);
			} 
            character.skinnedMeshRenderer.material.color = Color.white;
        }

        /// <summary>
        /// Position seen at the previous LateUpdate, used to detect movement for the running sound.
        /// OnEnable seeds it with the current position so the first frame does not count as
        /// movement.
        /// </summary>
        private Vector3 lastPosition = Vector3.zero;
        /// <summary>
        /// Clears push state and re-allows pass requests whenever this behaviour becomes active;
        /// the cooldown clock itself is zeroed only in OnDisable.
        /// </summary>
        private void OnEnable()
        {
			if (null != m_Hook_OnEnable)
			{
				m_Hook_OnEnable.Call(this);
				return;
			} 
			if (null != m_Fix_OnEnable)
			{
				m_Fix_OnEnable.Call(this);
			} 
            // #Group
            pushChar = null;
            pushedOffset = Vector3.zero;

            lastPosition = character.position;

			canPassReq = true;

            ChangeMaterialColor();

            // Lifts the fever dash block on the character each time free movement resumes.
            character.m_feverdashblock = false;
        }

		private void OnDisable()
		{
			if (null != m_Hook_OnDisable)
			{
				m_Hook_OnDisable.Call(this);
				return;
			} 
			if (null != m_Fix_OnDisable)
			{
				m_Fix_OnDisable.Call(this);
			} 
			// Unity's object-to-bool test is false for a destroyed character, so the tint reset is
			// skipped then, while the state resets below still run.
			if ((bool)character)
			{
				ChangeMaterialColor();
			}
			
			// #Group
			pushChar = null;
			pushedOffset = Vector3.zero;

			state.giveMeTheBall = false;
			
			// The character-level pass flag is cleared here only in training mode; outside
			// training it keeps its value.
			if(GameModeHelper.isTraining)
			{
				character.giveMeTheBall_Pass = false;
			}

			canPassReq = true;
			_passReqElapsedTime = 0f;
		}

		/// <summary>
		/// Plays the run sound on any frame where the position changed since the last LateUpdate,
		/// unless a sound is already playing on the character or the match is waiting. lastPosition
		/// is updated every frame either way, so one frame without movement stops the trigger.
		/// </summary>
		private void LateUpdate()
		{
			if (null != m_Hook_LateUpdate)
			{
				m_Hook_LateUpdate.Call(this);
				return;
			} 
			if (null != m_Fix_LateUpdate)
			{
				m_Fix_LateUpdate.Call(this);
			} 
            if (lastPosition != character.position && !character.sound.audioSource.isPlaying && Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.MatchWaiting)
            {
                Sound.Play("run", character);
            }
            lastPosition = character.position;
        }

		/// <summary>
		/// Cooldown step: while pass requests are blocked, adds the frame time until the total
		/// passes PASS_REQ_DURATION, then unblocks and zeroes it. The check comes before the add,
		/// so at 60 fps the clock reaches about 3.017 s on call 181 and the reset happens on call
		/// 182.
		/// </summary>
		private void CheckPassRequest()
		{
			if (null != m_Hook_CheckPassRequest)
			{
				m_Hook_CheckPassRequest.Call(this);
				return;
			} 
			if (null != m_Fix_CheckPassRequest)
			{
				m_Fix_CheckPassRequest.Call(this);
			} 
            if (!canPassReq)
			{
				if (_passReqElapsedTime > PASS_REQ_DURATION)
				{
					canPassReq = true;
					_passReqElapsedTime = 0f;
				}
				else
				{
					_passReqElapsedTime += Time.deltaTime;
				}
			}
		}

		/// <summary>
		/// Per-frame driver. In replay only the animator is kept in step with the recorded mecanim
		/// state. Otherwise the defensive-check pose is entered or left on every peer, and the
		/// server walks a priority list of transitions where the first success ends the frame.
		/// Finally, a stale push is dropped.
		/// </summary>
		private void Update()
		{
			if (null != m_Hook_Update)
			{
				m_Hook_Update.Call(this);
				return;
			} 
			if (null != m_Fix_Update)
			{
				m_Fix_Update.Call(this);
			} 
            if (!Singleton<GameManager>.Instance.IsReady2Play) return;

			// Runs before the replay branch, so the cooldown keeps ticking during replays.
			CheckPassRequest();

            if (ReplayManager.isReplayingMode)
			{
				// Replays only resync the animator when it drifts from state.mecanim; no
				// transitions are attempted.
				if (!character.animator.IsEqualCurrentStateMecanim(state.mecanim))
				{
					ChangeMecanimOnly(state.mecanim);
				}
			}
			else
			{
				// CanDefensiveCheck also updates targetCharacter and defensiveCheckAnimation, so
				// it must run before they are read below. The animation is switched only when it
				// is not already playing, which keeps the pose from restarting every frame.
				if (CanDefensiveCheck())
				{
					if (!character.animator.IsEqualCurrentStateMecanim(defensiveCheckAnimation))
					{
						ChangeMecanimOnly(defensiveCheckAnimation);
						
						state.lookTarget = targetCharacter.charID;
					}
				}
				else
				{
					// Leaving the pose: only if the animator still shows the check animation is it
					// replaced by the normal movement animation and the look target cleared.
					if (character.animator.IsEqualCurrentStateMecanim(defensiveCheckAnimation))
					{
						ChangeMecanimOnly(SelectAnimation());
						
						state.lookTarget = 0;
					}
				}

                // Transitions are decided on the server only. The order below is the priority, and
                // each success returns at once.
                if (server)
                {
					// With fever input held, fever and power skills are tried in this fixed order
					// before any regular input.
					if(feverInput)
					{
						if (skill.ProcessFBTransition(ID.DefenseSteal)) return;
						if (skill.ProcessFBTransition(ID.InterceptCatch)) return;
                        if (skill.ProcessFBTransition(ID.FeverInterceptCatch)) return;
                        if (skill.ProcessFBTransition(ID.StealAndCatch)) return;
						if (skill.ProcessFBTransition(ID.FeverChipout)) return;
						
						if (skill.ProcessFBTransition(ID.PowerRebound)) return;
						if (skill.ProcessFBTransition(ID.DivingSmash)) return;
						if (skill.ProcessFBTransition(ID.PowerBoxout)) return;
						if (skill.ProcessFBTransition(ID.FeverVolleyballBlocking)) return;
						if (skill.ProcessFBTransition(ID.BackstepJumpShot)) return;
						if (skill.ProcessFBTransition(ID.FeverDash)) return;
                        if (skill.ProcessFBTransition(ID.BlockAndCatch)) return;
                        if (skill.ProcessFBTransition(ID.FeverTabDunk)) return;
                        if (skill.ProcessFBTransition(ID.FeverChargeRebound)) return;
					}

					// A ball holder not in a backstep jump shot goes to Keep and stops here: in
					// single play always, otherwise only while the ball is not yet in the OWNED
					// state. The Keep result is not checked; the frame ends either way.
					if (ball.owner == character && character.state.behaviour != ID.BackstepJumpShot)
					{
						if(GameModeHelper.singlePlay)
						{
							skill.ProcessFBTransition(ID.Keep);
							return;
						}
						else if( ball.state.behaviour != BallBehaviour.ID.OWNED)
						{
							skill.ProcessFBTransition(ID.Keep);
							return;
						}
					}
					
					// Pickup is tried the same way in both modes.
					if(GameModeHelper.singlePlay)
					{
						if (skill.ProcessFBTransition(ID.Pickup))
						{
							return;
						}
					}
					else
					{
						if (skill.ProcessFBTransition(ID.Pickup))
						{
							return;
						}
					}
					
					// Circle input (shot, block, rebound) beats rectangle input, which beats cross
					// input.
					if (CircleInputTransition(character, gameManager, ball))
					{
						return;
					}

					if (RectangleInputTransition())
					{
						return;
					}

					// Cross input: diving catch first, then a pass request when a teammate holds
					// the ball and the cooldown allows, then a steal.
					if (crossInput) 
					{
						if (skill.ProcessFBTransition(ID.Divingcatch))
						{
							return;
						}

						// Pass request needs a teammate other than this character holding the
						// ball, and canPassReq still true.
						if (ball.owner != null && ball.owner.team == character.team && ball.owner != character && canPassReq)
						{
							// #Group
							canPassReq = false;
							
							// Starting a request blocks further requests for the cooldown, raises
							// both pass flags, zeroes the request timer and restarts movement so
							// SelectAnimation picks the pass-request animation.
							state.giveMeTheBall = true;
							
							character.giveMeTheBall_Pass = true;

							giveMeTheBallElapsed = 0f;
							StartMove();
							return;
						}
					
						if(skill.ProcessFBTransition(ID.Steal))
						{
							return;
						}
					}	

                    // While a jump-ball shot animation is running, triangle input and the
                    // pass-request timer are skipped for this frame.
                    if (ball.state.behaviour == BallBehaviour.ID.SHOOT && ball.state.animation.Contains("jumpball"))
					{
						return;
					}

					if (TriangleInputTransition())
					{
						return;
					}
					
					// The pass-request timer pauses while the pending pass is an alley-oop, so
					// such a request can outlast one second. Once past GIVEMETHEBALL_DURATION,
					// both flags drop and movement restarts with the normal animation.
					if (state.giveMeTheBall)
					{
						if( ball.state.passType != BallBehaviour.PassType.ALLEYOOP )
						{
							giveMeTheBallElapsed += Time.deltaTime;
						}

						if(giveMeTheBallElapsed > GIVEMETHEBALL_DURATION)
						{
							state.giveMeTheBall = false;
							
							character.giveMeTheBall_Pass = false;
							StartMove();
							return;
						}
					}
				}

				// Runs on every peer outside replay. When the pusher is no longer among the
				// positioner's close characters, push tracking is cleared and movement restarts,
				// so yaw and animation stop following it.
				if (pushChar && !positioner.closedChars.Contains(pushChar))
				{
					pushChar = null;
					pushedOffset = Vector3.zero;
					StartMove();
					return;
				}
			}
		}

        /// <summary>
        /// Decides what circle input does from the ball's state and timing, and returns true when a
        /// transition started. Ball timings are ball.state.time plus event offsets found in the
        /// ball animation. Before the ball reaches the rim the choice is ShotBlock; after it,
        /// Rebound.
        /// </summary>
        public static bool CircleInputTransition(Character character, GameManager gameManager, Ball ball)
        {
			if (null != m_Hook_CircleInputTransition)
			{
				return Convert.ToBoolean(m_Hook_CircleInputTransition.Call(character, gameManager, ball)[0]);
			} 
			if (null != m_Fix_CircleInputTransition)
			{
				m_Fix_CircleInputTransition.Call(character, gameManager, ball);
			} 
            // Without circle input, nothing is tried and false is returned.
            if (character.input.circle)
            {
                // A Pickup still inside its clip blocks circle input. The clip is looked up by
                // charanim first, and by mecanim only when charanim has no entry.
                CharacterAnimation charAnim = CharacterAnimation.Find(character.table.bodyShape, character.state.charanim);

                if (charAnim != null)
                {
                    if (character.state.charanim == "Pickup")
                    {
                        float Elapsed = GameTime.local - character.m_fStartAniTime;

                        if (Elapsed < charAnim.clip.length)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (charAnim == null)
                    {
                        charAnim = CharacterAnimation.Find(character.table.bodyShape, character.state.mecanim);

                        if (charAnim != null)
                        {
                            if (character.state.mecanim == "Pickup")
                            {
                                float Elapsed = GameTime.local - character.m_fStartAniTime;

                                if (Elapsed < charAnim.clip.length)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }

                // During a jump ball, circle input tries Rebound unless the character is picking
                // up, passing or receiving.
                if (gameManager.GetBehaviour<Jumpball>().isJumpBall)
                {
                    if (character.state.behaviour != CharacterBehaviour.ID.Pickup &&
                        character.state.behaviour != CharacterBehaviour.ID.Pass &&
                        character.state.behaviour != CharacterBehaviour.ID.Receive)
                    {
                        if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.Rebound))
                        {
                            return true;
                        }
                    }
                }

                // Shot in the air. For any type but an alley-oop pass, the ball animation's GoalIn
                // and RimCollision events decide the moment.
                if (ball.state.behaviour == BallBehaviour.ID.SHOOT)
                {
                    BallAnimation ballAnim = BallAnimation.Find(ball.state.animation);

                    float time = 0;

                    if (ball.state.type != BallBehaviour.Type.PASS_ALLEYOOP)
                    {

                        bool isLooseBall = ball.IsLooseBall();
                        if (ballAnim != null)
                        {
                            BallAnimation.Event goalInEvent = ballAnim.FindEvent("GoalIn");

                            // No GoalIn event: without RimCollision either, Rebound is tried at
                            // once; otherwise the rim time becomes the threshold for the fallback
                            // below.
                            if (goalInEvent == null)
                            {
                                BallAnimation.Event rimCollisionEvent = ballAnim.FindEvent("RimCollision");

                                if (rimCollisionEvent == null)
                                {
                                    // 2016. 05. 26 리바운드로 바로 변경
                                    if (character.skill.ProcessFBTransition(ID.Rebound))
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    time = rimCollisionEvent.time;
                                }
                            }
                            else
                            {
                                // With GoalIn, the earlier of GoalIn and RimCollision splits block
                                // from rebound. Example: ball.state.time 10, GoalIn at 1.2 and
                                // RimCollision at 0.9 give 10.9; at 10.5 ShotBlock is tried, at
                                // 11.0 Rebound. The fallback threshold below still uses GoalIn,
                                // 11.2.
                                time = goalInEvent.time;

                                float smallTime = goalInEvent.time;

                                BallAnimation.Event rimCollisionEvent = ballAnim.FindEvent("RimCollision");

                                if (rimCollisionEvent != null)
                                {
                                    if (rimCollisionEvent.time < goalInEvent.time)
                                    {
                                        smallTime = rimCollisionEvent.time;
                                    }
                                }

                                if ((smallTime + ball.state.time) > GameTime.local)
                                {

                                    if (character.skill.ProcessFBTransition(ID.ShotBlock))
                                    {

                                        return true;
                                    }
                                }
                                else
                                {
                                    // 2016. 05. 26 리바운드로 바로 변경
                                    if (character.skill.ProcessFBTransition(ID.Rebound))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }

                        // Fallback when nothing above started. Past the threshold, Rebound is
                        // tried unless picking up, passing or receiving; before it, ShotBlock
                        // unless picking up. With no ball animation the offset stays 0, so any
                        // time after ball.state.time counts as past it.
                        if ((ball.state.time + time) < GameTime.local)
                        {
                            if (character.state.behaviour != CharacterBehaviour.ID.Pickup && character.state.behaviour != CharacterBehaviour.ID.Pass && character.state.behaviour != CharacterBehaviour.ID.Receive)
                            {
                                if (character.skill.ProcessFBTransition(ID.Rebound))
                                {
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            if (character.state.behaviour != CharacterBehaviour.ID.Pickup)
                            {
                                if (character.skill.ProcessFBTransition(ID.ShotBlock))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    else if (ball.state.type == BallBehaviour.Type.PASS_ALLEYOOP)
                    {

                        // Alley-oop pass: the Alleyoop event opens the dunk window. Without a
                        // RimCollision event the window stays open after it; with one, it closes
                        // at the rim time.
                        float time_1 = 0;
                        float time_2 = 0;

                        float curTime = GameTime.local;

                        if (ballAnim != null)
                        {
                            BallAnimation.Event alleyEvent = ballAnim.FindEvent("Alleyoop");

                            if (alleyEvent != null)
                            {
                                time_1 = alleyEvent.time;

                                BallAnimation.Event rimCollisioEvent = ballAnim.FindEvent("RimCollision");

                                if (rimCollisioEvent == null)
                                {
                                    if ((curTime > ball.state.time + time_1))
                                    {
                                        if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.AlleyoopDunk))
                                        {
                                            return true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (rimCollisioEvent != null)
                                        time_2 = rimCollisioEvent.time;

                                    // Example: ball.state.time 20, Alleyoop at 0.5 and
                                    // RimCollision at 1.0. Between 20.5 and 21.0 AlleyoopDunk is
                                    // tried; after 21.0 the normal shot rules for GoalIn and
                                    // RimCollision apply. At exactly 21.0 neither branch runs.
                                    if (curTime > ball.state.time + time_1 && curTime < ball.state.time + time_2)
                                    {
                                        if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.AlleyoopDunk))
                                        {
                                            return true;
                                        }
                                    }
                                    else if (curTime > ball.state.time + time_2)
                                    {

                                        BallAnimation.Event goalInEvent = ballAnim.FindEvent("GoalIn");

                                        if (goalInEvent == null)
                                        {
                                            BallAnimation.Event rimCollisionEvent = ballAnim.FindEvent("RimCollision");

                                            if (rimCollisionEvent == null)
                                            {
                                                // 2016. 05. 26 굳이 튕겨내는 행동에서 시간을 기다릴 필요가 없다.
                                                if (character.skill.ProcessFBTransition(ID.Rebound))
                                                {
                                                    return true;
                                                }
                                            }
                                            else
                                            {
                                                time = rimCollisionEvent.time;
                                            }
                                        }
                                        else
                                        {
                                            time = goalInEvent.time;

                                            float smallTime = goalInEvent.time;

                                            BallAnimation.Event rimCollisionEvent = ballAnim.FindEvent("RimCollision");

                                            if (rimCollisionEvent != null)
                                            {

                                                if (rimCollisionEvent.time < goalInEvent.time)
                                                {
                                                    smallTime = rimCollisionEvent.time;
                                                }
                                            }

                                            if ((smallTime + ball.state.time) > GameTime.local)
                                            {
                                                if (character.skill.ProcessFBTransition(ID.ShotBlock))
                                                {
                                                    return true;
                                                }
                                            }
                                            else
                                            {
                                                // 2016. 05. 26 굳이 튕겨내는 행동에서 시간을 기다릴 필요가 없다.
                                                if (character.skill.ProcessFBTransition(ID.Rebound))
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                    }

                                    // This fallback exists only inside the rim-collision branch.
                                    // time stays 0 unless set just above, in which case it
                                    // compares against the ball's start time alone.
                                    if ((ball.state.time + time) < GameTime.local)
                                    {
                                        if (character.state.behaviour != CharacterBehaviour.ID.Pickup && character.state.behaviour != CharacterBehaviour.ID.Pass && character.state.behaviour != CharacterBehaviour.ID.Receive)
                                        {
                                            if (character.skill.ProcessFBTransition(ID.Rebound))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (character.state.behaviour != CharacterBehaviour.ID.Pickup)
                                        {
                                            if (character.skill.ProcessFBTransition(ID.ShotBlock))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (ball.state.behaviour == BallBehaviour.ID.OWNED)
                {
                    // Ball held by someone: if that holder is rebounding, or the game is in
                    // BallClear, Rebound is tried (not while picking up, passing or receiving);
                    // otherwise ShotBlock is tried (not while picking up).
                    if (ball.owner != null)
                    {
                        if (ball.owner.state.behaviour == CharacterBehaviour.ID.Rebound)
                        {
                            if (character.state.behaviour != CharacterBehaviour.ID.Pickup &&
                                character.state.behaviour != CharacterBehaviour.ID.Pass &&
                                character.state.behaviour != CharacterBehaviour.ID.Receive)
                            {
                                if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.Rebound))
                                {
                                    return true;
                                }
                            }
                        }
                        else if (gameManager.state.behaviour == GameBehaviour.ID.BallClear)
                        {
                            if (character.state.behaviour != CharacterBehaviour.ID.Pickup && character.state.behaviour != CharacterBehaviour.ID.Pass && character.state.behaviour != CharacterBehaviour.ID.Receive)
                            {
                                if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.Rebound))
                                {
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            if (character.state.behaviour != CharacterBehaviour.ID.Pickup)
                            {
                                if (character.skill.ProcessFBTransition(ID.ShotBlock))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }

                // Reached when nothing above returned true; the character recorded in the ball
                // state decides the last attempt. For anyone else: ShotBlock if the ball animation
                // has no RimCollision event, Rebound if it has one or there is no animation. For
                // that character itself: Shoot, except that a PHYSICS ball after a shot block
                // returns the Rebound result directly.
                Character tempChar = Character.GetByID(Singleton<Ball>.Instance.state.charID);
                if (character != tempChar)
                {
                    if (character.state.behaviour != CharacterBehaviour.ID.Pickup)
                    {
                        BallAnimation ballAnim = BallAnimation.Find(ball.state.animation);

                        if (ballAnim == null)
                        {
                            if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.Rebound))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            BallAnimation.Event rimCollisionEvent = ballAnim.FindEvent("RimCollision");
                            if (rimCollisionEvent == null)
                            {
                                if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.ShotBlock))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.Rebound))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (ball.state.behaviour == BallBehaviour.ID.PHYSICS)
                    {
                        if (ball.state.type == BallBehaviour.Type.SHOTBLOCK)
                        {
                            return character.skill.ProcessFBTransition(CharacterBehaviour.ID.Rebound);
                        }
                        else
                        {
                            if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot)) return true;
                        }
                    }
                    else
                    {
                        if (character.skill.ProcessFBTransition(CharacterBehaviour.ID.Shoot)) return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Triangle input tries Boxout, then Defstance. Both team sides take the same steps, and
        /// targetCharacter is cleared in every outcome, dropping the defensive-check target.
        /// Returns false without triangle input.
        /// </summary>
        public bool TriangleInputTransition()
		{
			if (null != m_Hook_TriangleInputTransition)
			{
				return Convert.ToBoolean(m_Hook_TriangleInputTransition.Call(this)[0]);
			} 
			if (null != m_Fix_TriangleInputTransition)
			{
				m_Fix_TriangleInputTransition.Call(this);
			} 
			if (triangleInput)
			{
				if (character.IsAttackTeam())
				{
					if(skill.ProcessFBTransition(ID.Boxout))
                    {
                        targetCharacter = null;
                        return true;
                    }

                    targetCharacter = null;
                    return skill.ProcessFBTransition(ID.Defstance);
				}
				else
				{
					if(skill.ProcessFBTransition(ID.Boxout))
                    {
                        targetCharacter = null;
                        return true;
                    }

					targetCharacter = null;
					return skill.ProcessFBTransition(ID.Defstance);
				}
			}
			
			return false;
		}

		/// <summary>
		/// Chipout is tried first when this character can use it. An attacker sets an
		/// OffenceScreen. A defender goes to AutoDefstance when someone holds the ball, and tries
		/// Chipout when no one does.
		/// </summary>
		public bool RectangleInputTransition()
		{
			if (null != m_Hook_RectangleInputTransition)
			{
				return Convert.ToBoolean(m_Hook_RectangleInputTransition.Call(this)[0]);
			} 
			if (null != m_Fix_RectangleInputTransition)
			{
				m_Fix_RectangleInputTransition.Call(this);
			} 
			if (rectangleInput)
			{
				// The Chipout check comes before the team test, and its transition result is
				// returned as is, with no fallback to the other skills when it fails.
				if (character.skill.CanFBBehaviour(ID.Chipout))
				{
					return skill.ProcessFBTransition(ID.Chipout);
				}

				if (character.IsAttackTeam())
				{
					return skill.ProcessFBTransition(ID.OffenceScreen);
				}
				else
				{
					if (ball.owner != null)
					{
						return skill.ProcessFBTransition(ID.AutoDefstance);
					}
					else
					{
						return skill.ProcessFBTransition(ID.Chipout);
					}					
				}				
			}
			return false;
		}

		/// <summary>
		/// A change of move input hands off to ProcessBehaviour with no extra handling here.
		/// </summary>
		public override void OnMoveInputChanged(Vector3 _moveInput)
		{
			if (null != m_Hook_OnMoveInputChanged)
			{
				m_Hook_OnMoveInputChanged.Call(this, _moveInput);
				return;
			} 
			if (null != m_Fix_OnMoveInputChanged)
			{
				m_Fix_OnMoveInputChanged.Call(this, _moveInput);
			} 
            ProcessBehaviour();
		}

        /// <summary>
        /// Handles a push by another character and always returns true. A stepback from the
        /// pusher's position starts instead of moving when three things hold: the pusher is posting
        /// up, this character is within 45 degrees of the pusher's line to the rim, and Stepback is
        /// allowed.
        /// </summary>
        public override bool OnCharacterPushed(Character other, Vector3 offset)
        {
			if (null != m_Hook_OnCharacterPushed)
			{
				return Convert.ToBoolean(m_Hook_OnCharacterPushed.Call(this, other, offset)[0]);
			} 
			if (null != m_Fix_OnCharacterPushed)
			{
				m_Fix_OnCharacterPushed.Call(this, other, offset);
			} 
            if (AngleBetweenTarget2RimAndTarget2Mine(other.position, position, rim.position) < 45 && other.state.behaviour == CharacterBehaviour.ID.Postup && skill.CanFBBehaviour(CharacterBehaviour.ID.Stepback))
            {
                skill.GetFBBehaviour<Stepback>().StartStepback(other.position,true);
                return true;
            }

            // Otherwise the offset goes straight into the synced position, and the push is
            // recorded.
            state.position = (Vec3)((Vector3)state.position + offset);

            // #Group
            bool notOnPushState = pushChar == null;

            // Only the first push of a sequence restarts movement; later pushes just replace the
            // pusher and add to pushedOffset. Example: offsets (0.1,0,0) then (0,0,0.2) leave
            // pushedOffset at (0.1,0,0.2) after one StartMove.
            pushChar = other;
            pushedOffset += offset;

            if (notOnPushState)
            {
                StartMove();
            }
            return true;
        }

        /// <summary>
        /// Unsigned angle in degrees (0 to 180, from Vector3.Angle) at the target, between its
        /// direction to the rim and its direction to the current character, with each point first
        /// passed through YZero. Example at height 0: target at the origin, rim at (0,0,5) and
        /// current at (1,0,1) give 45, which fails the strict &lt; 45 test in OnCharacterPushed;
        /// current at (0,0,1) gives 0 and passes.
        /// </summary>
        public static float AngleBetweenTarget2RimAndTarget2Mine(Vector3 targetCharacterPosition, Vector3 currentCharacterPosition, Vector3 rimPosition)
        {
			if (null != m_Hook_AngleBetweenTarget2RimAndTarget2Mine)
			{
				return Convert.ToSingle(m_Hook_AngleBetweenTarget2RimAndTarget2Mine.Call(targetCharacterPosition, currentCharacterPosition, rimPosition)[0]);
			} 
			if (null != m_Fix_AngleBetweenTarget2RimAndTarget2Mine)
			{
				m_Fix_AngleBetweenTarget2RimAndTarget2Mine.Call(targetCharacterPosition, currentCharacterPosition, rimPosition);
			} 

            Vector3 v1 = rimPosition.YZero() - targetCharacterPosition.YZero();
            Vector3 v2 = currentCharacterPosition.YZero() - targetCharacterPosition.YZero();

            return Vector3.Angle(v1, v2);
        }
        
        /// <summary>
        /// Fever input changes need no action here beyond the Lua hook and fix; Update reads
        /// feverInput directly each frame.
        /// </summary>
        public override void OnFeverInputChanged(bool _feverInput)
        {
			if (null != m_Hook_OnFeverInputChanged)
			{
				m_Hook_OnFeverInputChanged.Call(this, _feverInput);
				return;
			} 
			if (null != m_Fix_OnFeverInputChanged)
			{
				m_Fix_OnFeverInputChanged.Call(this, _feverInput);
			} 
		}
		
        /// <summary>
        /// Says whether this behaviour may take over now. It refuses while a Shoot animation is
        /// still inside its clip, and, outside AttackReady, while a rebound animation is still
        /// inside its clip. Example: a 1.2 s clip started at 5.0 gives elapsed 0.8 at 5.8, so
        /// false; from 6.2 on it can be true.
        /// </summary>
        public override bool CanBehaviour()
		{
			if (null != m_Hook_CanBehaviour)
			{
				return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
			} 
			if (null != m_Fix_CanBehaviour)
			{
				m_Fix_CanBehaviour.Call(this);
			} 
            if( state.behaviour == CharacterBehaviour.ID.Shoot)
            {
                CharacterAnimation charAnim = CharacterAnimation.Find(table.bodyShape, state.mecanim);

                if (charAnim != null)
                {
                    float Elapsed = GameTime.local - character.m_fStartAniTime;
                    
                    if (Elapsed < charAnim.clip.length)
                    {
                        return false;
                    }
                }
            }

            if (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.AttackReady)
            {
                if (CheckRebound())
                {
                    CharacterAnimation charAnim = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);

                    float Elapsed = GameTime.local - character.m_fStartAniTime;

                    if (Elapsed < charAnim.clip.length)
                    {
                        return false;
                    }
                }
            }

            return true;
		}
		
        /// <summary>
        /// Restarts movement except outside AttackReady, ExtraTimeAttack and Jumpball, in two
        /// cases. One is a character receiving (now or in its previous behaviour) that already
        /// holds the ball; the other is a character dribbling now or previously. Those cases keep
        /// the current behaviour.
        /// </summary>
        public override void ProcessMultiBehaviour()
		{
			if (null != m_Hook_ProcessMultiBehaviour)
			{
				m_Hook_ProcessMultiBehaviour.Call(this);
				return;
			} 
			if (null != m_Fix_ProcessMultiBehaviour)
			{
				m_Fix_ProcessMultiBehaviour.Call(this);
			} 
            if (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.AttackReady && Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.ExtraTimeAttack && Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.Jumpball)
            {
                if (character.state.behaviour == CharacterBehaviour.ID.Receive || character.m_OldBehaviorID == CharacterBehaviour.ID.Receive)
                {
                    if (ball.owner == character)
                    {
                        return;
                    }
                }
                if (character.state.behaviour == CharacterBehaviour.ID.Dribble || character.m_OldBehaviorID == CharacterBehaviour.ID.Dribble)
                {
                    return;
                }
            }
			
			// #Group
			StartMove();
		}

		/// <summary>
		/// False when the mecanim is one of the listed shot, pass, rebound, backstep and fake
		/// animations, or the character's mecanim is Pickup; StartMove then waits for the charanim
		/// clip to finish outside AttackReady. Any other name returns true.
		/// </summary>
		public bool AnimCheck()
		{
			if (null != m_Hook_AnimCheck)
			{
				return Convert.ToBoolean(m_Hook_AnimCheck.Call(this)[0]);
			} 
			if (null != m_Fix_AnimCheck)
			{
				m_Fix_AnimCheck.Call(this);
			} 
			if (state.mecanim == "steal_catch_fever" || state.mecanim == "driveinfakeback_right" || state.mecanim == "driveinfakeback_left" ||
			    state.mecanim == "power_boxout" || state.mecanim == "backstep_quickjumpshot_left" || state.mecanim == "backstep_quickjumpshot_right" ||
			    state.mecanim == "rebound" || state.mecanim == "rebound_fail" || state.mecanim == "power_rebound" || state.mecanim == "rebound_alleyoop" ||
			    state.mecanim == "rebound_distance" || state.mecanim == "rebound_strong" || state.mecanim == "power_rebound_distance" || state.mecanim == "pass_chest" ||
			    state.mecanim == "pass_nolook_chest" || state.mecanim == "pass_short_right" || state.mecanim == "pass_short_left" || state.mecanim == "pass_alleyoop" ||
			    state.mecanim == "pass_overhead" || state.mecanim == "pass_back" || state.mecanim == "pass_arm_back" || state.mecanim == "pass_back_right" ||
			    state.mecanim == "pass_arm_back_right" || state.mecanim == "pass_back_left" || state.mecanim == "pass_arm_back_left" || state.mecanim == "pass_left" ||
			    state.mecanim == "pass_nolook_chest_left" || state.mecanim == "pass_right" || state.mecanim == "pass_nolook_chest_right" || state.mecanim == "pass_jumpshot_left" ||
			    state.mecanim == "pass_jumpshot_right" || state.mecanim == "pass_baseball" || state.mecanim == "fadeaway_lhand" || state.mecanim == "fadeaway_rhand" ||
			    state.mecanim == "fadeaway" || state.mecanim == "jumpshot_side_right" || state.mecanim == "jumpshot_side_left" || state.mecanim == "jumpshot_quick" ||
			    state.mecanim == "jumpshot_one_hand" || state.mecanim == "jumpshot" || state.mecanim == "jumpshot_one_hand_shot" ||
				character.state.mecanim == "Pickup")
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// True when the mecanim is one of the seven rebound animations, all of which are also in
		/// AnimCheck's list. CanBehaviour and StartMove use it to hold the rebound until its clip
		/// ends.
		/// </summary>
		public bool CheckRebound()
		{
			if (null != m_Hook_CheckRebound_1)
			{
				return Convert.ToBoolean(m_Hook_CheckRebound_1.Call(this)[0]);
			} 
			if (null != m_Fix_CheckRebound_1)
			{
				m_Fix_CheckRebound_1.Call(this);
			} 
			if (character.state.mecanim == "rebound" || character.state.mecanim == "rebound_fail" || character.state.mecanim == "power_rebound" || character.state.mecanim == "rebound_alleyoop" ||
			    character.state.mecanim == "rebound_distance" || character.state.mecanim == "rebound_strong" || character.state.mecanim == "power_rebound_distance")
			{
				return true;
			}

			return false;
        }
		
        /// <summary>
        /// True outside AttackReady while a Falldown animation is still inside its clip, or within
        /// 0.5 s of a StuckScreen start; both are timed from m_fStartAniTime. StartMove stops when
        /// this is true.
        /// </summary>
        public bool CheckScreen()
		{
			if (null != m_Hook_CheckScreen)
			{
				return Convert.ToBoolean(m_Hook_CheckScreen.Call(this)[0]);
			} 
			if (null != m_Fix_CheckScreen)
			{
				m_Fix_CheckScreen.Call(this);
			} 
            if (gameManager.state.behaviour != GameBehaviour.ID.AttackReady)
            {
                if (character.state.behaviour == CharacterBehaviour.ID.Falldown)
                {
                    CharacterAnimation charAnim = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);
                    float Elapsed = GameTime.local - character.m_fStartAniTime;
                    if (Elapsed < charAnim.clip.length)
                    {
                        return true;
                    }
                }
                if (character.state.behaviour == CharacterBehaviour.ID.StuckScreen)
                {
                    float Elapsed = GameTime.local - character.m_fStartAniTime;
                    if (Elapsed < 0.5f)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Chooses the movement animation by priority: pushed, then pass request, then jump-ball
        /// stance, then Move. A pushed character in Defstance or one of the stuck behaviours keeps
        /// Move.
        /// </summary>
        private string SelectAnimation()
        {
			if (null != m_Hook_SelectAnimation)
			{
				return Convert.ToString(m_Hook_SelectAnimation.Call(this)[0]);
			} 
			if (null != m_Fix_SelectAnimation)
			{
				m_Fix_SelectAnimation.Call(this);
			} 
            string animationTag = "Move";

			if (pushChar)
			{
				if (character.state.behaviour != CharacterBehaviour.ID.Defstance && character.state.behaviour != CharacterBehaviour.ID.Stuck && 
				    character.state.behaviour != CharacterBehaviour.ID.StuckPostUp && character.state.behaviour != CharacterBehaviour.ID.StuckDefence && 
				    character.state.behaviour != CharacterBehaviour.ID.StuckBoxOut)
				{
					animationTag = "pushed"; // #Group
				}
			}
			else if (state.giveMeTheBall)
			{
				animationTag = "move_passreq"; // #2402
				// Records when the pass-request animation first started; a positive stored value
				// is kept, so repeated calls do not move it.
				if (character.m_fStartPassRequestTime <= 0)
				{
					character.m_fStartPassRequestTime = GameTime.local;
				}
			}
			else if (gameManager.state.behaviour == GameBehaviour.ID.Jumpball)
            {
                animationTag = "stand_ready";
            }

            return animationTag;
        }

		/// <summary>
		/// Returns true when the start point lies strictly within fRadius of the sphere centre.
		/// Otherwise the result depends only on whether start and end differ: true when they do,
		/// false when they coincide.
		/// </summary>
		private bool CheckCollideSphere(Vector3 vStartPos, Vector3 vEndPos, Vector3 vSphereCenter, float fRadius)
		{ 
			Vector3 vDif = vStartPos - vSphereCenter;
			float fDist = Vector3.Distance(vStartPos, vSphereCenter);
			if (fDist < fRadius)
			{
				return true;
			}
			Vector3 vDir = vEndPos - vStartPos;
			float fDirLen = vDir.magnitude;
			
			if (fDirLen==0)
				return false;
			else
				return true;
		}
        
        /// <summary>
        /// Prepares interpolation from the current transform position toward state.targetPosition,
        /// storing the direction for the client and the server start point.
        /// </summary>
        private void SetMove()
        {
			if (null != m_Hook_SetMove)
			{
				m_Hook_SetMove.Call(this);
				return;
			} 
			if (null != m_Fix_SetMove)
			{
				m_Fix_SetMove.Call(this);
			} 
            // Vector3.Normalize returns the zero vector for a near-zero difference, which the
            // check below uses to detect a target already at the current position.
            character.m_vDirection = Vector3.Normalize((Vector3)state.targetPosition - transform.position);
			state.ClientDirectionVector = (Vec3)character.m_vDirection;
            state.ServerStartPos = (Vec3)transform.position;

			// #CollideStop
			if (character.m_vDirection.x==0f && character.m_vDirection.y==0f && character.m_vDirection.z==0f)
			{ 
				// Nothing to move toward: the target collapses onto the current position and
				// CollideStop runs with it.
				state.targetPosition = (Vec3)transform.position;

				character.CollideStop(transform.position);
				
				character.state.position = (Vec3)transform.position;
            }
            else
            {
                character.state.position = (Vec3)transform.position; // 2016. 04. 22 StartPos의 값은 currentpos의 값을 사용한다.

                character.m_vStart = transform.position;
                character.m_vCurPos = transform.position;
                character.m_vDest = (Vector3)state.targetPosition;
                character.m_bInter = true;
            }

			// The interpolation endpoints are set again after either branch, so the stop case also
			// interpolates, from the current position to itself.
			character.m_vStart = transform.position;
			character.m_vCurPos = transform.position;
			character.m_vDest = (Vector3)state.targetPosition; //Group
			character.m_bInter = true;
		}

		/// <summary>
		/// Switches the character into free movement. First it returns early, changing nothing,
		/// while any of several animations must still play out; the guards below are checked in
		/// order, and any one of them blocks the start.
		/// </summary>
		public void StartMove()
		{
			if (null != m_Hook_StartMove)
			{
				m_Hook_StartMove.Call(this);
				return;
			} 
			if (null != m_Fix_StartMove)
			{
				m_Fix_StartMove.Call(this);
			} 
            // Stepback guard, skipped during Rebound. LIMIT_LATENCY is added to the elapsed time,
            // so with a 0.6 s stepback clip started at 10.0, moving is allowed from 10.45 rather
            // than 10.6.
            if (character.m_fStartStepBackTime > 0 && character.state.behaviour != CharacterBehaviour.ID.Rebound)
            {
                float elapsedTime = GameTime.local - character.m_fStartStepBackTime + LIMIT_LATENCY;
                CharacterAnimation charAnim = CharacterAnimation.Find(character.table.bodyShape, "stepback");

                if (elapsedTime < charAnim.clip.length)
                {
                    return;
                }
            }
            // Intercept and Stepback wait for their current clip; a Stepback also waits until the
            // character is within 0.01 of its interpolation destination.
            if (character.state.behaviour == CharacterBehaviour.ID.Intercept ||
                character.state.behaviour == CharacterBehaviour.ID.Stepback)
            {
                CharacterAnimation charAnim = CharacterAnimation.Find(table.bodyShape, state.mecanim);

                if (charAnim != null)
                {
                    float Elapsed = GameTime.local - character.m_fStartAniTime;
                    if (Elapsed < charAnim.clip.length)
                    {
                        return;
                    }
                }

                if(character.state.behaviour == CharacterBehaviour.ID.Stepback)
                {
                    float dist = Vector3.Distance(character.transform.position, character.m_vDest);
                    if(dist > 0.01f)
                    {
                        return;
                    }
                }
            }
            // Outside AttackReady, a Rebound behaviour waits for its clip.
            if (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.AttackReady)
            {
                if (character.state.behaviour == CharacterBehaviour.ID.Rebound)
                {
                    CharacterAnimation charAnim = CharacterAnimation.Find(table.bodyShape, state.mecanim);

                    if (charAnim != null)
                    {
                        float Elapsed = GameTime.local - character.m_fStartAniTime;
                        if (Elapsed < charAnim.clip.length)
                        {
                            return;
                        }
                    }
                }
            }

            // Shooting-timer guard, measured from m_fStartShootingTime and skipped during
            // Ceremony. It applies whenever that time is positive, whatever the current behaviour.
            if (character.m_fStartShootingTime > 0 && state.behaviour != CharacterBehaviour.ID.Ceremony)
            {
                float elapsedTime = GameTime.local - character.m_fStartShootingTime;
                CharacterAnimation charAnim = CharacterAnimation.Find(table.bodyShape, state.mecanim);

                if (charAnim != null)
                {
                    if (elapsedTime < charAnim.clip.length)
                    {
                        return;
                    }
                }
            }

            // Shoot and BackstepJumpShot wait for the current clip, timed from the animation start
            // time.
            if (character.state.behaviour == CharacterBehaviour.ID.Shoot || character.state.behaviour == CharacterBehaviour.ID.BackstepJumpShot)
            {
                CharacterAnimation charAnim = CharacterAnimation.Find(table.bodyShape, state.mecanim);

                if (charAnim != null)
                {
                    float Elapsed = GameTime.local - character.m_fStartAniTime;
                    if (Elapsed < charAnim.clip.length)
                    {
                        return;
                    }
                }
            }
            
            // Outside AttackReady, a rebound animation also waits, whatever the behaviour.
            if (Singleton<GameManager>.Instance.state.behaviour !=GameBehaviour.ID.AttackReady)
            {
                if (CheckRebound())
                {
                    CharacterAnimation charAnim = CharacterAnimation.Find(character.table.bodyShape, state.mecanim);

                    float Elapsed = GameTime.local - character.m_fStartAniTime;

                    if (Elapsed < charAnim.clip.length)
                    {
                        return;
                    }
                }
            }

            // Last guard: for the animations AnimCheck lists, the charanim clip must finish unless
            // the game is in AttackReady. A start time that is not positive skips the wait.
            CharacterAnimation charAnim2 = CharacterAnimation.Find(character.table.bodyShape, state.charanim);

            if (charAnim2 != null)
            {
                if (character.m_fStartAniTime > 0)
                {
                    float Elapsed = GameTime.local - character.m_fStartAniTime;
                    
                    if (!AnimCheck())
                    {
                        if (Singleton<GameManager>.Instance.state.behaviour != GameBehaviour.ID.AttackReady)
                        {
                            if (Elapsed < charAnim2.clip.length)
                            {
                                return;
                            }
                        }
                    }
                }
            }

            character.m_bZMoveCollide = false;
            
            // Velocity is input scaled by movement speed; input (0.6,0,0.8) at speed 5 gives
            // (3,0,4). The predicted target looks one second ahead through the positioner.
            float movementSpeed = stat.GetMovementSpeed();
            
            state.velocity = (Vec3)(moveInput * movementSpeed);

            state.position = (Vec3)transform.position;
            state.targetVelocity = state.velocity;

            Vector3 predict = positioner.GetPredictedPosition(transform.position, state.velocity, state.targetVelocity, 1f);

            // A screen or falldown stops here, after velocity and position were already written to
            // the state but before the behaviour changes.
            if (CheckScreen())
                return;



            state.behaviour = charBehavID;
            state.targetPosition = (Vec3)predict;

            // Yaw priority: face the pusher; else, during a pass request with input below
            // MOVE_LIMIT_DIST, face the ball (input (0.2,0,0.2) has sqrMagnitude 0.08); else face
            // the input direction while moving; else keep the current yaw.
            float yaw = state.yaw;

            if (pushChar)
            {
                yaw = (pushChar.position - position).Yaw();
            }
            else if (state.giveMeTheBall && moveInput.sqrMagnitude < MOVE_LIMIT_DIST)
            {
                yaw = (ball.position - position).Yaw();
            }
            else if (character.input.isMoving)
            {
                yaw = moveInput.Yaw();
            }

            // Per-start fields are reset so that no animation override, fever style, look target
            // or success flag carries over from the previous behaviour.
            state.mecanim = SelectAnimation();
            state.turn = Singleton<GameManager>.Instance.state.turn;
            state.time = GameTime.local;
            state.yaw = yaw;
            state.charanim = null;
            state.rootAnimScale = null;
            state.forceAnimPlay = false;
            state.feverStyle = 0;
            state.lookTarget = 0;
            state.collision = true; // #StartMove
            state.success = false;
            state.packetindex = character.packetindex;
            character.state.success = false;

            // During an AttackReady reset, the target is first clamped by the stage's ZBoundStage
            // using the three-point line tests. In both branches SetMove runs before the move
            // packet is sent, so its state changes are already in place.
            if (Singleton<GameManager>.Instance.state.behaviour ==GameBehaviour.ID.AttackReady && Singleton<GameManager>.Instance.m_bReset)
            {
                if (Singleton<Stage>.Instance)
                {
                    state.targetPosition = (Vec3)Singleton<Stage>.Instance.ZBoundStage(character, state.targetPosition, positioner.IsInsideThreePointLine, positioner.IsOutsideThreePointLine);
                }
                SetMove();
                character.RapidSendMovePacket("StartMove - reset");
            }
            else
            {
                SetMove();
                character.RapidSendMovePacket("StartMove");
            }

            // Notified with false; StartCharacterMove lets its caller choose.
            NotifyStateChanged(false);
        }

        /// <summary>
        /// Lighter movement start with no animation guards, no screen check, no SetMove and no
        /// packet. During a pass request the target velocity is zero, so the character stands while
        /// requesting. The target is predicted from the existing state.velocity, which is not
        /// recomputed here.
        /// </summary>
        public void StartCharacterMove(bool isNotify = false)
		{
			float yaw = state.yaw;
			
			if (pushChar)
			{
				yaw = (pushChar.position - position).Yaw();
			}
			else if (state.giveMeTheBall && moveInput.sqrMagnitude < MOVE_LIMIT_DIST)
			{
				yaw = (ball.position - position).Yaw();
			}
			else if (character.input.isMoving)
			{
				yaw = moveInput.Yaw();
			}
			
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			
			state.position = (Vec3)position.YZero();
			state.targetVelocity = (Vec3)(state.giveMeTheBall ? Vector3.zero : moveInput * stat.GetMovementSpeed());
			
			state.yaw = yaw;
			state.mecanim = SelectAnimation();
			state.charanim = null;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
			state.feverStyle = 0;
            // CanDefensiveCheck runs first and, when it returns true, has just stored the nearest
            // opponent in targetCharacter, whose id becomes the look target.
            state.lookTarget = CanDefensiveCheck() == true ? targetCharacter.charID : 0;
			state.collision = true; // #StartMove
			state.targetPosition = (Vec3)(positioner.GetPredictedPosition(position, state.velocity, state.targetVelocity, 1f));
			
			state.packetindex = character.packetindex;

			NotifyStateChanged(isNotify);
		}
        
        /// <summary>
        /// Refreshes the movement state in place, without guards or target prediction. Its
        /// animation choice mirrors SelectAnimation but picks pushed even in Defstance or the stuck
        /// behaviours, and it does not record the pass-request start time.
        /// </summary>
        public override void ProcessSingleBehaviour()
        {
			if (null != m_Hook_ProcessSingleBehaviour)
			{
				m_Hook_ProcessSingleBehaviour.Call(this);
				return;
			} 
			if (null != m_Fix_ProcessSingleBehaviour)
			{
				m_Fix_ProcessSingleBehaviour.Call(this);
			} 
			
			float yaw = state.yaw;
			
			if (pushChar)
			{
				yaw = (pushChar.position - position).Yaw();
			}
			else if (state.giveMeTheBall && moveInput.sqrMagnitude < MOVE_LIMIT_DIST)
			{
				yaw = (ball.position - position).Yaw();
			}
			else if (character.input.isMoving)
			{
				yaw = moveInput.Yaw();
			}

            string animationTag = "Move";

			if (pushChar)
			{
				animationTag = "pushed";
			}
			else if (state.giveMeTheBall)
			{
				animationTag = "move_passreq";
			}
			else if (gameManager.state.behaviour == GameBehaviour.ID.Jumpball)
			{
				animationTag = "stand_ready";
			}			
			
			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			
			state.position = (Vec3)position.YZero();
			state.targetVelocity = (Vec3)(state.giveMeTheBall ? Vector3.zero : moveInput * stat.GetMovementSpeed());
			
			state.yaw = yaw;
			state.mecanim = animationTag;
			state.charanim = null;
			state.rootAnimScale = null;
			state.forceAnimPlay = false;
            state.lookTarget = CanDefensiveCheck() == true ? targetCharacter.charID : 0;
			state.collision = true; // #StartMove

			NotifyStateChanged(false);
		}

		/// <summary>
		/// True when any other character (matched by charID) stands closer than 3 units; false for
		/// an empty or single-character list.
		/// </summary>
		public bool CheckColDist()
		{
			if (null != m_Hook_CheckColDist)
			{
				return Convert.ToBoolean(m_Hook_CheckColDist.Call(this)[0]);
			} 
			if (null != m_Fix_CheckColDist)
			{
				m_Fix_CheckColDist.Call(this);
			} 
            List<Character> Chars = Character.GetAll();

			for (int i = 0; i < Chars.Count; ++i)
			{
				Character t_cha = Chars[i];

				if(t_cha.charID == character.charID)
					continue;

				float fDist = Vector3.Distance(character.transform.position,t_cha.transform.position);

				if(fDist < 3f)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Decides whether a defender should show a defensive check toward the nearest opponent,
		/// and updates targetCharacter and defensiveCheckAnimation as side effects. It is false for
		/// a bound-move speed at or below -1000, during a collision, when disabled, for the
		/// attacking team, or when nobody holds the ball.
		/// </summary>
		public bool CanDefensiveCheck()
		{
			if (null != m_Hook_CanDefensiveCheck_1)
			{
				return Convert.ToBoolean(m_Hook_CanDefensiveCheck_1.Call(this)[0]);
			} 
			if (null != m_Fix_CanDefensiveCheck_1)
			{
				m_Fix_CanDefensiveCheck_1.Call(this);
			} 

			if (character.m_fBoundMoveSpeed <= -1000f)
				return false;

			if (character.m_bOnCollide)
				return false;

			if( isDefensiveCheck == false)
				return false;

			if(character.IsAttackTeam())
				return false;

            if (ball.owner == null)
				return false;

            // A target that left the circle is dropped, though the search below replaces
            // targetCharacter either way.
            if (targetCharacter != null)
            {
                if (IsInsideCircle(targetCharacter) == false)
                {
                    targetCharacter = null;
                }
            }

            List<Character> opponents =  Character.GetAllByTeam(Character.OpponentTeam(character.team));

			if (opponents == null || opponents.Count == 0)
			{
				return false;
			}
			
			Character close = null;

			// The nearest opponent inside RADIUS wins, and ties keep the earlier one. Example:
			// opponents at 2.5, 1.8 and 3.2 give the one at 1.8.
			for (int i=0; i<opponents.Count ; ++i)
			{
				if (IsInsideCircle(opponents[i]))
				{
					if (close != null)
					{
						if (GetDistanceFrom(opponents[i]) < GetDistanceFrom(close))
						{
							close = opponents[i];
						}
					}
					else
					{
						close = opponents[i];
					}
				}
			}

			if (close == null)
			{
				targetCharacter = null;
				return false;
			}
			else
			{
				targetCharacter = close;

                Vector3 model = close.position - character.position;
                // Facing for the check comes from target velocity in single play and from the
                // interpolation direction otherwise.
                Vector3 moveDirection = GameModeHelper.singlePlay ? (Vector3)character.state.targetVelocity : character.m_vDirection;
                Vector3 forward = Vector3.Normalize(moveDirection);

                float angle = VectorEx.SignedAngle(model, forward, Vector3.up);

                // Signed angle bands: 135 to 180 in either sign is behind, and -45 to 45 is in
                // front, with 0 counting as front. A zero direction counts as idle only when
                // neither band matched. Anything else, such as 90, returns false but leaves
                // targetCharacter set and the previous animation name in place.
                bool back = angle >= 135f && angle <= 180f || angle <= -135f && angle >= -180f;
                bool front = angle >= 0f && angle <= 45f || angle <= 0f && angle >= -45f;
                bool idle = forward == Vector3.zero;

                if (back)
                {
                    defensiveCheckAnimation = "defensive_check_back";
                }
                else if (front)
                {
                    defensiveCheckAnimation = "defensive_check_front";
                }
                else if (idle)
                {
                    defensiveCheckAnimation = "defensive_check_stand";
                }

                if (back == false && front == false && idle == false)
                    return false;

				return true;
			}			
		}

		/// <summary>
		/// Straight-line distance between the two characters' positions, height included.
		/// </summary>
		private float GetDistanceFrom(Character oppenent)
		{
			if (null != m_Hook_GetDistanceFrom)
			{
				return Convert.ToSingle(m_Hook_GetDistanceFrom.Call(this, oppenent)[0]);
			} 
			if (null != m_Fix_GetDistanceFrom)
			{
				m_Fix_GetDistanceFrom.Call(this, oppenent);
			} 
            return Vector3.Distance(character.position, oppenent.position);
		}

        /// <summary>
        /// Radius of the defensive-check circle. The test is inclusive, so an opponent exactly 3
        /// units away is inside.
        /// </summary>
        private const float RADIUS = 3f; //Circle Radius

        /// <summary>
        /// Opponent chosen by CanDefensiveCheck as the defensive-check and look target;
        /// TriangleInputTransition clears it.
        /// </summary>
        private Character targetCharacter = null;

        private bool IsInsideCircle(Character opponent)
        {
			if (null != m_Hook_IsInsideCircle)
			{
				return Convert.ToBoolean(m_Hook_IsInsideCircle.Call(this, opponent)[0]);
			} 
			if (null != m_Fix_IsInsideCircle)
			{
				m_Fix_IsInsideCircle.Call(this, opponent);
			} 
            if (GetDistanceFrom(opponent) <= RADIUS)
            {
                return true;
            }

            return false;
		}
        
        /// <summary>
        /// Server-side reactions to touching another character: falling back from stronger drills
        /// and from marked dunks or layups. In single play or basic training it also decides
        /// whether running into an opponent's screen knocks this character down.
        /// </summary>
        public override void OnCharacterCollision(Character other)
        {
			if (null != m_Hook_OnCharacterCollision)
			{
				m_Hook_OnCharacterCollision.Call(this, other);
				return;
			} 
			if (null != m_Fix_OnCharacterCollision)
			{
				m_Fix_OnCharacterCollision.Call(this, other);
			} 
            if (server && other.team != character.team)
            {
                switch (other.state.behaviour)
                {
                    // Equal or greater power in the driller makes this character fall back. For
                    // example, 70 against 65 gives 5 and triggers; 65 against 70 gives -5 and does
                    // not.
                    case CharacterBehaviour.ID.MikanDrill:
                        float smallDistance = other.stat.data.power - stat.data.power;

                        if (smallDistance >= 0)
                        {
                            skill.GetFBBehaviour<Fallback>().StartFallback(other.position, true);
                            return;
                        }
                        break;
                    // Dunk and layup share this rule: fallback starts when the attacker has
                    // marking characters and this peer is not observing. The condition reads as
                    // (ball not loose and the user character in CharacterMove) or the user
                    // character in Defstance, and it tests Character.user rather than this
                    // character.
                    case CharacterBehaviour.ID.Dunk:
                        List<Character> positioningTargets = other.stat.GetMarkingCharacters(other.position, Singleton<Stage>.Instance.rim.position, 60f, 0.6f);
                        if (positioningTargets.Count > 0)
                        {
                            if(Singleton<GameManager>.Instance.m_bMyObserverMode == false)
                            {
                                if (ball.IsLooseBall() == false && CharacterBehaviour.ID.CharacterMove == Character.user.state.behaviour || Character.user.state.behaviour == CharacterBehaviour.ID.Defstance)
                                {
                                    skill.GetFBBehaviour<Fallback>().StartFallback(other.position, true);
                                }
                            }                            
                        }
                        break;
                    case CharacterBehaviour.ID.Layup:
                        List<Character> positioningTargets2 = other.stat.GetMarkingCharacters(other.position, Singleton<Stage>.Instance.rim.position, 60f, 0.6f);
                        if (positioningTargets2.Count > 0)
                        {
                            if (Singleton<GameManager>.Instance.m_bMyObserverMode == false)
                            {
                                if (ball.IsLooseBall() == false && CharacterBehaviour.ID.CharacterMove == Character.user.state.behaviour || Character.user.state.behaviour == CharacterBehaviour.ID.Defstance)
                                {
                                    skill.GetFBBehaviour<Fallback>().StartFallback(other.position, true);
                                }
                            }
                        }
                        break;
                }
            }

			if (server)
			{
				// #SCR47002
				// #SCR49409 : 보크아웃의 수비, SwitchHost의 행동으로, 포지션이 변경된 캐릭터가 스크린을 거는 일이 없도록 조건 추가
				if ( GameModeHelper.singlePlay || GameModeHelper.isBasicTraining )
				{
					// Screen check: this character must be moving into an opposing OffenceScreen,
					// and neither of the two may be in the other's previous close-character list.
					if( character.input.isMoving && other.team != character.team && other.state.behaviour == ID.OffenceScreen )
					{
						if( !character.GetComponent<CharacterPosition>().beforeClosedChars.Contains(other) &&
						    !other.GetComponent<CharacterPosition>().beforeClosedChars.Contains(character) )
						{
							// User 캐릭터 Screen
							if(GameModeHelper.isBasicTraining)
							{
								if(gameManager.basicTrainingManager.currentTrainingBehaviour.charBehavID == CharacterBehaviour.ID.OffenceScreen)
								{
								    // In basic training the screen always knocks down when the
								    // current lesson is OffenceScreen, followed by
								    // ProgressTask(false); the method returns in every
								    // basic-training case.
								    base.GetComponent<Falldown>().StartFalldown(other.position);
									gameManager.basicTrainingManager.currentTrainingBehaviour.ProgressTask(false);
								}

								return;
							}
                            // 경기 모드 Screen

                            Vector3 theirForward = other.transform.forward;
                            // Only the screener's horizontal facing counts. Vector3.Angle yields 0
                            // to 180, so the band admits angles above 135, meaning this character
                            // runs roughly against the way the screener faces; the knockdown then
                            // happens with the stat-derived percentage.
                            theirForward.y = 0;
                            float dif = Vector3.Angle(moveInput, theirForward);

                            if (dif > 135 && dif < 225 && character.state.behaviour != CharacterBehaviour.ID.Falldown)
                            {
                                float percent = stat.GetScreenFallDownPercent(character, other);
                                bool screen = RandomEx.Percent(percent);

                                if (screen)
                                {
                                    base.GetComponent<Falldown>().StartFalldown(other.position);
                                }
                            }
                        }
                        
                    }
					else if( character.input.isMoving && other.team != character.team && other.state.behaviour == ID.Defstance )
					{
						// Running into an opposing Defstance at an angle above 135 clears the move
						// input instead of knocking down.
						Vector3 theirForward = other.transform.forward;
                        theirForward.y = 0;
                        float dif = Vector3.Angle( moveInput, theirForward );
						
                        if (dif > 135 && dif < 225)
                        {
                            character.input.move = Vector3.zero;
                        }
                    }
				}
			}
		}
	}
}
