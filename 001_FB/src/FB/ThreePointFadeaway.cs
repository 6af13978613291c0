/*
 * A three-point fadeaway built on Fadeaway. It supplies its own make probability from three-point
 * fadeaway mentor stats. After the base process methods run, it sets the state's target position
 * to the move stop position. Each method first checks its static Lua functions: a set Hook
 * replaces the body, and a set Fix runs before it.
 */
using System;
using UnityEngine;

namespace FB
{
    public class ThreePointFadeaway : Fadeaway
    {
        float MaX_Range = 6.76f;

        private static LuaInterface.LuaFunction m_Hook_CalculateProbability;
        private static LuaInterface.LuaFunction m_Fix_CalculateProbability;
        private static LuaInterface.LuaFunction m_Hook_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessSingleBehaviour;
        private static LuaInterface.LuaFunction m_Hook_ProcessMultiBehaviour;
        private static LuaInterface.LuaFunction m_Fix_ProcessMultiBehaviour;

        public override CharacterBehaviour.ID charBehavID
        {
            get { return CharacterBehaviour.ID.ThreePointFadeaway; }
        }

        protected override float CalculateProbability()
        {
            if (m_Hook_CalculateProbability != null)
            {
                return Convert.ToSingle(m_Hook_CalculateProbability.Call(this)[0]);
            }
            if (m_Fix_CalculateProbability != null)
            {
                m_Fix_CalculateProbability.Call(this);
            }
            // Mentor probability and absolute bonuses for three-point fadeaways go into the shared
            // shoot percent formula under this behaviour's ID.
            float fadeawayThreeshotPrb = character.GetApplySpecificStat(MentorBehaviour.ID.FadeawayThreeshotPrb);
            float fadeawayThreeshotAbs = character.GetApplySpecificStat(MentorBehaviour.ID.FadeawayThreeshotAbs);

            float result = stat.GetShootPercent(charBehavID, fadeawayThreeshotPrb, fadeawayThreeshotAbs);
            return result;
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
            base.ProcessSingleBehaviour();
            // Written after the base call, so it replaces any target position the base left in
            // state.
            state.targetPosition = (Vec3)GetMoveStopPosition();          
        }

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
            base.ProcessMultiBehaviour();
            // Same order in multiplayer: the base work runs first, then the target position is
            // overwritten.
            state.targetPosition = (Vec3)GetMoveStopPosition();                 
        }
    }
}
