/*
 * Static logging entry points for AI characters whose C# bodies do no work. isEnableLog returns
 * false, and WriteFile and OutputLog do nothing, unless the matching Lua function is set to
 * replace or precede them.
 */
using UnityEngine;
using System;
using System.Text;
using LuaInterface;


namespace FB
{
    public class BehaviacLog
    {
        static int debug_tag = 1;
        static string debug_character_name = "all";
        /// <summary>
        /// The name is built once from the current local time when the class is initialized, so one
        /// file name serves the whole run.
        /// </summary>
        static string logfile_name = @"D:\Log\BTCharacterLog_" + DateTime.Now.ToString("yyyy-dd-M--HH-mm-ss") + ".txt";
        static System.Text.StringBuilder logger_buffer = new System.Text.StringBuilder();

        static bool isEnableLog(Character character)
        {
            if (null != m_Hook_isEnableLog)
            {
                return Convert.ToBoolean(m_Hook_isEnableLog.Call((object)(character))[0]);
            }
            if (null != m_Fix_isEnableLog)
            {
                m_Fix_isEnableLog.Call((object)(character));
            }

            bool __result__ = false;
            return __result__;
        }

        public static void WriteFile(bool force)
        {
            if (null != m_Hook_WriteFile)
            {
                // A set hook replaces the method and returns at once; a set fix runs and the empty
                // C# body follows.
                m_Hook_WriteFile.Call((object)(force));
                return;
            }
            if (null != m_Fix_WriteFile)
            {
                m_Fix_WriteFile.Call((object)(force));
            }
        }

        /// <summary>
        /// OutputLog has no Lua hook, so every call is ignored.
        /// </summary>
        public static void OutputLog(Character character, params object[] parameters)
        {
        }

        private static LuaFunction m_Hook_isEnableLog = null;
        private static LuaFunction m_Fix_isEnableLog = null;
        private static LuaFunction m_Hook_WriteFile = null;
        private static LuaFunction m_Fix_WriteFile = null;
    }
}
