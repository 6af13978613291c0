/*
 * Drives a character's alley-oop dunk: it decides whether the character may take an alley-oop pass
 * in flight, whether the catch is in reach, and then starts either the dunk or a fallback rebound
 * animation. SetAnimationInventory registers the dunk and rebound clips by category. CanBehaviour
 * and CheckAlleyoopDunkDist act as the gate. The Process methods write the shared CharacterState
 * and announce it, with ball requests in single play and a client message in multi play. Each
 * virtual step first consults a static Lua function pair: a set m_Hook_ replaces the C# body,
 * while its companion m_Fix_ runs first and lets the body continue.
 */
using System;
using UnityEngine;

namespace FB
{
	public class AlleyoopDunk : CharacterBehaviour
	{
		/// <summary>
		/// Each member's name is the category key passed to the animation inventory. normal is the
		/// successful dunk; the others are rebound fallbacks that SelectAnimation picks by where
		/// the ball will be.
		/// </summary>
		protected enum Type
		{
			normal = 0,
			failenormal = 1,
			low = 2,
			front = 3,
			left = 4,
			right = 5,
			back = 6,
			fail = 7
		}
		/// <summary>
		/// Returned by GetBallInPosition only while isBallInPosCalculated is true; OnDisable clears
		/// that flag.
		/// </summary>
		private Vector3 ballInPos;
		private bool isBallInPosCalculated;
		private static LuaInterface.LuaFunction m_Hook_OnDisable = null;
		private static LuaInterface.LuaFunction m_Fix_OnDisable;
		protected AlleyoopDunk.Type type;
		public override CharacterBehaviour.ID charBehavID
		{
			get
			{
				return CharacterBehaviour.ID.AlleyoopDunk;
			}
		}
		private void OnDisable()
		{
            // A set hook takes over completely and skips the flag reset below.
            if (AlleyoopDunk.m_Hook_OnDisable != null)
            {
                AlleyoopDunk.m_Hook_OnDisable.Call(this);
                return;
            }
            if (AlleyoopDunk.m_Fix_OnDisable != null)
            {
                AlleyoopDunk.m_Fix_OnDisable.Call(this);
            }
			this.isBallInPosCalculated = false;
		}
		/// <summary>
		/// Reads the ball_in event cached by Initialize, so it is false until Initialize has run.
		/// Otherwise it repeats the reach test at that event's time offset.
		/// </summary>
		public bool Succees
		{
			get
			{
				if (this.dunkAlleyoopBallInEvent == null)
				{
					return false;
				}
				return this.CheckAlleyoopDunkDist(this.dunkAlleyoopBallInEvent.time);
			}
		}
		private static LuaInterface.LuaFunction m_Hook_Initialize;
        private static LuaInterface.LuaFunction m_Fix_Initialize;
        
		public override bool Initialize()
		{
			if (AlleyoopDunk.m_Hook_Initialize != null)
            {
                return System.Convert.ToBoolean(AlleyoopDunk.m_Hook_Initialize.Call(this)[0]);
            }
			if (AlleyoopDunk.m_Fix_Initialize != null)
            {
                AlleyoopDunk.m_Fix_Initialize.Call(this);
            }
            // The ball_in event is looked up once here for Succees. The inventory is built with
            // reset false, so an inventory that already exists is kept.
            this.recalculateScale = true;
            this.dunkAlleyoopBallInEvent = base.AnimEvent("dunk_alleyoop", "ball_in");
            this.SetAnimationInventory(false);
            return base.Initialize();
		}
		private static LuaInterface.LuaFunction m_Hook_SetAnimationInventory;
        private static LuaInterface.LuaFunction m_Fix_SetAnimationInventory;
        
