/*
 * Reads and classifies the current game mode, which lives in FBLobby2Game.Instance.gameMode and is
 * cast to GameMode on every access, so nothing here is cached. Mode predicates combine into
 * singlePlay, while three lookup methods turn the mode into character, AI and selectable counts,
 * and SetGameMode writes the shared value back. Methods with a Lua m_Hook_ field let a non-null
 * hook replace the C# logic. A non-null m_Fix_ function is invoked first, with its result ignored.
 */
using UnityEngine;

namespace FB
{
    public class GameModeHelper
    {
        /// <summary>
        /// The two enums are cast into each other here and in SetGameMode, so their numeric values
        /// must line up.
        /// </summary>
        private static GameMode gameMode { get { return (GameMode)FBLobby2Game.Instance.gameMode; } }
        /// <summary>
        /// True for the single-player modes, roster, tutorial and both training modes, and for any
        /// replay regardless of mode.
        /// </summary>
        public static bool singlePlay
        {
            get
            {
                return gameMode == GameMode.SINGLE_1ON1 || gameMode == GameMode.SINGLE_3ON3 || gameMode == GameMode.SINGLE_2ON2 || gameMode == GameMode.ROSTER ||
                    isNotMainMode || FBLobby2Game.Instance.replay;
            }
        }

        /// <summary>
        /// A non-null hook handles the call and returns, so the mode is not written.
        /// </summary>
        public static void SetGameMode(GameMode gameMode)
        {
            if (m_Hook_SetGameMode != null)
            {
                m_Hook_SetGameMode.Call(new object[] { gameMode });
                return;
            }

 if (m_Fix_SetGameMode != null) { m_Fix_SetGameMode.Call( new object[] { gameMode }) ; } 
            FBLobby2Game.Instance.gameMode = (FBLobby2Game.GameMode)gameMode;
        }

        private static LuaInterface.LuaFunction m_Hook_SetGameMode = null;
        private static LuaInterface.LuaFunction m_Fix_SetGameMode = null;

        /// <summary>
        /// Independent of gameMode: it reads CommonData.storyGameMode, so a story match can also
        /// satisfy the other predicates.
        /// </summary>
        public static bool isStoryMode { get { return CommonData.storyGameMode != FBLobby2Game.StoryGameMode.None; } }

        public static bool isNotMainMode
        {
            get
            {
                return isTutorial || isTraining || isBasicTraining;
            }
        }

        public static bool isBasicTraining { get { return gameMode == GameMode.BASIC_TRAINING; } }

        public static bool isTutorial { get { return gameMode == GameMode.TUTORIAL; } }

        public static bool isTraining { get { return gameMode == GameMode.TRAINING; } }

        /// <summary>
        /// Only MULTI_3ON3_TEAMCONTROL qualifies.
        /// </summary>
        public static bool isTeamControl()
        {
            if (gameMode == GameMode.MULTI_3ON3_TEAMCONTROL) return true;
            return false;
        }

        /// <summary>
        /// Number of characters each player picks. Example: MULTI_3ON3_AI2 gives 1 and
        /// MULTI_3ON3_AI4 gives 3, while tutorial, training and any other unlisted mode give 0. A
        /// hook's number goes through Convert.ToInt32, which rounds a fractional Lua value.
        /// </summary>
        public static int GetSelectableCharacterCount()
        {
            if (m_Hook_GetSelectableCharacterCount != null)
            {
                return System.Convert.ToInt32(m_Hook_GetSelectableCharacterCount.Call() [0]);
            }

 if (m_Fix_GetSelectableCharacterCount != null) { m_Fix_GetSelectableCharacterCount.Call() ; } 
            switch (gameMode)
            {
                case GameMode.SINGLE_1ON1:
                    return 1;
                case GameMode.SINGLE_2ON2:
                    return 2;
                case GameMode.SINGLE_3ON3:
                    return 3;
                case GameMode.MULTI_1ON1:
                    return 1;
                case GameMode.MULTI_2ON2:
                case GameMode.MULTI_3ON3_AI0:
                case GameMode.MULTI_3ON3_AI2:
                    return 1;
                case GameMode.MULTI_3ON3_AI4:
                    return 3;
                case GameMode.ROSTER:
                    return 3;
                case GameMode.MULTI_3ON3_TEAMCONTROL:
                    return 3;
                default:
                    return 0;
            }
        }
        private static LuaInterface.LuaFunction m_Hook_GetSelectableCharacterCount = null;
        private static LuaInterface.LuaFunction m_Fix_GetSelectableCharacterCount = null;

        /// <summary>
        /// Total characters on the court across both teams: 2, 4 or 6 by match size, and 0 for
        /// modes not listed.
        /// </summary>
        public static int GetCharacterCount()
        {
            if (m_Hook_GetCharacterCount != null)
            {
                return System.Convert.ToInt32(m_Hook_GetCharacterCount.Call() [0]);
            }

 if (m_Fix_GetCharacterCount != null) { m_Fix_GetCharacterCount.Call() ; } 
            if (gameMode == GameMode.SINGLE_1ON1)
                return 2;
            if (gameMode == GameMode.SINGLE_2ON2)
                return 4;
            if (gameMode == GameMode.SINGLE_3ON3)
                return 6;
            if (gameMode == GameMode.MULTI_1ON1)
                return 2;
            if (gameMode == GameMode.ROSTER)
                return 6;
            if (gameMode == GameMode.MULTI_3ON3_AI0)
                return 6;
            if (gameMode == GameMode.MULTI_3ON3_AI2)
                return 6;
            if (gameMode == GameMode.MULTI_3ON3_AI4)
                return 6;
            if (gameMode == GameMode.MULTI_2ON2)
                return 4;
            if (gameMode == GameMode.MULTI_3ON3_TEAMCONTROL)
                return 6;

            return 0;
        }
        private static LuaInterface.LuaFunction m_Hook_GetCharacterCount = null;
        private static LuaInterface.LuaFunction m_Fix_GetCharacterCount = null;

        /// <summary>
        /// AI-controlled characters among those counted by GetCharacterCount. Example: SINGLE_3ON3
        /// has 6 characters and 5 AI, leaving one non-AI; MULTI_3ON3_AI2 has 6 and 2. Modes without
        /// a branch return 0.
        /// </summary>
        public static int GetAICount()
        {
            if (m_Hook_GetAICount != null)
            {
                return System.Convert.ToInt32(m_Hook_GetAICount.Call() [0]);
            }

 if (m_Fix_GetAICount != null) { m_Fix_GetAICount.Call() ; } 
            if (gameMode == GameMode.SINGLE_1ON1)
                return 1;
            if (gameMode == GameMode.SINGLE_2ON2)
                return 3;
            if (gameMode == GameMode.SINGLE_3ON3)
                return 5;
            if (gameMode == GameMode.MULTI_1ON1)
                return 0;
            if (gameMode == GameMode.MULTI_3ON3_AI0)
                return 0;
            if (gameMode == GameMode.MULTI_3ON3_AI2)
                return 2;
            if (gameMode == GameMode.MULTI_3ON3_AI4)
                return 4;
            if (gameMode == GameMode.MULTI_2ON2)
                return 0;
            if (gameMode == GameMode.MULTI_3ON3_TEAMCONTROL)
                return 4;

            return 0;
        }
        private static LuaInterface.LuaFunction m_Hook_GetAICount = null;
        private static LuaInterface.LuaFunction m_Fix_GetAICount = null;
    }
}
