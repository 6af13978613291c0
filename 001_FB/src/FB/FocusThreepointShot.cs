/*
 * Runs a character's focused three-point shot. Initialize builds an animation inventory with a
 * single focus_threepoint item and selects its category. CanBehaviour lets the shot start when
 * IsWithinCorrectArea is true, and in single play only for the ball owner. Both Process entry
 * points lead into StartFocusThreepointShot, which fills the shared CharacterState from that
 * inventory. Single play then sends a RANGE_SHOOT request; other modes instead publish the state
 * and the ball-out timing on the character's client channel. Most methods first check a static Lua
 * function pair: a set m_Hook_ replaces the C# body, while a set m_Fix_ is called first and the C#
 * body still runs.
 */
using System;
using LuaInterface;
using UnityEngine;

namespace FB
{
    public class FocusThreepointShot : CharacterBehaviour
    {
        public FocusThreepointShot.Cheat cheat;
        /// <summary>
        /// Static Lua functions shared by all instances, one pair per overridable method, each
        /// called with the instance as its first argument; while both are null the C# bodies run
        /// unchanged.
        /// </summary>
        private static LuaFunction m_Hook_Initialize = null;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_StartFocusThreepointShot;
        private static LuaFunction m_Fix_StartFocusThreepointShot;
        private static LuaFunction m_Hook_CalculateProbability;
        private static LuaFunction m_Fix_CalculateProbability;
        public enum Cheat
        {
            None,
            Fail,
            Success
        }
        public override ID charBehavID
        {
            get
            {
                return ID.FocusThreepointShot;
            }
        }
        /// <summary>
        /// When m_Hook_Initialize is set, its result converted to bool is returned and none of the
        /// setup below runs. Otherwise the inventory is built and its category set before base
        /// initialization, so the shot code can later read name, ballOutTime and cancelTime.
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
            this.animationInventory.SetCategory(this.charBehavID.ToString());
            return base.Initialize();
        }

        /// <summary>
        /// Builds the inventory only when none exists, or rebuilds it when reset is true by calling
        /// Reset on the existing object rather than allocating a new one. With reset false and an
        /// inventory already present, nothing changes.
        /// </summary>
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
                // Initialized with the default style and an empty string array, so the only item
                // is the one added just below.
                this.animationInventory.Initialize(this.character, this.charBehavID, AnimationInventory.StyleType.Default, new string[0]);