		public override void SetAnimationInventory(bool reset = false)
		{
			if (AlleyoopDunk.m_Hook_SetAnimationInventory != null)
            {
                AlleyoopDunk.m_Hook_SetAnimationInventory.Call(this, reset);
            }
            else
            {
                if (AlleyoopDunk.m_Fix_SetAnimationInventory != null)
                {
                    AlleyoopDunk.m_Fix_SetAnimationInventory.Call(this, reset);
                }
                // Rebuilds only when no inventory exists yet or the caller asks for a reset. That
                // makes the call from CanBehaviour cheap once the inventory is built.
                if (this.animationInventory == null || reset)
                {
                    if (this.animationInventory == null)
                    {
                        this.animationInventory = new AnimationInventory();
                    }     
                    else
                    {
                        this.animationInventory.Reset();
                    }
                    // Every category below gets a single clip entry, so choosing a category with
                    // SetCategory selects that clip.
                    this.animationInventory.Initialize(this.character, this.charBehavID, AnimationInventory.StyleType.Default, new string[]
					{
						this.charBehavID.ToString().ToLower()
					});
                    this.animationInventory.AddItemToInventory(AlleyoopDunk.Type.normal.ToString(), "dunk_alleyoop", 0u, 1u);
                    this.animationInventory.AddItemToInventory(AlleyoopDunk.Type.failenormal.ToString(), "rebound", 0u, 1u);
                    this.animationInventory.AddItemToInventory(AlleyoopDunk.Type.low.ToString(), "rebound_low", 0u, 1u);
                    this.animationInventory.AddItemToInventory(AlleyoopDunk.Type.front.ToString(), "rebound_front", 0u, 1u);
                    this.animationInventory.AddItemToInventory(AlleyoopDunk.Type.left.ToString(), "rebound_left", 0u, 1u);
                    this.animationInventory.AddItemToInventory(AlleyoopDunk.Type.right.ToString(), "rebound_right", 0u, 1u);
                    this.animationInventory.AddItemToInventory(AlleyoopDunk.Type.back.ToString(), "rebound_back", 0u, 1u);
                    this.animationInventory.AddItemToInventory(AlleyoopDunk.Type.fail.ToString(), "rebound_fail", 0u, 1u);
                }
            }
		}
		private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        
		public override bool CanBehaviour()
		{
			if (AlleyoopDunk.m_Hook_CanBehaviour != null)
            {
                return System.Convert.ToBoolean(AlleyoopDunk.m_Hook_CanBehaviour.Call(this)[0]);
            }
			if (AlleyoopDunk.m_Fix_CanBehaviour != null)
            {
                AlleyoopDunk.m_Fix_CanBehaviour.Call(this);
            }
            // The checks run in order and the first failure returns false: attacking team, not in
            // BallClear, SG or PF only, not already dunking, then the ball must be an unscored
            // alley-oop pass in flight.
            if (TrainingManager.forceSkillAutoPlaySuccess)
			{
				return true;
			}
			if (!base.character.IsAttackTeam())
			{
				return false;
			}
			if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
			{
				return false;
			}
			if (base.character.gamePosition != Character.GamePosition.SG && base.character.gamePosition != Character.GamePosition.PF)
			{
				return false;
			}
			if (this.state.behaviour == CharacterBehaviour.ID.AlleyoopDunk)
			{
				return false;
			}
			// The catch window opens at the ball animation's Alleyoop event and, if a RimCollision
			// event exists, closes at it. Both are offsets from ball.state.time. Example: state
			// time 10, Alleyoop 0.8, RimCollision 1.2 gives a window from 10.8 to 11.2.
			if (this.ball.state.behaviour == BallBehaviour.ID.SHOOT && this.ball.state.type == BallBehaviour.Type.PASS_ALLEYOOP && !this.ball.state.goalIn)
			{
				BallAnimation ballAnimation = BallAnimation.Find(this.ball.state.animation);
				if (ballAnimation == null)
				{
					return false;
				}
				BallAnimation.Event @event = ballAnimation.FindEvent("Alleyoop");
				if (@event != null)
				{
					float time = @event.time;
					float local = GameTime.local;
					BallAnimation.Event rimEvent = ballAnimation.FindEvent("RimCollision");
					if (rimEvent == null)
					{
						if (local < this.ball.state.time + time)
						{
							return false;
						}
					}
					else if (rimEvent != null)
					{
						float rimTime = rimEvent.time;
						if (local < this.ball.state.time + time)
						{
							return false;
						}
						if (local > this.ball.state.time + rimTime)
						{
							return false;
						}
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			// Makes sure the inventory exists before a caller starts the behaviour; an existing
			// one is left untouched.
			this.SetAnimationInventory(false);
			return true;
		}
		private static LuaInterface.LuaFunction m_Hook_CheckAlleyoopDunkDist;
        private static LuaInterface.LuaFunction m_Fix_CheckAlleyoopDunkDist;
        
		/// <summary>
		/// ballInTime is an offset from now, used to predict where the ball will be when the hands
		/// meet it. Every test must pass, and the first failure returns false.
		/// </summary>
		protected bool CheckAlleyoopDunkDist(float ballInTime)
		{
			if (AlleyoopDunk.m_Hook_CheckAlleyoopDunkDist != null)
            {
                return System.Convert.ToBoolean(AlleyoopDunk.m_Hook_CheckAlleyoopDunkDist.Call(this,ballInTime)[0]);
            }
			if (AlleyoopDunk.m_Fix_CheckAlleyoopDunkDist != null)
            {
                AlleyoopDunk.m_Fix_CheckAlleyoopDunkDist.Call(this,ballInTime);
            }
            if (TrainingManager.forceSkillAutoPlaySuccess)
			{
				return true;
			}
			if (Vector3.Distance(this.rim.position.YZero(), this.position.YZero()) > Define.RANGE_ALLEYOOP_DUNK)
			{
				return false;
			}
			// A predicted ball below 2.5 in height is too low to dunk.
			Vector3 o = this.ball.PredictPosition(GameTime.local + ballInTime, false);
			if (o.y < 2.5f)
			{
				return false;
			}
			Vector3 position = this.character.transform.position;
			float ballDistance = Vector3.Distance(o, position);
			float reboundDistance = this.stat.GetReboundDistance(CharacterBehaviour.ID.None, true);
			bool isDoingBoxout;
			// Reach shrinks to 85% while the Rebound behaviour reports being affected. Example: a
			// rebound distance of 3 becomes 2.55.
			reboundDistance *= ((!this.skill.GetFBBehaviour<Rebound>().IsAffected(out isDoingBoxout)) ? 1f : 0.85f);
			if (ballDistance > reboundDistance)
			{
				return false;
			}
			// Horizontal distances use YZero so height is ignored. The player must be within 1 of
			// the ball now, and the predicted catch point must be within 2 of the rim.
			if (Vector3.Distance(this.position.YZero(), this.ball.position.YZero()) > 1f)
			{
				return false;
			}
			if (Vector3.Distance(o.YZero(), this.rim.position.YZero()) > 2f)
			{
				return false;
			}
			return this.IsWithinCorrectArea();
		}
		private static LuaInterface.LuaFunction m_Hook_GetShootPercent;
        private static LuaInterface.LuaFunction m_Fix_GetShootPercent;
        
		public virtual float GetShootPercent()
		{
			if (AlleyoopDunk.m_Hook_GetShootPercent != null)
            {
                return System.Convert.ToSingle(AlleyoopDunk.m_Hook_GetShootPercent.Call(this)[0]);
            }
			if (AlleyoopDunk.m_Fix_GetShootPercent != null)
            {
                AlleyoopDunk.m_Fix_GetShootPercent.Call(this);
            }
            // Training outside SkillPlay always scores; otherwise the stat table gives the percent
            // for this behaviour.
            if (GameModeHelper.isTraining && Singleton<GameManager>.Instance.trainingManager.trainingState != TrainingManager.State.SkillPlay)
			{
				return 100f;
			}
			return this.stat.GetShootPercent(this.charBehavID, 0f, 0f);
		}
		private static LuaInterface.LuaFunction m_Hook_IsInArcOfYaw;
        private static LuaInterface.LuaFunction m_Fix_IsInArcOfYaw;
        
		/// <summary>
		/// Tests the predicted ball, flattened to the floor, against an arc of the given yaw around
		/// the character. The calls pass 5 and 90 to PointInArc.
		/// </summary>
		private bool IsInArcOfYaw(float yaw, Vector3 ballInPosition)
		{
			if (AlleyoopDunk.m_Hook_IsInArcOfYaw != null)
            {
                return System.Convert.ToBoolean(AlleyoopDunk.m_Hook_IsInArcOfYaw.Call(this, yaw, ballInPosition)[0]);
            }
			if (AlleyoopDunk.m_Fix_IsInArcOfYaw != null)
            {
                AlleyoopDunk.m_Fix_IsInArcOfYaw.Call(this, yaw, ballInPosition);
            }
            bool result = VectorEx.PointInArc(this.character.position.YZero(), 5f, 90f, yaw, ballInPosition.YZero());
			if (DebugUI.isOn)
			{
				DebugUI.CircularSector("IsInArcOfYaw", this.character.position.YZero(), Define.MAX_DISTANCE_BETWEEN_BALL_AND_PLAYER, 5f, yaw);
				DebugUI.Sphere("ballInPosition", ballInPosition.YZero(), 0.15f, ColorEx.LightSteelBlue);
			}
			return result;
		}
		private static LuaInterface.LuaFunction m_Hook_SelectAnimation;
        private static LuaInterface.LuaFunction m_Fix_SelectAnimation;
        
		/// <summary>
		/// Picks the fallback rebound category and stores it in type. It predicts the ball at the
		/// rebound clip's ball_in time, or uses the current ball position when that event is
		/// missing.
		/// </summary>
		protected virtual void SelectAnimation()
		{
			if (AlleyoopDunk.m_Hook_SelectAnimation != null)
			{
				AlleyoopDunk.m_Hook_SelectAnimation.Call(new object[]{this});
				return;
			}
            if (AlleyoopDunk.m_Fix_SelectAnimation != null)
            {
                AlleyoopDunk.m_Fix_SelectAnimation.Call(new object[]{this});
            }
			this.type = AlleyoopDunk.Type.failenormal;
			CharacterAnimation.Event @event = CharacterAnimation.Find(this.character.table.bodyShape, "rebound").FindEvent("ball_in");
			Vector3 to;
			if (@event != null)
			{
				to = this.ball.PredictPosition(GameTime.local + @event.time, false);
			}
			else
			{
				to = this.ball.position;
			}
			// The signed angle is only drawn by the debug display; the choice below does not use
			// it.
			float angle = VectorEx.SignedAngle((to.YZero() - this.character.position.YZero()).normalized, this.character.transform.forward);
			if (DebugUI.isOn)
			{
				DebugUI.Line("ReboundFrom", this.character.position.YZero(), to.YZero());
				DebugUI.Line("ReboundTo", this.character.position.YZero(), this.character.position.YZero() + this.character.transform.forward);
				DebugUI.Text(this.character.transform, "ReboundAngle", angle);
			}
			// A ball within 1 horizontally becomes low when at most 2 high, or stays failenormal
			// when higher. Farther balls are tested against front, then right, then back. Anything
			// matching none of these ends as left.
			if (Vector3.Distance(this.character.position.YZero(), to.YZero()) <= 1f)
			{
				if (to.y <= 2f)
				{
					this.type = AlleyoopDunk.Type.low;
				}
				if (DebugUI.isOn)
				{
					DebugUI.Text(this.character.transform, "Animation", this.type.ToString());
				}
			}
			else
			{
				if (this.IsInArcOfYaw(VectorEx.Yaw(this.character.transform.forward), to.YZero()))
				{
					this.type = AlleyoopDunk.Type.front;
				}
				else
				{
					if (this.IsInArcOfYaw(VectorEx.Yaw(this.character.transform.right), to.YZero()))
					{
						this.type = AlleyoopDunk.Type.right;
					}
					else
					{
						if (this.IsInArcOfYaw(VectorEx.Yaw(-this.character.transform.forward), to.YZero()))
						{
							this.type = AlleyoopDunk.Type.back;
						}
						else
						{
							this.type = AlleyoopDunk.Type.left;
						}
					}
				}
			}
			DebugUI.Text(this.character.transform, "Animation", this.type.ToString());
		}
		private static LuaInterface.LuaFunction m_Hook_StartFailMultiAlleyoopDunk;
        private static LuaInterface.LuaFunction m_Fix_StartFailMultiAlleyoopDunk;
        
		/// <summary>
		/// The failed catch in multi play. It plays the selected rebound facing the ball, stops the
		/// character, and sends the state on the character's client channel before notifying
		/// listeners.
		/// </summary>
		private void StartFailMultiAlleyoopDunk()
		{
			if (AlleyoopDunk.m_Hook_StartFailMultiAlleyoopDunk != null)
			{
				AlleyoopDunk.m_Hook_StartFailMultiAlleyoopDunk.Call(new object[]{this});
				return;
			}
            if (AlleyoopDunk.m_Fix_StartFailMultiAlleyoopDunk != null)
            {
                AlleyoopDunk.m_Fix_StartFailMultiAlleyoopDunk.Call(new object[]{this});
            }
			// SelectAnimation must run before SetCategory, and SetCategory before the inventory
			// name is read into mecanim and charanim.
			this.SelectAnimation();
			this.animationInventory.SetCategory(this.type.ToString());
			this.state.behaviour = this.charBehavID;
			this.state.turn = Singleton<GameManager>.Instance.state.turn;
			this.state.time = GameTime.local;
			this.state.position = this.character.transform.position.YZero();
			this.state.yaw = this.animationInventory.CalcYaw(this.ball.position.YZero());
			this.state.velocity = Vector3.zero;
			this.state.targetVelocity = Vector3.zero;
			this.state.lookTarget = 0u;
			this.state.success = false;
			this.state.mecanim = this.animationInventory.name;
			this.state.charanim = this.animationInventory.name;
			this.state.rootAnimScale = this.GetRootAnimScale();
			this.state.targetPosition = this.GetMoveStopPosition();
			this.character.CharacterStop(this.character.transform.position);
			// ServerLastestTime carries the time elapsed since CharacterManager last recorded a
			// shoot receive.
			float receiveElapsed = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootReceiveTime;
			float shootingElapsed = GameTime.local - Singleton<CharacterManager>.Instance.m_fLastShootingTime;
			this.state.ServerLastestTime = receiveElapsed;
			Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(this.charID), this.state);
			this.NotifyStateChanged(false);
		}
		private static LuaInterface.LuaFunction m_Hook_StartFailSingleAlleyoopDunk;
        private static LuaInterface.LuaFunction m_Fix_StartFailSingleAlleyoopDunk;
        
		/// <summary>
		/// The single-play failure path. It sets the same rebound state as the multi path but
		/// neither stops the character nor sends a client message.
		/// </summary>
		private void StartFailSingleAlleyoopDunk()
		{
			if (AlleyoopDunk.m_Hook_StartFailSingleAlleyoopDunk != null)
			{
				AlleyoopDunk.m_Hook_StartFailSingleAlleyoopDunk.Call(new object[]{this});
				return;
			}
            if (AlleyoopDunk.m_Fix_StartFailSingleAlleyoopDunk != null)
            {
                AlleyoopDunk.m_Fix_StartFailSingleAlleyoopDunk.Call(new object[]{this});
            }
			this.SelectAnimation();
			this.animationInventory.SetCategory(this.type.ToString());
			this.state.behaviour = this.charBehavID;
			this.state.turn = Singleton<GameManager>.Instance.state.turn;
			this.state.time = GameTime.local;
			this.state.position = this.character.transform.position.YZero();
			this.state.yaw = this.animationInventory.CalcYaw(this.ball.position.YZero());
			this.state.velocity = Vector3.zero;
			this.state.targetVelocity = Vector3.zero;
			this.state.success = false;
			this.state.mecanim = this.animationInventory.name;
			this.state.charanim = this.animationInventory.name;
			this.state.rootAnimScale = this.GetRootAnimScale();
			this.state.lookTarget = 0u;
			this.state.targetPosition = this.GetMoveStopPosition();
			this.NotifyStateChanged(false);
		}
		private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
        
		/// <summary>
		/// In single play this side resolves the shot itself. A failed reach test falls back to a
		/// rebound. Otherwise it sets the dunk state facing the rim, rolls goalIn from
		/// GetShootPercent, and asks the ball for ownership and the shot.
		/// </summary>
		public override void ProcessSingleBehaviour()
		{
			if (AlleyoopDunk.m_Hook_ProcessSingleBehaviour != null)
            {
                AlleyoopDunk.m_Hook_ProcessSingleBehaviour.Call(this);
            }
            else
            {
                if (AlleyoopDunk.m_Fix_ProcessSingleBehaviour != null)
                {
                    AlleyoopDunk.m_Fix_ProcessSingleBehaviour.Call(this);
                }
                CharacterAnimation.Event @event = base.AnimEvent("dunk_alleyoop", "ball_in");
                float time = @event.time;
                if (!this.CheckAlleyoopDunkDist(time))
                {
                    this.StartFailSingleAlleyoopDunk();
                }
                else
                {
                    Vector3 position = base.transform.position;
                    CharacterAnimation.Event ballInEvent = base.AnimEvent(this.animationInventory.name, "ball_in");
                    Vector3 o = this.ball.PredictPosition(GameTime.local + ballInEvent.time, false);
                    MCU.Voice.Type type;
                    // Clip names containing "twohand" get the two-handed dunk voice, and all other
                    // clips get the one-handed voice.
                    if (!this.animationInventory.name.ToLower().Contains("twohand"))
                    {
                        type = MCU.Voice.Type.OneHanded;
                    }
                    else
                    {
                        type = MCU.Voice.Type.TwoHanded;
                    }
                    this.gameManager.npcController.mcu.PlaySound("Dunk", type);
                    this.type = AlleyoopDunk.Type.normal;
                    this.animationInventory.SetCategory(this.type.ToString());
                    this.state.behaviour = this.charBehavID;
                    this.state.turn = Singleton<GameManager>.Instance.state.turn;
                    this.state.time = GameTime.local;
                    this.state.yaw = this.animationInventory.CalcYaw(this.rim.position);
                    this.state.position = position;
                    this.state.velocity = Vector3.zero;
                    this.state.targetVelocity = Vector3.zero;
                    this.state.mecanim = this.animationInventory.name;
                    this.state.charanim = this.animationInventory.name;
                    this.state.success = true;
                    this.state.rootAnimScale = this.GetRootAnimScale();
                    this.state.collision = false;
                    this.state.lookTarget = 0u;
                    this.state.feverStyle = this.animationInventory.feverStyle;
                    this.state.targetPosition = this.GetMoveStopPosition();
                    this.NotifyStateChanged(false);
                    float shootPercent = this.GetShootPercent();
                    bool goalIn = RandomEx.Percent(shootPercent);
                    // The ball is owned at the inventory's ballInTime and leaves at ballOutTime,
                    // both measured from now. The dunk ball animation is chosen by level, rim
                    // position, goalIn and percent.
                    this.ball.SendOwnBallRequest(this.charID, GameTime.local + this.animationInventory.ballInTime, this.charBehavID);
                    BallAnimation ballAnimation = BallAnimation.Find(BallBehaviour.Type.DUNK, this.character.stat.level, this.rim.position, goalIn, shootPercent);
                    float ballOutGameTime = GameTime.local + this.animationInventory.ballOutTime;
                    this.ball.SendShootRequest(this.charBehavID, BallBehaviour.Type.DUNK, this.charID, ballOutGameTime, ballAnimation.name, goalIn, ballOutGameTime, this.stat.shootMarked, false, this.rim.position, 0f);
                    // In training SkillPlay, a scored fever-style dunk reports success. The delay
                    // is the ball-out time plus the GoalIn event offset within the ball animation.
                    if (GameModeHelper.isTraining && Singleton<GameManager>.Instance.trainingManager.trainingState == TrainingManager.State.SkillPlay && this.state.feverStyle > 0u && goalIn)
                    {
                        BallAnimation.Event goalInEvent = ballAnimation.FindEvent("GoalIn");
                        if (goalInEvent != null)
                        {
                            Singleton<GameManager>.Instance.trainingManager.FeverStyleSuccess(this.state.feverStyle, this.animationInventory.ballOutTime + goalInEvent.time);
                        }
                    }
                    // Reset comes last, because the lines above still read the inventory's name,
                    // times and fever style.
                    this.animationInventory.Reset();
                }
            }
		}
		private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
        
		/// <summary>
		/// The multi-play path sends no ball requests here. It stops the character, stores ball in
		/// and out times both as offsets and as absolute game times on the character, and sends the
		/// state to the client channel.
		/// </summary>
		public override void ProcessMultiBehaviour()
		{
            if (AlleyoopDunk.m_Hook_ProcessMultiBehaviour != null)
            {
                AlleyoopDunk.m_Hook_ProcessMultiBehaviour.Call(this);
            }
            else
            {
                if (AlleyoopDunk.m_Fix_ProcessMultiBehaviour != null)
                {
                    AlleyoopDunk.m_Fix_ProcessMultiBehaviour.Call(this);
                }
                CharacterAnimation.Event @event = base.AnimEvent("dunk_alleyoop", "ball_in");
                float time = @event.time;
                if (!this.CheckAlleyoopDunkDist(time))
                {
                    this.StartFailMultiAlleyoopDunk();
                }
                else
                {
                    Vector3 position = base.transform.position;
                    MCU.Voice.Type type;
                    if (!this.animationInventory.name.ToLower().Contains("twohand"))
                    {
                        type = MCU.Voice.Type.OneHanded;
                    }
                    else
                    {
                        type = MCU.Voice.Type.TwoHanded;
                    }
                    this.gameManager.npcController.mcu.PlaySound("Dunk", type);
                    this.type = AlleyoopDunk.Type.normal;
                    this.animationInventory.SetCategory(this.type.ToString());
                    this.state.behaviour = this.charBehavID;
                    this.state.turn = Singleton<GameManager>.Instance.state.turn;
                    this.state.time = GameTime.local;
                    this.state.yaw = this.animationInventory.CalcYaw(this.rim.position);
                    this.state.position = position;
                    this.state.velocity = Vector3.zero;
                    this.state.targetVelocity = Vector3.zero;
                    this.state.mecanim = this.animationInventory.name;
                    this.state.charanim = this.animationInventory.name;
                    this.state.success = true;
                    this.state.rootAnimScale = this.GetRootAnimScale();
                    this.state.collision = false;
                    this.state.lookTarget = 0u;
                    this.state.feverStyle = this.animationInventory.feverStyle;
                    this.character.CharacterStop(this.character.transform.position);
                    float ballOutTime = this.animationInventory.ballOutTime;
                    this.character.m_fBallOutTime = ballOutTime;
                    this.character.m_fRealBallOutTime = GameTime.local + ballOutTime;
                    float ballInTime = this.animationInventory.ballInTime;
                    this.character.m_fBallInTime = ballInTime;
                    this.character.m_fRealBallInTime = GameTime.local + ballInTime;
                    this.state.targetPosition = this.GetMoveStopPosition();
                    // m_fStartShootingTime marks now as the start of this shot.
                    this.character.m_fStartShootingTime = GameTime.local;
                    Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(this.charID), this.state);
                    this.NotifyStateChanged(false);
                    this.animationInventory.Reset();
                }
            }
		}
		protected const float SCALE_FAILED_MIN_VALUE = 1.2f;
		protected const float SCALE_FAILED_VALUE = 1.3f;
		private static LuaInterface.LuaFunction m_Hook_GetRootAnimScale;
        private static LuaInterface.LuaFunction m_Fix_GetRootAnimScale;
        
		/// <summary>
		/// Chooses a root-motion scale by the character's current mecanim clip. The dunk clip
		/// scales toward the rim on all axes with limits 2, 10, 10. The fail clip scales only X and
		/// Z toward targetPosition, leaving Y at 1. Rebound clips scale Y and Z toward the ball
		/// predicted at state time plus ballInTime.
		/// </summary>
		public override Vec3 GetRootAnimScale()
		{
			if (AlleyoopDunk.m_Hook_GetRootAnimScale != null)
            {
                return AlleyoopDunk.m_Hook_GetRootAnimScale.Call(this)[0] as Vec3;
            }
			if (AlleyoopDunk.m_Fix_GetRootAnimScale != null)
            {
                AlleyoopDunk.m_Fix_GetRootAnimScale.Call(this);
            }
			Vector3 vector = Vector3.one;
			if (this.character.state.mecanim == "dunk_alleyoop")
			{
				Vector3 scaleValueOption = new Vector3(2f, 10f, 10f);
				vector = this.animationInventory.CalcScaleValue(this.rim.position, scaleValueOption, AnimationInventory.ScaleOption.XYZ, false);
			}
			else if (this.character.state.mecanim == "dunk_alleyoop_fail")
			{
				Vector3 targetPosition = (Vector3)this.state.targetPosition;
				Vector3 xzScale = this.animationInventory.CalcScaleValueWithOutEvent(targetPosition, Vector3.one * 2f, AnimationInventory.ScaleOption.XZ, false);
				vector.x = xzScale.x;
				vector.z = xzScale.z;
			}
			else
			{
				Vector3 position = Singleton<Ball>.Instance.PredictPosition(this.state.time + this.animationInventory.ballInTime, false);
				vector = this.animationInventory.CalcScaleValue(position, Vector3.one * AlleyoopDunk.SCALE_FAILED_VALUE, AnimationInventory.ScaleOption.YZ, true);
				// Rebound height is never scaled below 1.2. Example: a computed y of 1.05 becomes
				// 1.2.
				if (vector.y < AlleyoopDunk.SCALE_FAILED_MIN_VALUE)
				{
					vector.y = AlleyoopDunk.SCALE_FAILED_MIN_VALUE;
				}
			}
			return vector;
		}
		private static LuaInterface.LuaFunction m_Hook_GetBallInPosition;
        private static LuaInterface.LuaFunction m_Fix_GetBallInPosition;
        
		public Vector3 GetBallInPosition()
		{
			if (AlleyoopDunk.m_Hook_GetBallInPosition != null)
            {
                return (Vector3)AlleyoopDunk.m_Hook_GetBallInPosition.Call(this)[0];
            }
			if (AlleyoopDunk.m_Fix_GetBallInPosition != null)
            {
                AlleyoopDunk.m_Fix_GetBallInPosition.Call(this);
            }
			if (this.isBallInPosCalculated)
			{
				return this.ballInPos;
			}
			// Without a stored value, the ball_in event's local ball offset is turned into world
			// space using the state's position and yaw.
			Vector3 ballPosition = base.AnimEvent(this.anim, "ball_in").ballPosition;
			return ((Vector3)this.state.position).LocalToWorldPoint(this.state.yaw, ballPosition);
		}
		private string anim = "dunk_alleyoop";
		private bool isShoot = true;
		private CharacterAnimation.Event dunkAlleyoopBallInEvent;
		/// <summary>
		/// A resent state that did not succeed is shown with the dunk_alleyoop_fail clip in both
		/// animation fields. Every other state goes to the base handling.
		/// </summary>
		public override CharacterState ReconstructState(CharacterState characterState)
		{
			CharacterState result;
			if (!characterState.success && characterState.resended)
			{
				CharacterState characterState2 = characterState;
				characterState2.charanim = "dunk_alleyoop_fail";
				characterState2.mecanim = "dunk_alleyoop_fail";
				result = characterState2;
			}
			else
			{
				result = base.ReconstructState(characterState);
			}
			return result;
		}
		/// <summary>
		/// Only a first, not resent, packet can ask to be received again. On the server, haveReturn
		/// is set. A failed state still on dunk_alleyoop waits until the clip's cancel event, and
		/// ReconstructState then turns a resent failed state into the fail clip.
		/// </summary>
		public override bool NeedReceivePacketAgain(CharacterState characterState, out float delay, out bool haveReturn)
		{
			bool result = false;
			haveReturn = false;
			delay = 0f;
			if (!characterState.resended)
			{
				if (this.server)
				{
					haveReturn = true;
				}
				if (!characterState.success && characterState.charanim == "dunk_alleyoop")
				{
					CharacterAnimation.Event @event = this.character.AnimEvent("dunk_alleyoop", "cancel");
					if (@event != null)
					{
						result = true;
						delay = @event.time;
						if (this.server)
						{
							// On the server, time already elapsed since the state began is
							// subtracted. Example: cancel at 0.6 with 0.2 elapsed gives a delay of
							// 0.4, while 0.7 elapsed gives -0.1 and no second receive.
							delay -= GameTime.local - characterState.time;
						}
						if (delay < 0f)
						{
							result = false;
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// The AI check combines the entry gate with the reach test at the dunk clip's ball_in
		/// time, so it uses the same rules as the Process methods.
		/// </summary>
		public bool CanAlleyoopDunkAI()
		{
			if (!this.CanBehaviour())
			{
				return false;
			}
			CharacterAnimation.Event @event = base.AnimEvent("dunk_alleyoop", "ball_in");
			float time = @event.time;
			return this.CheckAlleyoopDunkDist(time);
		}
	}
}
