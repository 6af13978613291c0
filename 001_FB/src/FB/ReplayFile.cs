/*
 * Holds a serializable recording of one match: match details, per-frame game, ball and character
 * state lists, and highlight sections. Each state kind is stored twice, as a full list for normal
 * playback and as a list of per-section lists for highlight playback. The getters ask
 * ReplayManager whether a highlight is playing, and if so pick the section list at its current
 * section index. Clone makes a deep copy by round-tripping the object through BinaryFormatter, so
 * everything reachable from it must be serializable. Every method can be replaced or preceded by a
 * Lua function held in a static field.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using UnityEngine;

namespace FB
{
    /// <summary>
    /// Required by Clone: BinaryFormatter throws on any object in the graph whose type is not
    /// marked Serializable, so nested types such as CharacterEntry must carry the attribute too.
    /// </summary>
    [Serializable]
    public class ReplayFile
    {
        [Serializable]
        public class CharacterEntry
        {
            public uint charID;
            public int modelIndex;
            public string nickName;
            public uint team;
            public int cheerLeaderID;

            public List<SkillInfo> equippedSkills = new List<SkillInfo>();
            public List<uint> equippedFeverSytles = new List<uint>();
            /// <summary>
            /// One state list per highlight section, used in place of states while a highlight
            /// replays; its order must match ReplayManager's section indexes.
            /// </summary>
            public List<List<CharacterState>> statesSections = new List<List<CharacterState>>();
            public List<CharacterState> states = new List<CharacterState>();

            public int currentCharStateIndex;

            /// <summary>
            /// During highlight playback this returns the list for ReplayManager's current section,
            /// or null when there are no sections or the index is past the end (for example, 3
            /// sections and index 3 gives null). Otherwise it returns the full states list.
            /// </summary>
            public List<CharacterState> GetStates()
            {
                if (ReplayManager.IsHighlightReplaying())
                {
                    int curSectionIdx = Singleton<ReplayManager>.Instance.GetHighlightCurSectionIndex();
                    if (statesSections != null
                        && statesSections.Count > 0
                        && curSectionIdx < statesSections.Count)
                    {
                        return statesSections[curSectionIdx];
                    }
                    return null;
                }
                return states;
            }
        }

        public uint version = 1;

        public uint stageNum;
        public string charName;
        public string nickName;
        public DateTime date;
        public bool isMvp;
        public int myTeam_score;
        public int opTeam_score;

        /// <summary>
        /// Parallel to gameStates for highlight playback: entry i holds the game states of
        /// highlight section i.
        /// </summary>
        public List<List<GameState>> gameStatesSections = new List<List<GameState>>();
        public List<GameState> gameStates = new List<GameState>();

        public List<List<BallState>> ballStatesSections = new List<List<BallState>>();
        public List<BallState> ballStates = new List<BallState>();

        public List<CharacterEntry> charEntryList = new List<CharacterEntry>();

        public List<ReplayManager.HighlightData.Section> highlightSections = new List<ReplayManager.HighlightData.Section>();

        public int currentGameStateIndex;
        public int currentBallStateIndex;

        /// <summary>
        /// Each m_Hook_ function replaces its method and its first return value is used as the
        /// result; the matching second function only runs before the C# body.
        /// </summary>
        private static LuaFunction m_Hook_GetGameStates = null;
        private static LuaFunction m_Fix_GetGameStates;
        private static LuaFunction m_Hook_GetBallStates;
        private static LuaFunction m_Fix_GetBallStates;
        private static LuaFunction m_Hook_Clone;
        private static LuaFunction m_Fix_Clone;

        /// <summary>
        /// Same selection rule as CharacterEntry.GetStates: the current highlight section's list,
        /// null when that section does not exist, or the full gameStates outside highlight
        /// playback.
        /// </summary>
        public List<GameState> GetGameStates()
        {
            if (m_Hook_GetGameStates != null)
            {
                return m_Hook_GetGameStates.Call(new object[] { this })[0] as List<GameState>;
            }
            if (m_Fix_GetGameStates != null)
            {
                m_Fix_GetGameStates.Call(new object[] { this });
            }
            if (ReplayManager.IsHighlightReplaying())
            {
                int curSectionIdx = Singleton<ReplayManager>.Instance.GetHighlightCurSectionIndex();
                if (gameStatesSections != null
                    && gameStatesSections.Count > 0
                    && curSectionIdx < gameStatesSections.Count)
                {
                    return gameStatesSections[curSectionIdx];
                }
                return null;
            }
            return gameStates;
        }

        /// <summary>
        /// Picks from ballStatesSections or ballStates by the same rule as GetGameStates, and
        /// returns null for a missing section.
        /// </summary>
        public List<BallState> GetBallStates()
        {
            if (m_Hook_GetBallStates != null)
            {
                return m_Hook_GetBallStates.Call(new object[] { this })[0] as List<BallState>;
            }
            if (m_Fix_GetBallStates != null)
            {
                m_Fix_GetBallStates.Call(new object[] { this });
            }
            if (ReplayManager.IsHighlightReplaying())
            {
                int curSectionIdx = Singleton<ReplayManager>.Instance.GetHighlightCurSectionIndex();
                if (ballStatesSections != null
                    && ballStatesSections.Count > 0
                    && curSectionIdx < ballStatesSections.Count)
                {
                    return ballStatesSections[curSectionIdx];
                }
                return null;
            }
            return ballStates;
        }

        /// <summary>
        /// The copy is fully independent: every list and entry is rebuilt by deserialization, so
        /// changing the clone leaves the original untouched.
        /// </summary>
        public ReplayFile Clone()
        {
            if (m_Hook_Clone != null)
            {
                return m_Hook_Clone.Call(new object[] { this })[0] as ReplayFile;
            }
            if (m_Fix_Clone != null)
            {
                m_Fix_Clone.Call(new object[] { this });
            }
            var memStream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(memStream, this);
            // The stream position sits at the end after writing, so it must be rewound before
            // Deserialize can read the object back.
            memStream.Seek(0, SeekOrigin.Begin);
            return (ReplayFile)formatter.Deserialize(memStream);
        }
    }
}
