/*
 * Starts a short dash in the direction of the movement input, plays the fakepass_dash animation,
 * and returns the character to Dribble or CharacterMove when the clip ends. ProcessSingleBehaviour
 * and ProcessMultiBehaviour both call StartDash, which fills the character state from the
 * inventory built in Initialize. In multiplayer the new state is also sent at once through
 * SendCharacterStateImmediately. A failed action locks input briefly.
 */
namespace FB
{
    using System;
    using LuaInterface;
    using UnityEngine;

    public class Dash : CharacterBehaviour
    {
        /// <summary>
        /// When a Hook is set, it replaces the C# body, and its first return value is the result
        /// where there is one. When only a Fix is set, it runs first and the C# body follows.
        /// </summary>
        private static LuaFunction m_Hook_Initialize;
        private static LuaFunction m_Fix_Initialize;
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_OnAnimEnd;
        private static LuaFunction m_Fix_OnAnimEnd;
        private static LuaFunction m_Hook_OnActionFail;
        private static LuaFunction m_Fix_OnActionFail;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaFunction m_Hook_GetRootAnimScale;
        private static LuaFunction m_Fix_GetRootAnimScale;
        private static LuaFunction m_Hook_StartDash;
        private static LuaFunction m_Fix_StartDash;

        public Dash()
        {
        }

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
            // A dash needs a real push on the input: the squared magnitude must exceed 0.1, which
            // is a length of about 0.316. Input (0.3, 0) gives 0.09 and is refused; (0.4, 0) gives
            // 0.16 and is accepted.
            return (moveInput.sqrMagnitude > 0.1f);
        }

        public override void OnAnimEnd(string animState)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(new object[] { this, animState });
                return;
            }
            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(new object[] { this, animState });
            }
            // The behaviour check skips clip-end callbacks that arrive after another behaviour has
            // already replaced Dash in the state.
            if (base.server && (base.state.behaviour == this.charBehavID))
            {
                if (base.ball.owner == base.character)
                {
                    base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dribble, false);
                }
                else
                {
                    base.skill.ProcessFBTransition(CharacterBehaviour.ID.CharacterMove, false);
                }
            }
        }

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
            // Locks input for 0.1 s after a failed dash.
            base.DisableInputForSeconds(0.1f);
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
            this.StartDash();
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
            this.StartDash();
        }

        public override Vec3 GetRootAnimScale()
        {
            if (m_Hook_GetRootAnimScale != null)
            {
                // The Hook's first result is cast with as, so a value that is not a Vec3 becomes
                // null.
                return m_Hook_GetRootAnimScale.Call(new object[] { this })[0] as Vec3;
            }
            if (m_Fix_GetRootAnimScale != null)
            {
                m_Fix_GetRootAnimScale.Call(new object[] { this });
            }
            // Root motion is left unscaled.
            return Vector3.one;
        }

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
            // Returns true without calling base.Initialize, unlike Crossover and CrossoverBack.
            return true;
        }

        public void StartDash()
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
            base.state.behaviour = this.charBehavID;
            base.state.turn = Singleton<GameManager>.Instance.state.turn;
            base.state.time = GameTime.local;
            base.state.position = VectorEx.YZero(this.position);
            // The dash faces the direction of the move input, not the rim.
            base.state.yaw = VectorEx.Yaw(base.moveInput);
            base.state.targetVelocity = Vector3.zero;
            base.state.velocity = Vector3.zero;
            base.state.forceAnimPlay = false;
            base.state.lookTarget = 0;
            base.state.collision = true;
            base.state.mecanim = base.animationInventory.name;
            base.state.charanim = base.animationInventory.name;
            base.state.rootAnimScale = this.GetRootAnimScale();
            base.state.targetPosition = this.GetMoveStopPosition();
            // Single play only notifies. Multiplayer also sets the state category, stops the
            // character at its transform position, notifies with true, and sends the state
            // immediately.
            if (GameModeHelper.singlePlay)
            {
                base.NotifyStateChanged(false);
            }
            else
            {
                base.animationInventory.SetStateCategory();
                base.character.CharacterStop(base.character.transform.position);
                base.NotifyStateChanged(true);
                base.character.SendCharacterStateImmediately(base.state);
            }
        }

        public override void SetAnimationInventory(bool reset = false)
        {
            if ((base.animationInventory == null) || reset)
            {
                if (base.animationInventory == null)
                {
                    base.animationInventory = new AnimationInventory();
                }
                else
                {
                    base.animationInventory.Reset();
                }
                base.animationInventory.Initialize(base.character, this.charBehavID, AnimationInventory.StyleType.Default, new string[0]);
                // A single item, the same at every level.
                base.animationInventory.AddItemToInventory(this.charBehavID.ToString(), "fakepass_dash", 0, 1);
            }
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.Dash;
            }
        }
    }
}
