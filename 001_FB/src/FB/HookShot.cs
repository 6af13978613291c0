/*
 * Implements the hook shot. CanBehaviour admits it only for the ball owner, outside a BallClear
 * phase, standing inside an arc around the rim and with isMoveInputBackwardToRim true. Initialize
 * builds an inventory holding one hookshot item. Each Process method selects that category and
 * takes the ball's release point from the animation's ball_out event, rotated toward the rim and
 * placed at the character. It then fills the shared CharacterState. Single play sends a HIGH_SHOT
 * shoot request; multi play instead stops the character, records ball-out timing and sends the
 * state on the character's client channel. Most methods first defer to a set m_Hook_ Lua function,
 * or call m_Fix_ and carry on.
 */
using System;
using LuaInterface;
using UnityEngine;

namespace FB
{
    public class HookShot : CharacterBehaviour
    {
        /// <summary>
        /// Static Lua functions shared by all instances, one pair per overridable method. A set
        /// hook replaces the method's C# body; a set fix is called first and the body still runs.
        /// </summary>
        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_CalculateProbability;
        private static LuaFunction m_Fix_CalculateProbability;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        public override ID charBehavID
        {
            get
            {
                return ID.HookShot;
            }
        }
        /// <summary>
        /// Initialize only builds the inventory; each Process method selects the category later,
        /// before reading the animation name.
        /// </summary>
        public override bool Initialize()
        {
            if (m_Hook_Initialize != null)
            {
                return Convert.ToBoolean(m_Hook_Initialize.Call(new object[] { this })[0]);
            }
            if (m_Fix_Initialize != null)
            {
                m_Fix_Initialize.Call(new object[] { this });
            }
            this.SetAnimationInventory(false);
            return base.Initialize();
        }
        public override void SetAnimationInventory(bool reset = false)
        {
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
                // Initialized with an array holding the behaviour ID name, then given a single
                // hookshot item with arguments 0 and 1.
                this.animationInventory.Initialize(this.character, this.charBehavID, AnimationInventory.StyleType.Default, new string[]
				{
					this.charBehavID.ToString()
				});
                this.animationInventory.AddItemToInventory(this.charBehavID.ToString(), "hookshot", 0, 1);
            }
        }
        /// <summary>
        /// The checks run in order and the first failure returns false. The character must own the
        /// ball and the game must not be in BallClear. The flattened position must lie in the arc
        /// around the flattened rim given by HOOKSHOT_RANGE, HOOKSHOT_HOOK_ARC and 180. Move input
        /// must point backward to the rim.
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
            if (!this.ball.IsOwner(this.character.charID))
            {
                return false;
            }
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.BallClear)
            {
                return false;
            }
            if (!VectorEx.PointInArc(VectorEx.YZero(this.rim.position), Define.HOOKSHOT_RANGE, Define.HOOKSHOT_HOOK_ARC, 180f, VectorEx.YZero(this.position)))
            {
                return false;
            }
            if (!this.character.input.isMoveInputBackwardToRim)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads the two hook shot mentor stats, each defaulting to 0, and has GetShootPercent
        /// combine them for this behaviour ID. When m_Hook_CalculateProbability is set, its value
        /// converted to float is returned instead.
        /// </summary>
        protected override float CalculateProbability()
        {
            if (m_Hook_CalculateProbability != null)
            {
                return Convert.ToSingle(m_Hook_CalculateProbability.Call(new object[] { this })[0]);
            }
            if (m_Fix_CalculateProbability != null)
            {
                m_Fix_CalculateProbability.Call(new object[] { this });
            }
            float a = this.character.GetApplySpecificStat(MentorBehaviour.ID.HookshotPrb, 0f);
            float b = this.character.GetApplySpecificStat(MentorBehaviour.ID.HookshotAbs, 0f);
            return this.stat.GetShootPercent(this.charBehavID, a, b);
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
            this.animationInventory.SetCategory(this.charBehavID.ToString());
            string text = this.animationInventory.name;
            // Input is disabled for the full length of the selected animation.
            base.DisableInputForSeconds(base.GetAnimLength(text));
            Vector3 position = base.transform.position;
            // Yaw points from the current position to the rim. It orients the character and also
            // converts animation-local offsets to world space.
            float yaw = VectorEx.Yaw(this.rim.position - position);
            CharacterAnimation.Event e = this.AnimEvent(text, "ball_out");
            // The release point in animation space is the root offset plus the ball offset at
            // ball_out, then rotated by yaw around the flattened position. For example, root
            // (0,0,0.4) plus ball (0.2,1.8,0.1) gives local (0.2,1.8,0.5) before conversion.
            Vector3 vector = e.rootPosition + e.ballPosition;
            vector = VectorEx.LocalToWorldPoint(VectorEx.YZero(position), yaw, vector);
            this.state.isLongPass = this.character.IsThreePoint();
            this.state.behaviour = this.charBehavID;
            this.state.turn = Singleton<GameManager>.Instance.state.turn;
            this.state.time = GameTime.local;
            this.state.position = VectorEx.YZero(base.transform.position);
            this.state.yaw = yaw;
            this.state.velocity = Vector3.zero;
            this.state.targetVelocity = Vector3.zero;
            this.state.rootAnimScale = new Vector3?();
            this.state.lookTarget = 0u;
            this.state.collision = false;
            this.state.feverStyle = this.animationInventory.feverStyle;
            this.state.shootmarked = this.stat.shootMarked;
            this.state.ballPos = vector;
            // The future shoot position is the event's root offset converted to world space from
            // the unflattened position, using unit scale.
            this.state.shootfutureposition = AnimationInventory.GetWorldPosWithScale(position, e.rootPosition, yaw, Vector3.one);
            this.state.mecanim = text;
            this.state.charanim = text;
            this.state.targetPosition = base.GetMoveStopPosition();
            // Stops the character where it stands. It then records the event time as the ball-out
            // offset, and now plus that offset as the absolute ball-out time.
            this.character.CharacterStop(this.character.transform.position);
            this.character.m_fBallOutTime = e.time;
            this.character.m_fRealBallOutTime = GameTime.local + e.time;
            this.character.m_fStartShootingTime = GameTime.local;
            // The state is sent on this character's client channel and NotifyStateChanged runs
            // before the inventory is reset, so both use the values read from it above.
            Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(this.charID), this.state);
            base.NotifyStateChanged(false);
            this.animationInventory.Reset();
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
            this.animationInventory.SetCategory(this.charBehavID.ToString());
            string text = this.animationInventory.name;
            float yaw = VectorEx.Yaw(this.rim.position - this.position);
            CharacterAnimation.Event e = this.AnimEvent(text, "ball_out");
            Vector3 vector = e.rootPosition + e.ballPosition;
            vector = VectorEx.LocalToWorldPoint(VectorEx.YZero(this.position), yaw, vector);
            // HIGH_SHOT request built from the event time, a flag for being outside the
            // three-point line (from the flattened position), the world release point and a cancel
            // time of 0.
            this.SendShootRequest(true, new CharacterBehaviour.ShootRequest(BallBehaviour.Type.HIGH_SHOT, e.time, !Singleton<Stage>.Instance.IsInsideThreePointLine(VectorEx.YZero(this.position)), vector, 0f), new CharacterBehaviour.BallAnimationSearch(this.position));
            // In this path ball timing and release travel in the shoot request, so the state
            // fields below describe only the character's pose and motion.
            this.state.behaviour = this.charBehavID;
            this.state.turn = Singleton<GameManager>.Instance.state.turn;
            this.state.time = GameTime.local;
            this.state.position = VectorEx.YZero(this.position);
            this.state.yaw = yaw;
            this.state.velocity = Vector3.zero;
            this.state.targetVelocity = Vector3.zero;
            this.state.mecanim = text;
            this.state.charanim = text;
            this.state.rootAnimScale = new Vector3?();
            this.state.lookTarget = 0u;
            this.state.collision = false;
            this.state.feverStyle = this.animationInventory.feverStyle;
            this.state.targetPosition = base.GetMoveStopPosition();
            base.NotifyStateChanged(false);
            // After the reset, the next Process call starts by selecting the category again.
            this.animationInventory.Reset();
        }
    }
}
