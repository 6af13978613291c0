/*
 * Performs a fake pass out of a jump shot. CanBehaviour refuses positions within 0.5 units of the
 * rim and picks a teammate receiver, keeping it in the receiver field for the later Process call.
 * On the server, StartPass picks a fake pass animation from the receiver's side relative to the
 * rim. It builds overhead pass data with a lob ball animation sized by distance to the receiver,
 * then checks for an interceptor or a nice pass. Single play then sends a pass ball request, and
 * other modes push the character state at once. SetFackePassBallState queues the matching ball
 * state when CheckNextBallState allows it. When the animation ends, the server moves the character
 * into a dash, or into a plain move if the dash transition fails. Most methods first run a set
 * m_Hook_ Lua function in place of their body, or call m_Fix_ and continue.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace FB
{
    public class JumpShotFakePass : Pass
    {
        /// <summary>
        /// Set by CanBehaviour and read later by StartPass and FindBallAnimation; it holds whatever
        /// the last CanBehaviour call found.
        /// </summary>
        private Character receiver;
        /// <summary>
        /// Chosen in StartPass; GetPassData then uses it as the character animation and as the
        /// source of the ball_out event.
        /// </summary>
        private string anim;
        /// <summary>
        /// Static Lua hook and fix functions, one pair per overridable method, shared by all
        /// instances and each called with the instance first.
        /// </summary>
        private static LuaFunction m_Hook_CanBehaviour = null;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_OnDisable;
        private static LuaFunction m_Fix_OnDisable;
        private static LuaFunction m_Hook_OnAnimEvent;
        private static LuaFunction m_Fix_OnAnimEvent;
        private static LuaFunction m_Hook_OnAnimEnd;
        private static LuaFunction m_Fix_OnAnimEnd;
        private static LuaFunction m_Hook_OnActionFail;
        private static LuaFunction m_Fix_OnActionFail;
        private static LuaFunction m_Hook_FindReceiver;
        private static LuaFunction m_Fix_FindReceiver;
        private static LuaFunction m_Hook_SelectAnimation;
        private static LuaFunction m_Fix_SelectAnimation;
        private static LuaFunction m_Hook_SetFackePassBallState;
        private static LuaFunction m_Fix_SetFackePassBallState;
        private static LuaFunction m_Hook_StartDash;
        private static LuaFunction m_Fix_StartDash;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaFunction m_Hook_StartPass;
        private static LuaFunction m_Fix_StartPass;
        private static LuaFunction m_Hook_GetPassData;
        private static LuaFunction m_Fix_GetPassData;
		public override CharacterBehaviour.ID charBehavID
		{
			get
			{
				return CharacterBehaviour.ID.JumpShotFakePass;
			}
		}
        /// <summary>
        /// Fails near the rim or when no receiver is found; on success the chosen receiver stays
        /// cached.
        /// </summary>
        public override bool CanBehaviour()
		{
            if (m_Hook_CanBehaviour != null)
            {
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(new object[] { this })[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(new object[] { this });
            }
			// Distance is horizontal only. For example, 0.4 units from the rim returns false,
			// while 0.6 goes on to the receiver search.
			if (Vector3.Distance(VectorEx.YZero(this.character.position), VectorEx.YZero(this.rim.position)) <= 0.5f)
			{
				return false;
			}
			// The result is stored, not just tested, because StartPass later passes to this
			// receiver without searching again.
			this.receiver = this.FindReceiver(this.character);
			if (this.receiver == null)
			{
				return false;
			}
			return true;
		}
        /// <summary>
        /// Clears the state's collision flag only while the object is still active in the
        /// hierarchy; otherwise it returns without changes.
        /// </summary>
        private void OnDisable()
		{
            if (m_Hook_OnDisable != null)
            {
                m_Hook_OnDisable.Call(new object[] { this });
                return;
            }
            if (m_Fix_OnDisable != null)
            {
                m_Fix_OnDisable.Call(new object[] { this });
            }
			if (!base.gameObject.activeInHierarchy)
			{
				return;
			}
			this.state.collision = false;
		}
        /// <summary>
        /// No C# handling follows the Lua calls, so animation events reach only the Lua functions.
        /// </summary>
        public override void OnAnimEvent(string evt)
		{
            if (m_Hook_OnAnimEvent != null)
            {
                m_Hook_OnAnimEvent.Call(new object[] { this, evt });
                return;
            }
            if (m_Fix_OnAnimEvent != null)
            {
                m_Fix_OnAnimEvent.Call(new object[] { this, evt });
            }
		}
        /// <summary>
        /// Only the server acts when the animation ends; on clients nothing follows the Lua calls.
        /// </summary>
        public override void OnAnimEnd(string animEnd)
		{
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(new object[] { this, animEnd });
                return;
            }
            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(new object[] { this, animEnd });
            }
            if (server)
                this.StartDash();
		}
        /// <summary>
        /// After a failed action, input is blocked for 0.1 seconds.
        /// </summary>
        public override void OnActionFail(CharacterState characterState)
        {
            if (m_Hook_OnActionFail != null)
            {
                m_Hook_OnActionFail.Call(new object[] { this, characterState });
                return;
            }
            if (m_Fix_OnActionFail != null)
            {
                m_Fix_OnActionFail.Call(new object[] { this, characterState });
            }
            this.DisableInputForSeconds(0.1f);
        }
        /// <summary>
        /// Chooses the teammate closest in angle to the aim direction within 6 units, preferring
        /// teammates flagged giveMeTheBall. Only the passer argument is used, not this.character.
        /// </summary>
        protected override Character FindReceiver(Character passer)
		{
            if (m_Hook_FindReceiver != null)
            {
                return m_Hook_FindReceiver.Call(new object[] { this, passer })[0] as Character;
            }
            if (m_Fix_FindReceiver != null)
            {
                m_Fix_FindReceiver.Call(new object[] { this, passer });
            }
			float minAngle = 360f;
			// Aim direction is the move input when its squared length exceeds 0.1, and the
			// passer's facing otherwise.
			Vector3 vector = passer.input.move.sqrMagnitude > 0.1f ? passer.input.move : passer.transform.forward;
			float receiverYaw = passer.state.yaw;
			Character result = null;
			List<Character> allByTeam = Character.GetAllByTeam(passer.team);
			for (int i = 0; i < allByTeam.Count; i++)
			{
				Character character = allByTeam[i];
				if (!(character == passer) && this.IsReceiverInGoodCondition(character))
				{
					// Once the current best is asking for the ball, candidates that are not asking
					// are skipped.
					if (!(result != null) || (!result.state.giveMeTheBall || character.state.giveMeTheBall))
					{
						// Only teammates within 6 units horizontally are considered.
						if (Vector3.Distance(VectorEx.YZero(passer.position), VectorEx.YZero(character.position)) <= 6f)
						{
							Vector3 normalized = VectorEx.YZero(character.position - passer.position).normalized;
							float angle = Vector3.Angle(vector, normalized);
							// A smaller angle wins, and a candidate asking for the ball also
							// replaces a best that is not asking, whatever the angles. For
							// example, A at 30° not asking is taken first, then B at 50° asking
							// replaces A. If B comes first, A is skipped by the check above, so B
							// wins either way.
							if (angle < minAngle || (result != null && !result.state.giveMeTheBall && character.state.giveMeTheBall))
							{
								result = character;
								minAngle = angle;
								receiverYaw = VectorEx.Yaw(normalized);
							}
						}
					}
				}
			}
			// Null when no teammate passes every check, which makes CanBehaviour return false.
			return result;
		}
        /// <summary>
        /// Returns an empty string for a null target; otherwise the receiver's side relative to the
        /// rim direction picks one of four clips.
        /// </summary>
        private string SelectAnimation(Character target)
		{
            if (m_Hook_SelectAnimation != null)
            {
                return Convert.ToString(m_Hook_SelectAnimation.Call(new object[] { this, target })[0]);
            }
            if (m_Fix_SelectAnimation != null)
            {
                m_Fix_SelectAnimation.Call(new object[] { this, target });
            }
			if (target == null)
			{
				return string.Empty;
			}
			Vector3 rim = Singleton<Stage>.Instance.ToRim(this.character.position);
			Vector3 rhs = VectorEx.YZero(target.position) - VectorEx.YZero(this.character.position);
			// Any side value other than the four cases falls back to the front clip.
			Direction4.Side side = Direction4.DirSide(rim, rhs);
			switch (side)
			{
			case Direction4.Side.front:
				return "pass_fakepass_front";
			case Direction4.Side.left:
				return "pass_fakepass_left";
			case Direction4.Side.right:
				return "pass_fakepass_right";
			case Direction4.Side.back:
				return "pass_fakepass_back";
			default:
				return "pass_fakepass_front";
			}
		}
        /// <summary>
        /// Fills the singleton ball's state as a PASS to the receiver, with Receive as the
        /// receiving character's behaviour, then inserts it as the next ball state.
        /// </summary>
        public virtual void SetFackePassBallState(Pass.PassData passData, Character receiver)
        {
            if (m_Hook_SetFackePassBallState != null)
            {
                m_Hook_SetFackePassBallState.Call(new object[] { this, passData, receiver });
                return;
            }
            if (m_Fix_SetFackePassBallState != null)
            {
                m_Fix_SetFackePassBallState.Call(new object[] { this, passData, receiver });
            }
            // Nothing is queued or switched when CheckNextBallState returns false.
            if (!this.CheckNextBallState())
            {
                return;
            }
            BallState ballState = Singleton<Ball>.Instance.state;
            if (ballState != null)
            {
                ballState.behaviour = BallBehaviour.ID.PASS;
                ballState.charID = this.character.charID;
                ballState.animation = passData.ballAnim;
                ballState.charanim = string.Empty;
                ballState.charBehaviour = CharacterBehaviour.ID.Receive;
                // The duration is m_fBallDuration, which FindBallAnimation sets from the chosen
                // lob animation.
                ballState.duration = this.character.m_fBallDuration;
                ballState.position = passData.startPos;
                ballState.isLongPass = passData.isLongPass;
                ballState.passReceiver = receiver.charID;
                // time is absolute, while reservedtime keeps the raw offset. For example,
                // m_fBallOutTime 0.5 at local 20.0 gives time 20.5 and reservedtime 0.5.
                ballState.time = this.character.m_fBallOutTime + GameTime.local;
                ballState.passType = passData.type;
                ballState.passLevel = (uint)passData.level;
                ballState.reservedtime = this.character.m_fBallOutTime;
                ballState.nicePass = false;
            }
            Singleton<Ball>.Instance.InsertNextBallState(ballState);
            // In team control, when the passer is the original user character and this is the
            // server, user control moves to the receiver.
            if (GameModeHelper.isTeamControl() && this.character.charType == CharacterType.USER_ORIGINAL && this.server)
            {
                Singleton<CharacterManager>.Instance.ChangeUserControlPlayerManual(this.character.charID, receiver.charID);
            }
        }
        /// <summary>
        /// Tries a Dash transition first and falls back to CharacterMove when ProcessFBTransition
        /// returns false.
        /// </summary>
        private void StartDash()
		{
            if (m_Hook_StartDash != null)
            {
                m_Hook_StartDash.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartDash != null)
            {
                m_Fix_StartDash.Call(new object[] { this });
            }
			if (!base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dash, false))
			{
				base.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
			}
		}
        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(new object[] { this });
            }
            // Clients stop here; in both play modes only the server starts the pass.
            if (!this.server)
            {
                return;
            }
            this.StartPass();
        }
        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(new object[] { this });
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(new object[] { this });
            }
            if (!this.server)
            {
                return;
            }
            this.StartPass();
        }
        private void StartPass()
        {
            if (m_Hook_StartPass != null)
            {
                m_Hook_StartPass.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartPass != null)
            {
                m_Fix_StartPass.Call(new object[] { this });
            }
            // Needs the receiver cached by CanBehaviour; without one, no state changes.
            if (this.receiver == null)
            {
                return;
            }
            this.character.m_nReceiverID = this.receiver.charID;
            // The animation must be chosen before GetPassData, which reads this.anim and sets
            // m_fBallOutTime from its ball_out event.
            this.anim = this.SelectAnimation(this.receiver);
            // Intercept fields and shootmarked are cleared first, so values from an earlier pass
            // do not carry into this one.
            this.InterCepterID = 0;
            this.state.intercepter = 0u;
            this.state.ColideTarget = 0u;
            this.state.shootmarked = false;
            this.mode = Pass.Mode.Pass;
            Pass.PassData passData = this.GetPassData(this.receiver);
            this.state.receiver = this.receiver.charID;
            this.state.passType = passData.type;
            this.state.isLongPass = passData.isLongPass;
            this.state.ballanimation = passData.ballAnim;
            this.state.ballPos = passData.startPos;
            // Takes state.position as it stood before this call, because state.position is
            // overwritten with the current position a few lines below.
            this.state.shootfutureposition = this.state.position;
            this.state.balltime = passData.startTime;
            this.state.behaviour = this.charBehavID;
            this.state.time = GameTime.local;
            this.state.position = this.position;
            this.state.velocity = Vector3.zero;
            this.state.targetVelocity = Vector3.zero;
            this.state.yaw = passData.lookYaw;
            this.state.rootAnimScale = new Vector3?();
            // lookTarget names the receiver only for a turning pass; the C# GetPassData sets
            // isTurn false.
            this.state.lookTarget = ((!passData.isTurn) ? 0u : this.receiver.charID);
            this.state.feverStyle = 0u;
            this.state.collision = false;
            bool nicePass = false;
            float limitRadius = 0f;
            float limitYaw = 0f;
            // When CheckInterCept finds an interceptor, InterCepterID and IntercepterBehavID are
            // copied into the state below.
            this.isFoundIntercepter = this.CheckInterCept(this.receiver);
            // Skipped only for a long pass with no interceptor. With an interceptor, its IDs are
            // published. Without one, the IDs are cleared, a nice pass marks the state, and in
            // single play SendNicePass fills nicePass and the yaw and radius limits.
            if (!this.state.isLongPass || this.isFoundIntercepter)
            {
                if (this.isFoundIntercepter)
                {
                    this.state.intercepter = this.InterCepterID;
                    this.state.ColideTarget = (uint)this.IntercepterBehavID;
                }
                else
                {
                    this.InterCepterID = 0u;
                    this.state.intercepter = 0u;
                    this.state.ColideTarget = 0u;
                    if (this.CheckNicePass(this.receiver))
                    {
                        this.state.shootmarked = true;
                        if (GameModeHelper.singlePlay)
                        {
                            this.SendNicePass(out nicePass, out limitYaw, out limitRadius);
                        }
                    }
                }
            }
            this.state.mecanim = passData.charAnim;
            this.state.charanim = passData.charAnim;
            this.state.targetPosition = base.GetMoveStopPosition();
            this.character.CharacterStop(this.character.transform.position);
            // Single play hands the pass straight to the ball. Other modes record timing on the
            // character and push the state at once with NotifyStateChanged(true).
            if (GameModeHelper.singlePlay)
            {
                CharacterAnimation.Event e = base.AnimEvent(this.anim, "ball_out");
                // Release time is GetTime plus the event time. The position is the event's
                // animation-space ball offset, rotated by lookYaw around the flattened position.
                float time = base.GetTime() + e.time;
                Vector3 ballPos = VectorEx.LocalToWorldPoint(VectorEx.YZero(this.position), passData.lookYaw, e.ballPositionAnimSpace);
                this.ball.SendPassBallRequest(this.charID, this.receiver.charID, ballPos, time, passData.ballAnim, passData.type, passData.isLongPass, this.charBehavID, nicePass, limitYaw, limitRadius);
                base.NotifyStateChanged(false);
            }
            else
            {
                // m_fBallOutTime was set by GetPassData; with 0.5 at local 20.0, the real ball-out
                // time is 20.5.
                this.character.m_fRealBallOutTime = this.character.m_fBallOutTime + GameTime.local;
                this.character.m_fStartPassTime = GameTime.local;
                base.NotifyStateChanged(true);
                this.character.SendCharacterStateImmediately(this.state);
            }
        }
		protected override Pass.PassData GetPassData(Character receiver)
		{
            if (m_Hook_GetPassData != null)
            {
                return (Pass.PassData)m_Hook_GetPassData.Call(new object[] { this, receiver })[0];
            }
            if (m_Fix_GetPassData != null)
            {
                m_Fix_GetPassData.Call(new object[] { this, receiver });
            }
            Pass.PassData passData;
            passData = new Pass.PassData();
            // The C# body always builds an overhead pass. The distance argument 0 is not read,
            // because FindBallAnimation measures the distance to the receiver itself.
            passData.type = BallBehaviour.PassType.OVERHEAD;
            passData.ballAnim = this.FindBallAnimation(0f, passData.type);
            // Parses the level between G and the next underscore. For "pass_G3_lob", G is at 5 and
            // the underscores at 4 and 7, so length 7-6=1 and Substring(6,1) gives level 3. With a
            // single underscore, the rest of the string is read instead.
            int gIndex = passData.ballAnim.IndexOf("G");
            if (gIndex != -1)
            {
                int levelLength = (passData.ballAnim.LastIndexOf("_") != passData.ballAnim.IndexOf("_")) ? (passData.ballAnim.LastIndexOf("_") - (gIndex + 1)) : (passData.ballAnim.Length - (gIndex + 1));
                passData.level = int.Parse(passData.ballAnim.Substring(gIndex + 1, levelLength));
            }
            passData.isTurn = false;
            passData.charAnim = this.anim;
            // Faces the direction toward the rim from the character, not toward the receiver.
            passData.lookYaw = VectorEx.Yaw(Singleton<Stage>.Instance.ToRim(this.character.position));
            CharacterAnimation.Event ballOutEvent = base.AnimEvent(passData.charAnim, "ball_out");
            // Stores the ball_out offset on the character for StartPass and SetFackePassBallState,
            // and adds GameTime.local to get the absolute start time.
            this.character.m_fBallOutTime = ballOutEvent.time;
            passData.startTime = GameTime.local + ballOutEvent.time;
            passData.startPos = VectorEx.LocalToWorldPoint(VectorEx.YZero(position), passData.lookYaw, ballOutEvent.rootPosition + ballOutEvent.ballPosition);
            // In the C# body isLongPass is false, so StartPass always runs its intercept and nice
            // pass checks.
            passData.isLongPass = false;
            return passData;
		}
        /// <summary>
        /// Picks pass_G1_lob to pass_G5_lob by horizontal distance to the receiver field, with
        /// bounds 3, 3.5, 4 and 4.5 and anything farther in 5. For example, 3.2 gives pass_G2_lob.
        /// The receiver must be set; the found animation's duration is stored on the character.
        /// </summary>
        protected override string FindBallAnimation(float distance, BallBehaviour.PassType passType = BallBehaviour.PassType.CHEST)
        {
            string text = "pass_G";
            float dis = Vector3.Distance(VectorEx.YZero(this.character.position), VectorEx.YZero(this.receiver.position));
            string bucket = string.Empty;
            if (dis <= 3f)
            {
                bucket = "1";
            }
            else if (dis <= 3.5f)
            {
                bucket = "2";
            }
            else if (dis <= 4f)
            {
                bucket = "3";
            }
            else if (dis <= 4.5f)
            {
                bucket = "4";
            }
            else
            {
                bucket = "5";
            }
            text = text + bucket + "_lob";
            BallAnimation ballAnimation = BallAnimation.Find(text);
            base.character.m_fBallDuration = ballAnimation.duration;
            return text;
        }
    }
}
