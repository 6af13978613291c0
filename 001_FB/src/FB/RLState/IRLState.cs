/*
 * IRLState is the base for the reinforcement-learning states. Each subclass reports its successor
 * through GetNextState and the character behaviours it accepts through CanReceiveAction.
 * JudgeBallTeam gives the team that has or is about to have the ball. The three behaviour sets
 * define which behaviours count as ready for a new action. The managers call GetNextState on every
 * update and replace the state whenever a different object, including null, comes back.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FB.RLState
{
    public abstract class IRLState
    {
        public IRLState(Character user)
        {
            this.user = user;
        }

        /// <summary>
        /// Returns this to stay, a new state to switch, or null to make the manager reinitialise.
        /// </summary>
        public abstract IRLState GetNextState();

        public abstract bool CanReceiveAction(CharacterState state);

        private IRLState()
        {
        }

        /// <summary>
        /// Returns the pass receiver's team during a pass and the owner's team while the ball is
        /// held. Otherwise it returns -1, which includes a pass with no receiver or an owned ball
        /// with no owner.
        /// </summary>
        public static int JudgeBallTeam()
        {
            if ( m_Hook_JudgeBallTeam != null)
            {
                return Convert.ToInt32(m_Hook_JudgeBallTeam.Call()[0]);
            }
            if (m_Fix_JudgeBallTeam != null)
            {
                m_Fix_JudgeBallTeam.Call();
            }
            Ball instance = Singleton<Ball>.Instance;
            if (instance.state.behaviour == BallBehaviour.ID.PASS)
            {
                if (instance.passReceiver != null)
                {
                    return instance.passReceiver.team;
                }
            }
            else if (instance.state.behaviour == BallBehaviour.ID.OWNED)
            {
                if (instance.owner != null)
                {
                    return instance.owner.team;
                }
            }
            return -1;
        }

        /// <summary>
        /// Null for the team-level states, which are built with base(null).
        /// </summary>
        protected Character user;

        public static HashSet<CharacterBehaviour.ID> CAN_RECEIVE_ACTION_BEHAVIOUR_ATTACKING = new HashSet<CharacterBehaviour.ID>
        {
            CharacterBehaviour.ID.CharacterMove,
            CharacterBehaviour.ID.Postup,
            CharacterBehaviour.ID.Keep,
            CharacterBehaviour.ID.Dribble,
            CharacterBehaviour.ID.StuckDefence,
            CharacterBehaviour.ID.StuckPostUp,
            CharacterBehaviour.ID.Stuck,
            CharacterBehaviour.ID.StuckScreen,
            CharacterBehaviour.ID.StuckBoxOut
        };

        public static HashSet<CharacterBehaviour.ID> CAN_RECEIVE_ACTION_BEHAVIOUR_DEFENDING = new HashSet<CharacterBehaviour.ID>
        {
            CharacterBehaviour.ID.CharacterMove,
            CharacterBehaviour.ID.Defstance,
            CharacterBehaviour.ID.AutoDefstance,
            CharacterBehaviour.ID.StuckDefence,
            CharacterBehaviour.ID.StuckPostUp,
            CharacterBehaviour.ID.Stuck,
            CharacterBehaviour.ID.StuckScreen,
            CharacterBehaviour.ID.StuckBoxOut
        };

        /// <summary>
        /// Static fields initialise in textual order, so this union must stay after the two sets it
        /// reads.
        /// </summary>
        public static HashSet<CharacterBehaviour.ID> CAN_RECEIVE_ACITON_FREE = new HashSet<CharacterBehaviour.ID>(IRLState.CAN_RECEIVE_ACTION_BEHAVIOUR_ATTACKING
                                                                        .Union(IRLState.CAN_RECEIVE_ACTION_BEHAVIOUR_DEFENDING));
        private static LuaFunction m_Hook_JudgeBallTeam = null;

        private static LuaFunction m_Fix_JudgeBallTeam = null;
    }
}
