/*
 * Finds the current match result of the local player, or of the observed player in observer mode,
 * for the present-condition panel. A Lua function in a static field can replace the lookup;
 * otherwise the GameManager's analyzer is asked for the chosen character. The result is null when
 * there is no character, no analyzer, or no result.
 */
using UnityEngine;
using LuaInterface;

namespace FB
{
    public class PresentConditionManager : MonoBehaviour
    {
        public UIPresentCondition ui;

        /// <summary>
        /// When set, GetUserResult returns the first value of this Lua call, cast to PlayerResult,
        /// and skips all C# logic below.
        /// </summary>
        private static LuaFunction m_Hook_GetUserResult = null;
        /// <summary>
        /// When set and no hook is present, this is called with the instance first, its return
        /// value is ignored, and the C# lookup still runs.
        /// </summary>
        private static LuaFunction m_Fix_GetUserResult;

        public FBLobby2Game.PlayerResult GetUserResult()
        {
            if (m_Hook_GetUserResult != null)
            {
                return (FBLobby2Game.PlayerResult)m_Hook_GetUserResult.Call(new object[] { this })[0];
            }
            if (m_Fix_GetUserResult != null)
            {
                m_Fix_GetUserResult.Call(new object[] { this });
            }
            FBLobby2Game.PlayerResult ret = null;

            // In observer mode the result belongs to the character being watched, looked up by
            // CharacterManager's observer target ID, not to the local user.
            if (Singleton<GameManager>.Instance.m_bMyObserverMode)
            {
                Character observerTarget = Character.GetByID(Singleton<CharacterManager>.Instance.m_uObserverTargetID);
                if (observerTarget != null)
                {
                    Character target = observerTarget;

                    if (Singleton<GameManager>.Instance.analyzer != null)
                    {
                        var analyzer = Singleton<GameManager>.Instance.analyzer;
                        ret = analyzer.GetCharacterResult(target);
                        if (ret != null)
                        {
                            return ret;
                        }
                    }
                }
            }
            else
            {
                if (Character.user != null)
                {
                    Character user = Character.user;
                    if (Singleton<GameManager>.Instance.analyzer != null)
                    {
                        var analyzer = Singleton<GameManager>.Instance.analyzer;
                        ret = analyzer.GetCharacterResult(user);
                        if (ret != null)
                        {
                            return ret;
                        }
                    }
                }
            }
            // Reached with ret still null, because every non-null analyzer result has already been
            // returned.
            return ret;
        }
    }
}
