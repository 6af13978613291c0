/*
 * FreeBall is the per-character state while no team holds or is receiving the ball, such as after
 * a shot or during a loose ball. GetNextState keeps it while the ball stays unclaimed. It returns
 * null on a goal or when the user's team gains the ball, and moves to Defense when the other side
 * gains it. CanReceiveAction accepts the free behaviour set, wrapped by the optional Lua hook and
 * fix functions.
 */
using System;
using UnityEngine;
using LuaInterface;
namespace FB.RLState
{
    public class FreeBall : IRLState
    {
        public FreeBall(Character user) : base(user)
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
            GameBehaviour.ID behaviour = Singleton<GameManager>.Instance.state.behaviour;
            if (behaviour == GameBehaviour.ID.ShotclockViolation)
            {
                return null;
            }
            // A made basket ends the free-ball phase without picking a successor.
            if (behaviour == GameBehaviour.ID.GoalIn)
            {
                return null;
            }
            int ballTeam = IRLState.JudgeBallTeam();
            Ball instance = Singleton<Ball>.Instance;
            if (ballTeam != -1)
            {
                if (instance.owner != null)
                {
                    // While the new owner is still above 0.1 on the y axis, FreeBall is kept.
                    if (instance.owner.position.y > 0.1)
                    {
                        return this;
                    }
                }
                // Also reached during a pass, which has a receiver but no owner, so the height
                // check is skipped.
                if (ballTeam == base.user.team)
                {
                    return null;
                }
                else
                {
                    return new Defense(base.user);
                }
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
            return state != null && IRLState.CAN_RECEIVE_ACITON_FREE.Contains(state.behaviour);
        }

        private static LuaFunction m_Hook_GetNextState = null;

        private static LuaFunction m_Fix_GetNextState = null;

        private static LuaFunction m_Hook_CanReceiveAction = null;

        private static LuaFunction m_Fix_CanReceiveAction = null;

        public enum EndType
        {
            time_up_me,
            time_up_opponent,
            goal_in,
            me,
            opponent
        }
    }
}