                // Only the last argument depends on level: 1 below level 5 and 2 from level 5 up,
                // so level 4 gives 1 and level 5 gives 2.
                if (this.level < 5)
                    this.animationInventory.AddItemToInventory(this.charBehavID.ToString(), "focus_threepoint", 0, 1);
                else
                    this.animationInventory.AddItemToInventory(this.charBehavID.ToString(), "focus_threepoint", 0, 2);
            }
        }
        /// <summary>
        /// Ball ownership is checked only in single play; in other modes the answer comes from
        /// IsWithinCorrectArea alone.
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
            if(GameModeHelper.singlePlay && this.character != this.ball.owner)
                return false;
            return this.IsWithinCorrectArea();
        }
        /// <summary>
        /// Single and multi play share one path here; the split between them happens inside
        /// StartFocusThreepointShot through GameModeHelper.singlePlay.
        /// </summary>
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
            this.StartFocusThreepointShot();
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
            this.StartFocusThreepointShot();
        }
        /// <summary>
        /// Fills the shared state in both modes, then branches on single play.
        /// NotifyStateChanged(false) runs at the end of either branch.
        /// </summary>
        private void StartFocusThreepointShot()
        {
            if (m_Hook_StartFocusThreepointShot != null)
            {
                m_Hook_StartFocusThreepointShot.Call(new object[] { this });
                return;
            }
            if (m_Fix_StartFocusThreepointShot != null)
            {
                m_Fix_StartFocusThreepointShot.Call(new object[] { this });
            }
            // The inventory computes a yaw from the rim position, and state.yaw stores it.
            float a = this.animationInventory.CalcYaw(this.rim.position);
            this.state.behaviour = this.charBehavID;
            this.state.turn = Singleton<GameManager>.Instance.state.turn;
            this.state.time = GameTime.local;
            // Position is flattened with YZero and both velocities are zeroed, so the state
            // records a standing shot on the floor plane.
            this.state.position = VectorEx.YZero(this.position);
            this.state.velocity = Vector3.zero;
            this.state.targetVelocity = Vector3.zero;
            this.state.yaw = a;
            this.state.mecanim = this.animationInventory.name;
            this.state.charanim = this.animationInventory.name;
            // An empty nullable clears any root animation scale, and lookTarget 0 sets no look
            // target.
            this.state.rootAnimScale = new Vector3?();
            this.state.lookTarget = 0u;
            this.state.feverStyle = this.animationInventory.feverStyle;
            // targetPosition is set before the mode split, so both branches publish it.
            this.state.targetPosition = GetMoveStopPosition();

            if (GameModeHelper.singlePlay)
            {
                Vector3 b = this.animationInventory.GetHandPositionInWorld();
                // c is true when the flattened position lies outside the three-point line. It is
                // passed to the request with the ball-out time, the hand position and the cancel
                // time.
                bool c = !Singleton<Stage>.Instance.IsInsideThreePointLine(VectorEx.YZero(this.position));
                this.SendShootRequest(true, new CharacterBehaviour.ShootRequest(BallBehaviour.Type.RANGE_SHOOT, this.animationInventory.ballOutTime, c, b, this.animationInventory.cancelTime), new CharacterBehaviour.BallAnimationSearch(this.position));
            }
            else
            {
                CharacterAnimation.Event ev = this.AnimEvent(this.animationInventory.name, "ball_out");
                // The ball starts at the animation's hand position in world space.
                this.state.ballPos = this.animationInventory.GetHandPositionInWorld();
                this.character.CharacterStop(this.character.transform.position);
                // Ball-out time is kept both as an offset and as an absolute local time. For
                // example, ballOutTime 0.8 at GameTime.local 12.0 gives m_fRealBallOutTime 12.8.
                float e = this.animationInventory.ballOutTime;
                this.character.m_fBallOutTime = e;
                this.character.m_fRealBallOutTime = GameTime.local + e;
                // Measures the horizontal distance from the rim (flattened) to the animation root
                // position in world space.
                float dis = Vector3.Distance(VectorEx.YZero(this.rim.position), this.animationInventory.GetRootPositionInWorld());

                // Below 6.75, the future shoot position is the root moved 0.5 back along z and
                // isLongPass is set true. Otherwise the root is used unchanged and isLongPass
                // follows IsThreePoint. For example, a distance of 6.0 takes the first branch and
                // 7.0 the second.
                if (dis < 6.75f)
                {
                    Vector3 endP = this.animationInventory.GetRootPositionInWorld();
                    this.state.shootfutureposition = new Vector3(endP.x, endP.y, endP.z - 0.5f);
                    this.state.isLongPass = true;
                }
                else
                {
                    this.state.shootfutureposition = this.animationInventory.GetRootPositionInWorld();
                    this.state.isLongPass = this.character.IsThreePoint();
                }
                
                this.animationInventory.SetStateCategory();

                // Stamps the shot start time, then sends the filled state on this character's
                // CHARACTER_CLIENT channel.
                this.character.m_fStartShootingTime = GameTime.local;
                Messenger.Send<CharacterState>(Message.Channel.CHARACTER_CLIENT(this.charID), this.state);
            }
            base.NotifyStateChanged(false);
        }
        /// <summary>
        /// Reads two mentor stats for this behaviour, each defaulting to 0, and has
        /// stat.GetShootPercent combine them with the behaviour ID. When
        /// m_Hook_CalculateProbability is set, its result converted to float is returned instead.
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
            float a = this.character.GetApplySpecificStat(MentorBehaviour.ID.FocusThreeshotPrb, 0f);
            float b = this.character.GetApplySpecificStat(MentorBehaviour.ID.FocusThreeshotAbs, 0f);
            float c = this.stat.GetShootPercent(this.charBehavID, a, b);
            return c;
        }
    }
}
