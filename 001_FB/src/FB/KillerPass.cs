/*
 * Decides whether a character holding the ball can make a quick chest pass, picks the teammate to
 * receive it and starts the pass. CanBehaviour searches for a receiver and stores it in a field.
 * ProcessMultiBehaviour and ProcessSingleBehaviour then pass that stored receiver to
 * StartKillerPass, so CanBehaviour must run first. Every overridable method first checks two
 * static LuaFunction fields: a set m_Hook_ function replaces the C# body and supplies its result,
 * while the paired function only runs before the C# body continues. On the server, StartKillerPass
 * fills the shared character state and then either broadcasts it or sends a pass request to the
 * ball directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace FB
{

	public class KillerPass : Pass
	{
		/// <summary>
		/// Holds the teammate that CanBehaviour chose. It stays null when there is no ball, no
		/// candidate, or the search returned nothing, and StartKillerPass then does nothing.
		/// </summary>
		private Character receiver = null;
		/// <summary>
		/// Taken from the skill in Initialize. While it is set and move input is held, FindReceiver
		/// asks it for a single receiver instead of scanning the whole team.
		/// </summary>
		private DirectPass directPass = null;

		/// <summary>
		/// These are null unless filled from Lua. Each method is paired with one hook, which
		/// replaces its body, and one companion function, which runs first without stopping the C#
		/// body.
		/// </summary>
		private static LuaFunction m_Hook_Initialize = null;
		private static LuaFunction m_Fix_Initialize;
		private static LuaFunction m_Hook_CanBehaviour;
		private static LuaFunction m_Fix_CanBehaviour;
		private static LuaFunction m_Hook_ProcessMultiBehaviour;
		private static LuaFunction m_Fix_ProcessMultiBehaviour;
		private static LuaFunction m_Hook_ProcessSingleBehaviour;
		private static LuaFunction m_Fix_ProcessSingleBehaviour;
		private static LuaFunction m_Hook_StartKillerPass;
		private static LuaFunction m_Fix_StartKillerPass;
		private static LuaFunction m_Hook_FindReceiver;
		private static LuaFunction m_Fix_FindReceiver;
		private static LuaFunction m_Hook_SendNicePass;
		private static LuaFunction m_Fix_SendNicePass;
		private static LuaFunction m_Hook_CheckNicePass;
		private static LuaFunction m_Fix_CheckNicePass;
		private static LuaFunction m_Hook_CheckInterCept;
		private static LuaFunction m_Fix_CheckInterCept;

		public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.KillerPass; } }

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
            // Passing false builds the inventory only when none exists yet, so calling Initialize
            // again keeps the existing one.
            SetAnimationInventory(false);
            // Stays null if the skill has no DirectPass behaviour. FindReceiver then always scans
            // the whole team.
            directPass = skill.GetFBBehaviour<DirectPass>();
            return base.Initialize();
        }

        [NoToLuaAttribute]
		public override void SetAnimationInventory(bool reset = false)
		{
			// A reset reuses the existing inventory object and refills it, instead of allocating a
			// new one.
			if(animationInventory == null || reset)
			{
				if(animationInventory == null)
					animationInventory = new AnimationInventory();
				else
					animationInventory.Reset();
				animationInventory.Initialize(character, charBehavID, AnimationInventory.StyleType.Default);
				// Registers the chest-pass clip under the behaviour ID's name. StartKillerPass
				// later copies animationInventory.name into the mecanim and charanim state.
				animationInventory.AddItemToInventory(charBehavID.ToString(), "fever_killerpass_chest");
			}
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

            bool bResult = false;

			if (ball.IsOwner(character.charID))
			{
				// Refreshes the stored receiver on every check that holds the ball, even when the
				// game-state test below then rejects the behaviour.
				receiver = FindReceiver(character);
				if(receiver != null)
					bResult = true;
			}
			// The AND keeps a found receiver from enabling the pass outside live play, unless the
			// mode is not the main mode.
			bResult &= (gameManager.isDuringGame || GameModeHelper.isNotMainMode);	//KEYWORD : ONE_SIDE_MODE_FREETHROW
			return bResult;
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

            StartKillerPass(receiver);
            // Blocks input for the full length of the clip that StartKillerPass just stored in
            // state.mecanim.
            DisableInputForSeconds(GetAnimLength(state.mecanim));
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

            StartKillerPass(receiver);
        }
		
        [NoToLuaAttribute]
		private void StartKillerPass(Character receiver)
		{

			if (m_Hook_StartKillerPass != null)
            {
                m_Hook_StartKillerPass.Call(this);
                return;
            }
            else if (m_Fix_StartKillerPass != null)
            {
                m_Fix_StartKillerPass.Call(this);
            }


            // Only the server decides passes, so clients leave the state untouched.
            if(!server)
				return;
			if(receiver == null)
				return;
			
			// Both positions are flattened to the ground plane first, so the yaw faces the
			// receiver horizontally whatever the height difference.
			float yaw = VectorEx.Yaw(VectorEx.YZero(receiver.position) - VectorEx.YZero(position));
			mode = Mode.Pass;

			PassData passData = GetPassData(receiver);

			character.m_nReceiverID = receiver.charID;
			state.behaviour = charBehavID;
			state.time = GameTime.local;
			state.position = position;
			state.velocity = Vector3.zero;
			state.targetVelocity = Vector3.zero;
			state.yaw = yaw;
			state.shootfutureposition = state.position;
			state.mecanim = animationInventory.name;
			state.charanim = animationInventory.name;
			state.rootAnimScale = GetRootAnimScale();
			state.targetPosition = GetMoveStopPosition();
			state.feverStyle = 0;
			state.ballPos = passData.startPos;
			state.balltime = passData.startTime;
			state.receiver = receiver.charID;
			state.passType = passData.type;
			state.ballanimation = passData.ballAnim;
            state.isLongPass = passData.isLongPass;
            // Clears any interceptor left over from an earlier pass. CheckInterCept returns false
            // here, so none is set later in this method.
            InterCepterID = 0;

			state.intercepter = 0;
			state.ColideTarget = 0;

            bool nicePass = false;
            float nicePassDuration = 0f, nicePassPercent = 0f;

			// Without a Lua hook CheckNicePass returns true, so every killer pass is marked and
			// carries nice-pass values.
			if(CheckNicePass(receiver))
			{
				state.shootmarked = true;
				SendNicePass(out nicePass, out nicePassPercent, out nicePassDuration);
			}
			// Networked play stops the passer and broadcasts the full state. Single play asks the
			// ball for the pass itself.
			if(!GameModeHelper.singlePlay)
			{
				character.CharacterStop(character.transform.position);
				SetPassBallState(passData, receiver);
				Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(charID), state);
				NotifyStateChanged(true);
			}
			else
			{
				CharacterAnimation.Event e = AnimEvent(animationInventory.name, "ball_out");
				// The ball leaves at the clip's "ball_out" event. For example, a local time of
				// 10.0 and an event at 0.4 gives a shootTime of 10.4, with the release point taken
				// from animation space into world space at that yaw.
				float shootTime = GetTime() + e.time;
				Vector3 passPosition = VectorEx.LocalToWorldPoint(position, yaw, e.ballPositionAnimSpace);
				ball.SendPassBallRequest(charID, receiver.charID, passPosition, shootTime, FindBallAnimation(0f, BallBehaviour.PassType.CHEST),
					BallBehaviour.PassType.CHEST, false, charBehavID, nicePass, nicePassPercent, nicePassDuration);
				NotifyStateChanged(false);
			}

			// Notify to TeamControlMode
			if(GameModeHelper.isTeamControl() && (character.charType == CharacterType.USER_ORIGINAL) && server)
				Singleton<CharacterManager>.Instance.ChangeUserControlPlayerManual(character.charID, receiver.charID);
		}

        [NoToLuaAttribute]
		protected override Character FindReceiver(Character passer)
		{
            if (m_Hook_FindReceiver != null)
            {
                return m_Hook_FindReceiver.Call(this, passer)[0] as Character;
            }
            else if (m_Fix_FindReceiver != null)
            {
                m_Fix_FindReceiver.Call(this, passer);
            }

			// Starts at 360 while Vector3.Angle never exceeds 180, so the first candidate that
			// passes the filters is always taken.
			float angle = 360.0f;
			// A move input shorter than about 0.32 (squared 0.1) counts as no input, and the
			// passer's facing is used instead.
			Vector3 moveDirection = (passer.input.move.sqrMagnitude > 0.1f) ? passer.input.move.normalized : passer.transform.forward;
			float receiverYaw = passer.state.yaw;
			Character receiver = null;
			List<Character> receiverList = new List<Character>();
			
			// This reads this.moveInput and not passer.input, so the two inputs decide different
			// things.
			bool isDirPassLocktime = (directPass != null) && (this.moveInput.sqrMagnitude > 0.1f) ? true : false;
			
			if(isDirPassLocktime)
			{
				// The list holds only this one entry, which may be null. The null check below then
				// skips it and the method returns null.
				receiverList.Add(directPass.FindReceiverInGroup(passer));
			}
			else
			{
				receiverList.AddRange(Character.GetAllByTeam(passer.team));
			}

            for (int i = 0; i < receiverList.Count; ++i)
			{
				Character target = receiverList[i];
				if (target == passer)
					continue;

				if(isDirPassLocktime)
				{
					if(target == null)
						continue;
				}
				else
				{
					if (!IsReceiverInGoodCondition(target))
						continue;
				}

				// A teammate asking for the ball beats one who is not, whatever the angle. If A
				// (angle 0) is chosen first and B (angle 45) asks for the ball, the test below
				// swaps to B. If B was chosen first, A is skipped here.
				if(receiver != null) 
				{
					if(receiver.state.giveMeTheBall && !target.state.giveMeTheBall)
						continue;
				}
				// Only teammates within 8 units on the ground plane count. One at (6,0,6) from a
				// passer at the origin is about 8.49 away and is skipped.
				if(Vector3.Distance(VectorEx.YZero(passer.position), VectorEx.YZero(target.position)) > 8.0f) continue;
				Vector3 toTarget = target.position - passer.position;
				toTarget = VectorEx.YZero(toTarget).normalized;

				float toTargetAngle = Vector3.Angle(moveDirection, toTarget);
				if (toTargetAngle < angle || ((receiver != null) && (!receiver.state.giveMeTheBall && target.state.giveMeTheBall)))
				{
					receiver = target;
					angle = toTargetAngle;
					receiverYaw = VectorEx.Yaw(toTarget);
				}
			}
			// Returns null when no teammate passes the filters.
			return receiver;
		}
		
		const float NICE_PASS_DURATION = 3.0f;

        [NoToLuaAttribute]
		public override void SendNicePass(out bool nicePass, out float nicePassPercent, out float nicePassDuration)
		{
       
            if (m_Hook_SendNicePass != null)
            {
                object[] results = m_Hook_SendNicePass.Call(this);
                nicePass = Convert.ToBoolean(results[0]);

                nicePassPercent = Convert.ToSingle(results[1]);
                nicePassDuration = Convert.ToSingle(results[2]);
                return ;
            }
            else if (m_Fix_SendNicePass != null)
            {
                m_Fix_SendNicePass.Call(this);
            }


            nicePass = true;
			
			// Grows linearly with the pass stat, then is scaled. For example, min 10, pass 50,
			// growthPerOne 0.2 and scale 0.5 give (10 + 10) × 0.5 = 10.
			nicePassPercent = (passRow.min + character.stat.data.pass * passRow.growthPerOne) * passRow.nicepass_shootProbGrowth;
			nicePassDuration = NICE_PASS_DURATION;
		}

        [NoToLuaAttribute]
		protected override bool CheckNicePass(Character receiver)
		{
			// Without a hook the result is true whatever the receiver is.
			if (m_Hook_CheckNicePass != null)
            {
                return Convert.ToBoolean(m_Hook_CheckNicePass.Call(this, receiver)[0]);
            }
            else if (m_Fix_CheckNicePass != null)
            {
                m_Fix_CheckNicePass.Call(this, receiver);
            }

            // 원맨 패스에서는 허들링 조건에 다라 나이스패스를 체크할 필요 없다. BUG #36121
			return true;
		}


        [NoToLuaAttribute]
		protected override bool CheckInterCept(Character receiver)
		{

            if (m_Hook_CheckInterCept != null)
            {
                return Convert.ToBoolean(m_Hook_CheckInterCept.Call(this, receiver)[0]);
            }
            else if (m_Fix_CheckInterCept != null)
            {
                m_Fix_CheckInterCept.Call(this, receiver);
            }

            // Without a hook a killer pass is never intercepted.
            return false;
		}
	}
}
