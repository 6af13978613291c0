/*
 * Gives a single-play character a chance to intercept a pass between opponents. CanBehaviour
 * predicts where the ball will be when the "intercept" animation's ball_in event fires. If that
 * point lies within 1.3 units, it rolls the chance and then blocks further rolls for 5 seconds.
 * ProcessSingleBehaviour, which the multiplayer path also uses, requests the ball at that point
 * with a velocity back toward the passer and enters the intercept state. It relies on sender, yaw
 * and ballPosWorld stored by CanBehaviour, so CanBehaviour must run first. Each method follows the
 * same Lua Hook/Fix pattern: a Hook replaces the body, a Fix runs before it.
 */
using System;
using System.Collections;
using UnityEngine;

namespace FB
{
    public class AutoIntercept : CharacterBehaviour
    {
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.AutoIntercept;
            }
        }

        public override bool Initialize()
        {
            if (AutoIntercept.m_Hook_Initialize != null)
                return Convert.ToBoolean(AutoIntercept.m_Hook_Initialize.Call(new object[] { this })[0]);

            if (AutoIntercept.m_Fix_Initialize != null)
                AutoIntercept.m_Fix_Initialize.Call(new object[] { this });

            // Caches the ball_in event, whose time offset and ball height are used by CanBehaviour
            // and ProcessSingleBehaviour.
            this.ballIn = this.AnimEvent("intercept", "ball_in");

            this.character.skill.cooldownTime.InitializeStructs(8);
            return true;
        }

        /// <summary>
        /// Suppresses the probability roll for duration seconds of game time. When a Hook is set it
        /// ends at once without touching the flag.
        /// </summary>
        private IEnumerator ProbCheckReEnable(float duration)
        {
            if (AutoIntercept.m_Hook_ProbCheckReEnable != null)
            {
                AutoIntercept.m_Hook_ProbCheckReEnable.Call(new object[] { this, duration });
                yield break;
            }
            else
            {
                if (AutoIntercept.m_Fix_ProbCheckReEnable != null)
                    AutoIntercept.m_Fix_ProbCheckReEnable.Call(new object[] { this, duration });
            }

            this.probCheckEnable = false;
            yield return this.WaitForGameTime(GameTime.local + duration);
            this.probCheckEnable = true;
        }

        public override bool CanBehaviour()
        {
            if (AutoIntercept.m_Hook_CanBehaviour != null)
                return Convert.ToBoolean(AutoIntercept.m_Hook_CanBehaviour.Call(new object[] { this })[0]);

            if (AutoIntercept.m_Fix_CanBehaviour != null)
                AutoIntercept.m_Fix_CanBehaviour.Call(new object[] { this });

            // The checks run cheapest first: single play only, cooldown, a loose ball, then a pass
            // in flight.
            if (!GameModeHelper.singlePlay)
                return false;

            if (!this.probCheckEnable)
                return false;

            if (this.ball.owner != null)
                return false;

            // Only passes whose receiver is not a teammate qualify. If the receiver lookup fails,
            // the check continues.
            if (this.ball.state.behaviour == BallBehaviour.ID.PASS)
            {
                var receiver = Character.GetByID(this.ball.state.passReceiver);
                if ((bool)receiver && receiver.team == this.character.team)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            this.sender = Character.GetByID(this.ball.state.charID);
            // Passes thrown from within 3 units (DISTANCE_MINIMUM_BETWEEN_SENDER) cannot be
            // intercepted.
            if ((double)Vector3.Distance(VectorEx.YZero(this.sender.position), VectorEx.YZero(this.position)) <= 3.0)
                return false;

            this.ballPosWorld = this.ball.PredictPosition(GameTime.local + this.ballIn.time, false);

            Vector3 initialLocal = VectorEx.YZero(this.position);
            initialLocal.y = this.ballIn.ballPosition.y;

            // Faces the ball, then turns just enough that the predicted point is not behind the
            // character. Example: a local angle of 120 adds 30 degrees, and -130 subtracts 40. The
            // magnitude check below uses the point computed before this turn.
            this.yaw = VectorEx.Yaw(this.ball.position - this.position);
            Vector3 localPoint = VectorEx.WorldToLocalPoint(initialLocal, this.yaw, this.ballPosWorld);
            float f = VectorEx.SignedAngle(Vector3.forward, VectorEx.YZero(localPoint));
            if ((double)f < -90.0)
                this.yaw += f + 90f;
            else if ((double)f > 90.0)
                this.yaw += f - 90f;

            float magnitude = localPoint.magnitude;

            // 1.3 is RADIUS. A roll happens only when the predicted ball point is this close.
            if ((double)magnitude <= 1.29999995231628)
            {
                float chance = 5f;
                switch (this.cheat)
                {
                    case AutoIntercept.Cheat.None:
                        chance = 5f;
                        break;
                    case AutoIntercept.Cheat.Fail:
                        chance = 0.0f;
                        break;
                    case AutoIntercept.Cheat.Success:
                        chance = 100f;
                        break;
                }
                // The cooldown starts after every roll, whether it hits or misses. At the default
                // 5 percent, about one roll in twenty succeeds.
                bool hit = RandomEx.Percent(chance);
                this.StartCoroutine(this.ProbCheckReEnable(5f));
                return hit;
            }
            else
                return false;
        }
        public override void ProcessMultiBehaviour()
        {
            if (AutoIntercept.m_Hook_ProcessMultiBehaviour != null)
                AutoIntercept.m_Hook_ProcessMultiBehaviour.Call(new object[] { this });
            else
            {
                if (AutoIntercept.m_Fix_ProcessMultiBehaviour != null)
                    AutoIntercept.m_Fix_ProcessMultiBehaviour.Call(new object[] { this });

                this.ProcessSingleBehaviour();
            }
        }
        public override void ProcessSingleBehaviour()
        {
            if (AutoIntercept.m_Hook_ProcessSingleBehaviour != null)
                AutoIntercept.m_Hook_ProcessSingleBehaviour.Call(new object[] { this });
            else
            {
                if (AutoIntercept.m_Fix_ProcessSingleBehaviour != null)
                    AutoIntercept.m_Fix_ProcessSingleBehaviour.Call(new object[] { this });

                // Asks the ball to be at the predicted point when ball_in fires, leaving with
                // GetVelocity's deflection.
                this.ball.SendPhysicsBallRequest(this.charID, GameTime.local + this.ballIn.time, this.charBehavID, this.ballPosWorld, this.GetVelocity());
                this.gameManager.npcController.mcu.PlaySound(this.charBehavID.ToString(), MCU.Voice.Type.Null);
                this.state.behaviour = this.charBehavID;
                this.state.turn = Singleton<GameManager>.Instance.state.turn;
                this.state.time = GameTime.local;
                this.state.position = (Vec3)VectorEx.YZero(this.position);
                this.state.yaw = this.yaw;
                this.state.velocity = (Vec3)Vector3.zero;
                this.state.targetVelocity = (Vec3)Vector3.zero;
                this.state.mecanim = "intercept";
                this.state.charanim = null;
                this.state.rootAnimScale = null;
                this.state.lookTarget = 0U;
                this.state.lookTargetPos = (Vec3)this.ballPosWorld;
                // The stop position, look target and yaw all come from values CanBehaviour cached.
                this.state.targetPosition = (Vec3)this.GetMoveStopPosition();
                this.NotifyStateChanged(false);
            }
        }

        /// <summary>
        /// Horizontal unit direction from this character toward the sender, with y added to its up
        /// component, then scaled by force. Example: a sender straight ahead along +z gives (0,
        /// 1.2, 1) * 1.8 = (0, 2.16, 1.8). Without a sender the result is zero.
        /// </summary>
        public Vector3 GetVelocity()
        {
            if (AutoIntercept.m_Hook_GetVelocity != null)
                return (Vector3)AutoIntercept.m_Hook_GetVelocity.Call(new object[] { this })[0];
            else if (AutoIntercept.m_Fix_GetVelocity != null)
                AutoIntercept.m_Fix_GetVelocity.Call(new object[] { this });

            Vector3 zero = Vector3.zero;

            if (this.sender != null)
            {
                Vector3 normalized = (VectorEx.YZero(this.sender.position) - VectorEx.YZero(this.character.position)).normalized;
                normalized.y += this.y;
                zero = normalized * this.force;
            }
            return zero;
        }

        /// <summary>
        /// Upward component added to the deflection direction before it is scaled by force.
        /// </summary>
        [UnityEngine.HeaderAttribute("Velocity")]
        public float y = 1.2f;

        public float force = 1.8f;

        private const float RADIUS = 1.3f;

        private const float DISTANCE_MINIMUM_BETWEEN_SENDER = 3f;

        /// <summary>
        /// Cleared and restored by ProbCheckReEnable; while false, CanBehaviour returns false.
        /// </summary>
        private bool probCheckEnable = true;

        private const float PERCENT = 5f;

        /// <summary>
        /// None uses the 5 percent chance, Fail forces 0 and Success forces 100.
        /// </summary>
        public AutoIntercept.Cheat cheat;

        /// <summary>
        /// Predicted ball position at ball_in time, written by CanBehaviour and read by
        /// ProcessSingleBehaviour.
        /// </summary>
        private Vector3 ballPosWorld;

        private CharacterAnimation.Event ballIn;

        public enum Cheat
        {
            None,
            Fail,
            Success,
        }

        private float yaw;

        private Character sender;

        private static LuaInterface.LuaFunction m_Hook_Initialize = null;
        private static LuaInterface.LuaFunction m_Fix_Initialize;
        private static LuaInterface.LuaFunction m_Hook_ProbCheckReEnable;
        private static LuaInterface.LuaFunction m_Fix_ProbCheckReEnable;
        private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Hook_GetVelocity;
        private static LuaInterface.LuaFunction m_Fix_GetVelocity;
    }
}
