/*
 * Defense is the per-character state for a player whose opponents hold or are receiving the ball.
 * GetNextState keeps it only while JudgeBallTeam reports the user's opponentTeam. It turns a shot
 * or loose ball into FreeBall and otherwise returns null so the manager reinitialises from the new
 * possession. CanReceiveAction admits only the defending behaviour set, after the optional Lua
 * hook or fix as in the sibling states.
 */
using System;
using UnityEngine;
using LuaInterface;
namespace FB.RLState
{
    public class Defense : IRLState
	{
		public Defense(Character user) : base(user)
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
            if (Singleton<GameManager>.Instance.state.behaviour == GameBehaviour.ID.ShotclockViolation)
            {
                return null;
            }
            if (IRLState.JudgeBallTeam()==base.user.opponentTeam)
				return this;
			Ball ball = Singleton<Ball>.Instance;
			Character owner = ball.owner;
			// The ball is held and the opponent check failed, so null lets InitState choose from
			// the new owner.
			if (ball.state.behaviour == BallBehaviour.ID.OWNED)
			{
				return null;
			}
			if (ball.state.behaviour == BallBehaviour.ID.SHOOT)
			{
				return new FreeBall(base.user);
			}
			if (Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.PHYSICS)
			{
				return new FreeBall(base.user);
			}
			// Any other case, such as a pass to the user's own team, also clears the state.
			return null;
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
            return state != null && IRLState.CAN_RECEIVE_ACTION_BEHAVIOUR_DEFENDING.Contains(state.behaviour);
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
            two_blocked,
            three_blocked,
            error,
            error2
        }
    }
}
