/*
 * BallClear is the per-character state for the ball holder during the BallClear game phase.
 * GetNextState watches possession and the game phase. Losing the ball to the other side leads to
 * Defense or FreeBall, the phase moving to Playing leads to Attack, and handing the ball to a
 * teammate leads to Assist. Other cases return null so the manager reinitialises. Optional Lua
 * hook and fix functions wrap each method as in the sibling states.
 */
using System;
using UnityEngine;
using LuaInterface;
namespace FB.RLState
{
    //控球
    public class BallClear : IRLState
    {
        public BallClear(Character user) : base(user)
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
            int ballTeam = IRLState.JudgeBallTeam();
            Ball instance = Singleton<Ball>.Instance;
            // Covers both opponent possession and no possession (-1); a shot in the air, for
            // example, falls through to null.
            if (ballTeam != base.user.team)
            {
                if (instance.state.behaviour == BallBehaviour.ID.OWNED)
                {
                    return new Defense(base.user);
                }
                else
                {
                    if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PHYSICS)
                    {
                        return new FreeBall(base.user);
                    }
                }
                return null;
            }
            // From here the user's team has or is receiving the ball. Once the phase leaves
            // BallClear, only Playing keeps a state, as Attack.
            if (behaviour != GameBehaviour.ID.BallClear)
            {
                if (behaviour == GameBehaviour.ID.Playing)
                {
                    return new Attack(base.user);
                }
                return null;
            }
            // Still in BallClear, but the ball is not with the user, so a teammate holds or is
            // receiving it.
            if (instance.owner != base.user)
            {
                return new Assist(base.user);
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
            stealed,
            lost,
            time_up,
            error,
            error2,
            success,
            passing,
            pass_lost,
            pass_stealed,
            passed
        }
    }
}
