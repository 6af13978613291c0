/*
 * Acts as a pass-through behaviour. It always allows itself and, from both the single and
 * multiplayer paths, hands control straight to the Dunk behaviour without writing any state of its
 * own. Each step can be replaced by a Lua Hook, or preceded by a Lua Fix, when those functions are
 * set.
 */
namespace FB
{
    using System;
    using LuaInterface;

    public class DirectDunk : CharacterBehaviour
    {
        private static LuaFunction m_Hook_CanBehaviour;
        private static LuaFunction m_Fix_CanBehaviour;
        private static LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaFunction m_Fix_ProcessMultiBehaviour;
        private static LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaFunction m_Fix_ProcessSingleBehaviour;

        public DirectDunk()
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
            // No condition is checked here, so only a Hook can refuse the behaviour.
            return true;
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
            // Control passes to Dunk through the skill's transition.
            base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dunk, false);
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
            // Same hand-off as the multiplayer path.
            base.skill.ProcessFBTransition(CharacterBehaviour.ID.Dunk, false);
        }

        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.DirectDunk;
            }
        }
    }
}
