/*
 * Checks whether a server-side character holding the ball stands at the right distance from the
 * rim for an over-dribble dunk, and then carries it out. ProcessMultiBehaviour broadcasts the
 * character state in two steps. ProcessSingleBehaviour also rolls the shot and sends the dunk
 * request to the ball. OnAnimEvent and OnAnimEnd react to the dunk clip: on the server they
 * vibrate the device when ball_out fires after the user's successful single-play dunk, and they
 * move back to CharacterMove when the clip ends. Each method first defers to its static Lua hook,
 * or runs its companion Lua function before the C# body.
 */
using System;
using UnityEngine;
using LuaInterface;

namespace FB
{

	public class OnemanAlleyoop : CharacterBehaviour
	{
		/// <summary>
		/// Ground-plane distance band to the rim, in which CanBehaviour allows the dunk, with both
		/// ends included.
		/// </summary>
		private const float MIN_RANGE = 3.5f;
		private const float MAX_RANGE = 5.0f;
		/// <summary>
		/// Set only by ProcessSingleBehaviour and read at the ball_out event. It is cleared at the
		/// start of each process, so one success cannot trigger a second vibration.
		/// </summary>
		private bool dunkSuccessEffect;

		private static LuaFunction m_Hook_Initialize = null;
		private static LuaFunction m_Fix_Initialize;
		private static LuaFunction m_Hook_OnAnimEvent;
		private static LuaFunction m_Fix_OnAnimEvent;
		private static LuaFunction m_Hook_OnAnimEnd;
		private static LuaFunction m_Fix_OnAnimEnd;
		private static LuaFunction m_Hook_CanBehaviour;
		private static LuaFunction m_Fix_CanBehaviour;
		private static LuaFunction m_Hook_GetRootAnimScale;
		private static LuaFunction m_Fix_GetRootAnimScale;
		private static LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaFunction m_Fix_ProcessMultiBehaviour;
		private static LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaFunction m_Fix_ProcessSingleBehaviour;
		private static LuaFunction m_Hook_SetAnimationInventory;
		private static LuaFunction m_Fix_SetAnimationInventory;

		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.OnemanAlleyoop; } }

        [NoToLuaAttribute]
		public override bool Initialize()
        {
            
			if (m_Hook_Initialize != null)
            {
                return Convert.ToBoolean(m_Hook_Initialize.Call(this)[0]);
            }
            else if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(this);
            }

			// Without a Lua hook Initialize always returns true, and the inventory is built only
			// once.
			SetAnimationInventory();
			return true;
		}
		
        [NoToLuaAttribute]
        public override void OnAnimEvent(string evt)
        {

            if (m_Hook_OnAnimEvent != null)
            {
                m_Hook_OnAnimEvent.Call(this, evt);
                return;
            }
            else if (m_Fix_OnAnimEvent != null)
            {
                m_Fix_OnAnimEvent.Call(this, evt);
            }

            if (!server)
				return;
			
			// The vibration happens when the ball leaves the hand, not at the moment the shot is
			// decided.
			if(evt == "ball_out")
			{
				if(dunkSuccessEffect)
					NativeUtility.instance.Vibrate(2);
			}
		}

        [NoToLuaAttribute]
		public override void OnAnimEnd(string animEnd)
		{
            

            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(this, animEnd);
                return;
            }
            else if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(this, animEnd);
            }

            // Clients only run the default end handling and never choose the next behaviour.
            if (!server)
			{
				DefaultAnimEnd(animEnd);
				return;
			}

			// A ceremony that takes over the animation end prevents the move back to movement.
			if(CeremonyOnAnimEnd())
				return;
			
			skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove);
		}

        [NoToLuaAttribute]
		public override bool CanBehaviour()
		{

			if (m_Hook_CanBehaviour != null)
            {
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            else if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(this);
            }


			if(!server)
				return false;
			
			if(!ball.IsOwner(character.charID))
				return false;
			
			if(Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
				return false;

			// Example: 3.4 units from the rim is too close, 5.0 is allowed, and 5.1 is too far.
			float distance = Vector3.Distance(VectorEx.YZero(rim.position), VectorEx.YZero(position));
			if(distance < MIN_RANGE || distance > MAX_RANGE)
				return false;

			// Positions behind the rim are rejected even when they lie inside the distance band.
			if(Singleton<Stage>.Instance.IsBehideRim(position))
				return false;
			
			return true;
		}

        [NoToLuaAttribute]
		public override Vec3 GetRootAnimScale()
		{

			if (m_Hook_GetRootAnimScale != null)
            {
                return m_Hook_GetRootAnimScale.Call(this)[0] as Vec3;
            }
            else if (m_Fix_GetRootAnimScale != null)
            {
                m_Fix_GetRootAnimScale.Call(this);
            }

            // Scales the root motion along Y and Z toward the rim, so the clip ends at the basket
            // from anywhere in the band.
            return (Vec3)animationInventory.CalcScaleValue(rim.position, Vector3.one * 2, AnimationInventory.ScaleOption.YZ, true);
		}

        [NoToLuaAttribute]
        public override void ProcessMultiBehaviour()
        {

            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            else if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }

			Vector3 charPos = this.transform.position;
			// Cleared here and never set on this path, so multiplayer dunks do not vibrate.
			dunkSuccessEffect = false;	// Initialize Every Time
			float shootProb = stat.GetShootPercent(charBehavID);
			bool shootSuccess = RandomEx.Percent(shootProb);
			UIStatisticInfo.Text(animationInventory.name + "   ", shootProb);

			state.behaviour = charBehavID;
			state.turn = Singleton<GameManager>.Instance.state.turn;
			state.time = GameTime.local;
			state.position = VectorEx.YZero(charPos);
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			// Turns the character to face the rim before both state sends.
			state.yaw = animationInventory.CalcYaw(rim.position);
			state.rootAnimScale = GetRootAnimScale();
			state.lookTarget = 0;
			state.collision = false;
			state.feverStyle = animationInventory.feverStyle;
			// The first broadcast carries no animation names. The clip is attached only in the
			// immediate send below.
			state.mecanim = null;
			state.charanim = null;
			
			// Send Sync CharacterState
			NotifyStateChanged(true);

			// Get synchronized animation
			// ANIM NAME : "overdribbleanddunk"
			state.mecanim = "overdribbleanddunk";
			state.charanim = "overdribbleanddunk";
			// The end position comes from the clip's root motion at the chosen yaw, so receivers
			// know where the dunk finishes.
			state.targetPosition = CharacterAnimation.Find(character.table.bodyShape, state.charanim).GetWorldPositionByAnimEnd(character, state.yaw);
			
			// Send Async CharacterState
			character.SendCharacterStateImmediately(state);
		}

        [NoToLuaAttribute]
        public override void ProcessSingleBehaviour()
        {


            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            else if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }

            dunkSuccessEffect = false;	// Initialize Every Time
			float shootProb 	= stat.GetShootPercent(charBehavID);
			bool shootSuccess 	= RandomEx.Percent(shootProb);
			UIStatisticInfo.Text(animationInventory.name + "   ", shootProb + ", ToRim : " + UIStatisticInfo.GetDistanceToRim(character));
			state.behaviour 		= charBehavID;
			state.turn 				= Singleton<GameManager>.Instance.state.turn;
			state.time 				= GameTime.local;
			// Height is removed here, as in the multiplayer path.
			state.position 			= VectorEx.YZero(position);
			state.velocity 			= Vector3.zero;
			state.targetVelocity 	= Vector3.zero;
			state.yaw 				= animationInventory.CalcYaw(rim.position);
			state.shootpercent 		= shootProb;
			state.mecanim 			= "overdribbleanddunk";
			state.charanim 			= "overdribbleanddunk";
			state.rootAnimScale 	= GetRootAnimScale();
			state.lookTarget 		= 0;
			state.collision 		= false;
			state.feverStyle 		= animationInventory.feverStyle;
			NotifyStateChanged(false);

			// The ball animation is chosen with the shot result already rolled, so whether the
			// ball goes in is settled before the clip plays.
			BallAnimation ballAnimation	= BallAnimation.Find(BallBehaviour.Type.DUNK, this.character.stat.level, this.rim.position, shootSuccess, shootProb);
			// Example: local time 20.0 with a ball-out time of 0.6 releases the ball at 20.6. The
			// loose-ball time is the clip's own offset added on top of that.
			float shootTime				= GameTime.local + animationInventory.ballOutTime;
			ball.SendShootRequest(charBehavID, BallBehaviour.Type.DUNK, charID, shootTime, ballAnimation.name, ballAnimation.goalIn, shootTime + ballAnimation.GetLooseBallTime(), stat.shootMarked, false, rim.position, 0f);
			// Resets the inventory after its ball-out time has been read.
			animationInventory.Reset();

			// Only the local user's successful dunks arm the vibration that OnAnimEvent fires.
			if(shootSuccess && this.character == Character.user)
			{
				dunkSuccessEffect = true;
			}
		}

        [NoToLuaAttribute]
		public override void SetAnimationInventory(bool reset = false)
        {

            if (m_Hook_SetAnimationInventory != null)
            {
                // The hook receives only this, so the reset argument does not reach Lua.
                m_Hook_SetAnimationInventory.Call(this);
                return;
            }
            else if (m_Fix_SetAnimationInventory != null)
            {
                m_Fix_SetAnimationInventory.Call(this);
            }

            if (animationInventory == null || reset)
			{
				if(animationInventory == null)
					animationInventory = new AnimationInventory();
				else
					animationInventory.Reset();
				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);
				// Clip name and key are the same, matching the fixed names written into the state
				// by both process methods.
				animationInventory.AddItemToInventory("overdribbleanddunk", "overdribbleanddunk");
			}
		}
	}

}
