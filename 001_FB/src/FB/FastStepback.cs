/*
 * Starts a fast step-back, first through the shared script hooks and otherwise through the C# body
 * below. If a hook is assigned, it replaces the body entirely. Otherwise an optional fix runs
 * first, and then the body plays a crash sound, fills the shared state with this behaviour, the
 * current turn, the grounded position, a yaw facing lookAt and the "stepback" clip, and publishes
 * it with NotifyStateChanged(false). The single and multi entry points differ only in that the
 * multi one may lock input.
 */
using LuaInterface;
using UnityEngine;

namespace FB
{
    public class FastStepback : Stepback
    {
        /// <summary>
        /// These script functions are static, so one assignment affects every FastStepback. A Hook
        /// replaces the whole method body, while a Fix is only called first and the C# body still
        /// runs after it.
        /// </summary>
        static LuaFunction m_Hook_SingleStartStepback = null;
        static LuaFunction m_Fix_SingleStartStepback;
        static LuaFunction m_Hook_MultiStartStepback;
        static LuaFunction m_Fix_MultiStartStepback;
        /// <summary>
        /// This names both the mecanim and charanim clip. MultiStartStepback reads the lock length
        /// from the literal "stepback" rather than from this field, so the two must be kept in
        /// step.
        /// </summary>
        string clipName = "stepback";

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.FastStepback;
            }
        }

        /// <summary>
        /// isInput is passed on to the script functions only; the C# body below does not read it.
        /// </summary>
        public void SingleStartStepback(Vector3 lookAt, bool isInput)
        {
            if (m_Hook_SingleStartStepback != null)
            {
                m_Hook_SingleStartStepback.Call(this, lookAt, isInput);
            }
            else
            {
                if (m_Fix_SingleStartStepback != null)
                {
                    m_Fix_SingleStartStepback.Call(this, lookAt, isInput);
                }
                Sound.Play("crash", character);
                // The direction is taken from the current position, so the character ends up
                // facing lookAt. For example, position (0,0,0) and lookAt (0,0,5) give a direction
                // along +z.
                Vector3 direction = lookAt - position;
                state.behaviour = charBehavID;
                state.turn = Singleton<GameManager>.Instance.state.turn;
                // The height is dropped, so the state holds a ground position: (3,1.2,4) becomes
                // (3,0,4).
                state.position = (Vec3)VectorEx.YZero(position);
                state.yaw = VectorEx.Yaw(direction);
                state.time = GameTime.local;
                state.targetVelocity = null;
                state.mecanim = clipName;
                state.charanim = clipName;
                state.rootAnimScale = null;
                state.forceAnimPlay = true;
                state.lookTarget = 0u;
                state.feverStyle = 0u;
                // The stop position is computed last, after the behaviour and clip fields are set,
                // just before the state is published.
                state.targetPosition = (Vec3)GetMoveStopPosition();
                NotifyStateChanged(false);
            }
        }

        public void MultiStartStepback(Vector3 lookAt, bool isInput)
        {
            if (m_Hook_MultiStartStepback != null)
            {
                m_Hook_MultiStartStepback.Call(this, lookAt, isInput);
            }
            else
            {
                if (m_Fix_MultiStartStepback != null)
                {
                    m_Fix_MultiStartStepback.Call(this, lookAt, isInput);
                }
                // Only when isInput is false is input locked, for the full length of the stepback
                // clip. A call with isInput true leaves input enabled.
                if (!isInput)
                {
                    DisableInputForSeconds(GetAnimLength("stepback"));
                }
                Sound.Play("crash", character);
                Vector3 direction = lookAt - position;
                state.behaviour = charBehavID;
                state.turn = Singleton<GameManager>.Instance.state.turn;
                state.position = (Vec3)VectorEx.YZero(position);
                state.yaw = VectorEx.Yaw(direction);
                state.time = GameTime.local;
                state.targetVelocity = null;
                state.mecanim = clipName;
                state.charanim = clipName;
                state.rootAnimScale = null;
                state.forceAnimPlay = true;
                state.lookTarget = 0u;
                state.feverStyle = 0u;
                state.targetPosition = (Vec3)GetMoveStopPosition();
                NotifyStateChanged(false);
            }
        }
    }
}
