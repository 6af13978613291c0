/*
 * Puts a character into a spin move to the left or right, then hands it back to dribbling when the
 * animation ends. StartSpinmove picks the single-play or multiplayer path. Both paths write the
 * shared state fields, face the rim and zero the velocities before publishing the state. Each
 * overridable method first checks its static Lua functions: a set Hook function runs in place of
 * the C# body, while a set Fix function runs first and the C# body still follows. The per-frame
 * and process methods add no movement beyond those checks.
 */
using System;
using UnityEngine;

namespace FB
{
    public class Spinmove : CharacterBehaviour
    {
        /// <summary>
        /// Stored on each StartSpinmove call. Left selects "spinmove_left" and any other value
        /// selects "spinmove_right".
        /// </summary>
        UserControl.SpinDirection spinDirection;

        private static LuaInterface.LuaFunction m_Hook_Update;
        private static LuaInterface.LuaFunction m_Fix_Update;
        private static LuaInterface.LuaFunction m_Hook_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Fix_OnAnimEnd;
        private static LuaInterface.LuaFunction m_Hook_CanBehaviour;
        private static LuaInterface.LuaFunction m_Fix_CanBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.Spinmove; }
        }

        /// <summary>
        /// Declared with new, so it hides any base Update instead of overriding it. After the Lua
        /// checks it passes a steal attempt against this character to Dribble.ReactFromSteal.
        /// </summary>
        new void Update()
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
            //공격받았을때 체크			
            if (Dribble.ReactFromSteal(character))
                return;
        }

        public override void OnAnimEnd(string animState)
        {
            if (m_Hook_OnAnimEnd != null)
            {
                m_Hook_OnAnimEnd.Call(this, animState);
                return;
            }
            if (m_Fix_OnAnimEnd != null)
            {
                m_Fix_OnAnimEnd.Call(this, animState);
            }
            // When there is no hook, the end of the spin animation moves the character back to
            // Dribble.
            skill.ProcessFBTransition(ID.Dribble);
        }

        public void StartSpinmove(UserControl.SpinDirection _spinDirection)
        {
            // The path depends only on GameModeHelper.singlePlay. Both paths store the direction
            // before building the state.
            if (GameModeHelper.singlePlay)
            {
                SingleStartSpinmove(_spinDirection);
            }
            else
            {
                MultiStartSpinmove(_spinDirection);
            }
        }

        public void SingleStartSpinmove(UserControl.SpinDirection _spinDirection)
        {
            spinDirection = _spinDirection;
            string spinmove = spinDirection == UserControl.SpinDirection.Left ? "spinmove_left" : "spinmove_right";

            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            // Height is dropped so the spin starts on the floor plane. The yaw points from the
            // character toward the rim.
            state.position = (Vec3)position.YZero();
            state.yaw = (rim.position - position).Yaw();
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.mecanim = spinmove;
            state.charanim = spinmove;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = 0;
            // targetPosition is not written on this path, so it keeps whatever value the state
            // already held.
            NotifyStateChanged();
        }

        public void MultiStartSpinmove(UserControl.SpinDirection _spinDirection)
        {
            spinDirection = _spinDirection;
            string spinmove = spinDirection == UserControl.SpinDirection.Left ? "spinmove_left" : "spinmove_right";

            state.behaviour = charBehavID;
            state.turn = GameManager.Instance.state.turn;
            state.time = GameTime.local;
            state.position = (Vec3)position.YZero();
            state.yaw = (rim.position - position).Yaw();
            state.velocity = (Vec3)Vector3.zero;
            state.targetVelocity = (Vec3)Vector3.zero;
            state.rootAnimScale = null;
            state.lookTarget = 0;
            state.feverStyle = 0;

            // The state is first published through NotifyStateChanged(true) with null animation
            // names. Only after that are the spin names and target position filled in, and the
            // full state is sent at once through SendCharacterStateImmediately.
            state.mecanim = null;
            state.charanim = null;
            NotifyStateChanged(true);

            state.mecanim = spinmove;
            state.charanim = spinmove;
			// The target is where this body shape's spin clip ends in world space. It uses the yaw
			// set above, so the yaw must be assigned before this line.
			state.targetPosition = (Vec3)CharacterAnimation.Find(character.table.bodyShape, state.charanim).GetWorldPositionByAnimEnd(character, state.yaw);
            character.SendCharacterStateImmediately(state);
        }

        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                return Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(this);
            }
            // Without a hook, the spin move has no constraints and the result is true.
            return true;
        }

        /// <summary>
        /// Nothing is done here beyond the Lua checks, because the spin state is set by
        /// StartSpinmove.
        /// </summary>
        public override void ProcessMultiBehaviour()
        {
            if (m_Hook_ProcessMultiBehaviour != null)
            {
                m_Hook_ProcessMultiBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessMultiBehaviour != null)
            {
                m_Fix_ProcessMultiBehaviour.Call(this);
            }
        }

        public override void ProcessSingleBehaviour()
        {
            if (m_Hook_ProcessSingleBehaviour != null)
            {
                m_Hook_ProcessSingleBehaviour.Call(this);
                return;
            }
            if (m_Fix_ProcessSingleBehaviour != null)
            {
                m_Fix_ProcessSingleBehaviour.Call(this);
            }
        }
    }
}
