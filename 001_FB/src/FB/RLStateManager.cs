/*
 * Drives one character's reinforcement-learning state machine and throttles that character's
 * action requests. Update is the entry point: it calls InitState while no state exists, then asks
 * the current state for its successor and stores it. A null successor therefore makes the next
 * Update choose again from the game phase and possession. ShouldSend reads the stored state and
 * the character's current and previous behaviour, and shares lastRequestTime with Update, which
 * resets it on every state change. Each public method can be replaced by a Lua hook or preceded by
 * a Lua fix function.
 */
using System;
using FB.RLState;
using UnityEngine;
using LuaInterface;

namespace FB
{
    internal class RLStateManager
    {
        public IRLState NowState { get; set; }

        public string StateName
        {
            get
            {
                // Gives the lower-case type name, such as "attack" or "freeball", or the literal
                // "null" when no state is set.
                return (null == this.NowState) ? "null" : this.NowState.GetType().Name.ToLower();
            }
        }

        public string RawStateName
        {
            get
            {
                return (null == this.NowState) ? "null" : this.NowState.GetType().Name;
            }
        }

        public Character User { get; set; }

        public RLStateManager(Character user)
        {
            this.User = user;
        }

        public bool ShouldSend()
        {
            if (m_Hook_ShouldSend != null)
            {
                return Convert.ToBoolean(m_Hook_ShouldSend.Call(this)[0]);
            }
            if ( m_Fix_ShouldSend != null)
            {
                m_Fix_ShouldSend.Call(this);
            }
            bool result;
            // Sending needs a state that accepts the user's current behaviour.
            if (this.NowState == null || !this.NowState.CanReceiveAction(this.User.state))
            {
                result = false;
            }
            else if (!this.NowState.CanReceiveAction(this.User.prevState))
            {
                // Entering an accepted behaviour from one that was not accepted sends at once and
                // restarts the throttle window.
                this.lastRequestTime = GameTime.local;
                result = true;
            }
            else
            {
                result = false;
                // Otherwise requests repeat at most every 0.1 seconds. With lastRequestTime 2.00,
                // a call at 2.08 returns false, and a call at 2.11 returns true and stores 2.11;
                // -1 sends immediately.
                if (this.lastRequestTime < 0f || GameTime.local - this.lastRequestTime > 0.1f)
                {
                    this.lastRequestTime = GameTime.local;
                    result = true;
                }
            }
            return result;
        }
        private static LuaFunction m_Hook_ShouldSend = null;

        private static LuaFunction m_Fix_ShouldSend = null;

        public void InitState()
        {
            if ( m_Hook_InitState != null)
            {
                m_Hook_InitState.Call(this);
                // The hook replaces InitState entirely, unlike the fix function, which runs before
                // it.
                return;
            }
            if (m_Fix_InitState != null)
            {
                m_Fix_InitState.Call(this);
            }
            GameBehaviour.ID behaviour = Singleton<GameManager>.Instance.state.behaviour;
            if (behaviour == GameBehaviour.ID.AttackReady || behaviour == GameBehaviour.ID.BallClear || behaviour == GameBehaviour.ID.Playing)  // 根据当前主角色的behaviour
            {
                if (behaviour == GameBehaviour.ID.AttackReady && Singleton<Ball>.Instance.owner == null) // 持球者为null
                {
                    // AttackReady with no ball holder leaves NowState null, so the next Update
                    // tries again.
                    return;
                }
                int ballTeam = IRLState.JudgeBallTeam(); // 比赛当前是谁的回合 -1是没人 0是第0队的回合 1是第1队的回合
                Character owner = Singleton<Ball>.Instance.owner;  // 当前球的持有者
                if (ballTeam == -1)
                {
                    this.NowState = new FreeBall(this.User);
                }
                else if (owner == this.User)
                {
                    if (behaviour == GameBehaviour.ID.BallClear)
                    {
                        this.NowState = new BallClear(this.User);
                    }
                    else if (Singleton<GameManager>.Instance.state.attackTeam == this.User.team)
                    {
                        this.NowState = new Attack(this.User);
                    }
                    else
                    {
                        // The user holds the ball outside BallClear, but their team is not the
                        // attacking team, so no state is set.
                        return;
                    }
                }
                else if (ballTeam == this.User.team)
                {
                    this.NowState = new Assist(this.User);
                }
                else
                {
                   this.NowState = new Defense(this.User);
                }
            }
        }
        private static LuaFunction m_Hook_InitState = null;

        private static LuaFunction m_Fix_InitState = null;

        public void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return ;
            }
            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(this);
            }
            bool needInit = this.NowState == null;
            if (needInit)
            {
                // A freshly chosen state is checked by GetNextState in the same call, so it can be
                // replaced straight away.
                this.InitState();
            }
            if (this.NowState != null)
            {
                IRLState nextState = this.NowState.GetNextState();
                if (nextState != this.NowState)
                {
                    // The comparison is by reference. A state returning this is kept, but a new
                    // instance of the same class still counts as a change.
                    this.NowState = nextState;
                    // Resetting makes ShouldSend's throttle treat the new state as never having
                    // sent.
                    this.lastRequestTime = -1f;
                }
            }
        }
        private static LuaFunction m_Hook_Update = null;

        private static LuaFunction m_Fix_Update = null;

        private float lastRequestTime = -1f;
    }
}
