/*
 * Assist is the per-character state for a player whose own team has or is receiving the ball but
 * who is not holding it. GetNextState keeps the state while that holds and hands over to FreeBall
 * or Defense when possession changes. It returns null to make the manager choose afresh. Each
 * public method first defers to an optional Lua hook, whose first return value replaces the C#
 * result, or calls an optional Lua fix function before running the C# logic.
 */
using System;
using UnityEngine;
using LuaInterface;
namespace FB.RLState
{
    public class Assist : IRLState
    {
        public Assist(Character user) : base(user)
        {
        }
     
        public override IRLState GetNextState()
        {
            if (m_Hook_GetNextState != null)
            {
                return m_Hook_GetNextState.Call(this)[0] as IRLState;
            }
            if (m_Fix_GetNextState != null)
            {
                m_Fix_GetNextState.Call(this);
            }

            Character owner = Singleton<Ball>.Instance.owner;
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.ShotclockViolation)
            {
                return null;
            }
            // The user now holds the ball, so null lets the manager's InitState choose again from
            // the current phase.
            if (owner == base.user)
            {
                return null;
            }
            int ballTeam = IRLState.JudgeBallTeam();
            if (ballTeam == -1)
            {
                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.SHOOT)
                {
                    return new FreeBall(base.user);
                }
                if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PHYSICS)
                {
                    return new FreeBall(base.user);
                }
            }
            // Also reached when no team has the ball and the ball is neither shot nor loose, such
            // as a pass with no receiver, which leads to Defense.
            if (ballTeam != base.user.team)
            {
                return new Defense(base.user);
            }

            return this;
        }

        public override bool CanReceiveAction(CharacterState state)
        {
            if (m_Hook_CanReceiveAction != null)
            {
                return Convert.ToBoolean(m_Hook_CanReceiveAction.Call(this, state)[0]);
            }
            if (m_Fix_CanReceiveAction != null)
            {
                m_Fix_CanReceiveAction.Call(this, state);
            }
            // Accepts the union of the attacking and defending behaviours; a null state is never
            // accepted.
            return state != null && IRLState.CAN_RECEIVE_ACITON_FREE.Contains(state.behaviour);
        }

        private static LuaFunction m_Hook_GetNextState = null;

        private static LuaFunction m_Fix_GetNextState = null;

        private static LuaFunction m_Hook_CanReceiveAction = null;

        private static LuaFunction m_Fix_CanReceiveAction = null;

        public enum EndType
        {
            two,
            three,
            stealed,
            lost,
            time_up,
            get_ball
        }
    }
}
