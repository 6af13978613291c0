/*
 * A defensive stance whose every entry point, including the Unity Start and Update messages,
 * forwards to static script functions. Each method calls its Hook and returns, or calls its Fix if
 * one is assigned. Apart from CanBehaviour's fixed false, no C# logic follows either call.
 */
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class HighclassDefstance : CharacterBehaviour
    {
        /// <summary>
        /// The fields are static, so one assignment applies to every instance. Each Hook/Fix pair
        /// serves the method named in it.
        /// </summary>
        static LuaFunction m_Hook_CanBehaviour = null;
        static LuaFunction m_Fix_CanBehaviour;
        static LuaFunction m_Hook_ProcessMultiBehaviour;
        static LuaFunction m_Fix_ProcessMultiBehaviour;
        static LuaFunction m_Hook_ProcessSingleBehaviour;
        static LuaFunction m_Fix_ProcessSingleBehaviour;
        static LuaFunction m_Hook_Start;
        static LuaFunction m_Fix_Start;
        static LuaFunction m_Hook_Update;
        static LuaFunction m_Fix_Update;

        /// <summary>
        /// 行動ID
        /// </summary>
        public override CharacterBehaviour.ID charBehavID
        {
            get
            {
                return CharacterBehaviour.ID.HighclassDefstance;
            }
        }

        /// <summary>
        /// Like Start and Update, these have a body only in script: without a hook the stance
        /// cannot start, and processing does nothing.
        /// </summary>
        public override bool CanBehaviour()
        {
            if (m_Hook_CanBehaviour != null)
            {
                // Only the first value returned from the script is used, converted with
                // Convert.ToBoolean.
                return System.Convert.ToBoolean(m_Hook_CanBehaviour.Call(this)[0]);
            }
            if (m_Fix_CanBehaviour != null)
            {
                m_Fix_CanBehaviour.Call(this);
            }
            // A Fix can run here, but its result is ignored and the stance still reports false.
            return false;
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
        }
        /// <summary>
        /// Unity calls this once before the first Update.
        /// </summary>
        void Start()
        {
            if (m_Hook_Start != null)
            {
                m_Hook_Start.Call(this);
                return;
            }
            if (m_Fix_Start != null)
            {
                m_Fix_Start.Call(this);
            }
        }

        /// <summary>
        /// Unity calls this every frame while the component is enabled, so an assigned hook runs
        /// every frame.
        /// </summary>
        void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(this);
                return;
            }
            if (m_Fix_Update != null)
            {
                m_Fix_Update.Call(this);
            }
        }
    }
}
