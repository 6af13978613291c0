/*
 * Attack is the per-character state for the player holding the ball. GetNextState keeps it while
 * the user owns the ball and otherwise maps the new situation to Assist, Defense or FreeBall, or
 * to null so the manager reinitialises. CanReceiveAction admits only the attacking behaviour set.
 * As in the other per-character states, a non-null Lua hook replaces a method's result and a
 * non-null Lua fix function runs before the C# logic.
 */
using System;
using UnityEngine;
using LuaInterface;
namespace FB.RLState
{
    public class Attack : IRLState
    {
        public Attack(Character user) : base(user)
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
            // A shot-clock violation ends the state outright, whoever holds the ball.
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.ShotclockViolation)
            {
                return null;
            }
            IRLState result;
            if (owner != base.user)
            {
                int ballTeam = IRLState.JudgeBallTeam();
                // Someone else holds the ball: a teammate means Assist, anyone else means Defense.
                if (owner != null)
                {
                    if (ballTeam == base.user.team)
                    {
                        result = new Assist(base.user);
                    }
                    else
                    {
                        result = new Defense(base.user);
                    }
                }
                else
                {
                    // The ball is unheld. A shot or loose ball becomes FreeBall, and a pass in
                    // flight becomes Assist whichever team receives it; any other ball behaviour
                    // gives null.
                    if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.SHOOT)
                    {
                        return new FreeBall(base.user);
                    }
                    if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PHYSICS)
                    {
                        return new FreeBall(base.user);
                    }
                    if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PASS)
                    {
                        return new Assist(base.user);
                    }
                    result = null;
                }
            }
            else
            {
                result = this;
            }
            return result;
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
            return state != null && IRLState.CAN_RECEIVE_ACTION_BEHAVIOUR_ATTACKING.Contains(state.behaviour);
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
            passing,
            passed,
            pass_lost,
            pass_stealed,
            two_blocked,
            three_blocked,
            error
        }
    }
}
