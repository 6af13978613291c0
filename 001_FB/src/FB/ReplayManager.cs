/*
 * The OnGameStateChanged, OnBallStateChanged and OnCharacterStateChanged hooks append deep-cloned
 * states only while mode is Recording, and SetReplayConfigurationBy must run before either use: it
 * starts a fresh ReplayFile, or for playback fixes the time range and seeks. During playback
 * Update advances GameTime.local by the frame time and hands each list's due states, by index, to
 * the ManualUpdate of GameManager, Ball or the matching Character. Highlight playback jumps from
 * section to section, each bounded by times fixed when the moment was recorded. mode is static, so
 * every caller of the replay checks reads one shared value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace FB
{
    /// <summary>
    /// Records the match's game, ball and character states into a ReplayFile and saves it as
    /// persistentDataPath/Replays/&lt;name&gt;.FB; plays such a file back by feeding the states to
    /// GameManager, Ball and the characters as the replay clock passes them. Highlight moments
    /// (goals, blocks, steals, ...) are kept as sections for the highlight reel.
    /// </summary>
    public class ReplayManager : Singleton<ReplayManager>
    {
        /// <summary>
        /// None and Recording leave Update idle; only the two replay modes drive playback.
        /// </summary>
        public enum Mode { None, Recording, Replaying, HighlightReplaying }

        /// <summary>
        /// Of these kinds, only Jumpshot2 and Jumpshot3 are added from inside this class, on a
        /// scored shot, and only they get the shot offsets in AddHighlightMomentData.
        /// </summary>
        public enum HighlightSectionType
        {
            Jumpshot2, Jumpshot3, Dunk, Layup, Block, ReversalBlock, BuzzerBeaterWithReversal_Block, Steal, LooseballCatch, Rebound,
        }

        public class HighlightData
        {
            /// <summary>
            /// Serializable so BinaryFormatter can write sections inside the ReplayFile;
            /// HighlightData serves only as a holder for this nested type.
            /// </summary>
            [Serializable]
            public class Section
            {
                public HighlightSectionType type;
                /// <summary>
                /// Zero when the ball state's character was not found at record time.
                /// </summary>
                public uint charID;
                public CharacterState charState;
                public BallState ballState;
                /// <summary>
                /// Same clock as the recorded states' time values, which Update compares with
                /// GameTime.local.
                /// </summary>
                public float startTime;
                public float endTime;
                /// <summary>
                /// -1 means no camera chosen; AddHighlightMomentData stores -1 for any index of 0
                /// or below.
                /// </summary>
                public int cameraIndex = -1;
            }
        }

        public static Mode mode = Mode.None;
        public static bool isReplayingMode { get { return mode == Mode.Replaying || mode == Mode.HighlightReplaying; } }
        public static bool isHighlightMode { get { return mode == Mode.HighlightReplaying; } }
        /// <summary>Character effects and percent labels are left out while a highlight plays.</summary>
        public static bool skipCharacterEffect { get { return isHighlightMode; } }

        /// <summary>
        /// These wrappers only echo the properties above; IsHighlight and IsHighlightReplaying give
        /// the same answer.
        /// </summary>
        public static bool IsReplaying() { return isReplayingMode; }
        public static bool IsHighlight() { return isHighlightMode; }
        public static bool IsHighlightReplaying() { return isHighlightMode; }

        /// <summary>
        /// May be null; AddHighlightMomentData then pads 2 seconds on each side of a moment.
        /// </summary>
        public HighlightConfig highlightConfig;
        public ReplayFile file = new ReplayFile();

        /// <summary>
        /// Index of the section being played in highlight mode; once it equals
        /// highlightSections.Count, Update stops jumping.
        /// </summary>
        private int highlightSectionIndex;
        /// <summary>
        /// Times of the first and last recorded game states, set when playback is configured;
        /// replayPosition maps between them.
        /// </summary>
        private float startTime;
        private float endTime;

        public static string ReplayPath(string name)
        {
            // E.g. name "final" gives persistentDataPath/Replays/final.FB; the folder is created
            // only by SaveReplay.
            return Application.persistentDataPath + "/Replays/" + name + ".FB";
        }

        public void SetReplayConfigurationBy(Mode _mode)
        {
            mode = _mode;
            // Reset on every call, so highlight playback begins at the first section.
            highlightSectionIndex = 0;
            if (mode == Mode.Recording)
            {
                // Recording drops any loaded or earlier file and stamps the new one with the
                // lobby's stage and the local time.
                file = new ReplayFile();
                file.stageNum = FBLobby2Game.Instance.stage;
                file.date = DateTime.Now;
            }
            else if (file.gameStates.Count > 0)
            {
                // Any mode but Recording, None included, reaches here; a file without game states
                // leaves the range and clock unchanged.
                startTime = file.gameStates[0].time;
                endTime = file.gameStates[file.gameStates.Count - 1].time;
                // E.g. a first section spanning 41.5 to 47 seeks to 41.5; with no sections,
                // highlight mode starts at startTime like a normal replay.
                Seek(mode == Mode.HighlightReplaying && file.highlightSections.Count > 0 ? file.highlightSections[0].startTime : startTime);
            }
        }

        public bool LoadReplay(string name)
        {
            string path = ReplayPath(name);
            // A missing file returns false and keeps the current file; read errors are not caught
            // here.
            if (!File.Exists(path))
            {
                return false;
            }
            using (FileStream stream = File.OpenRead(path))
            {
                file = (ReplayFile)new BinaryFormatter().Deserialize(stream);
            }
            return true;
        }

        /// <summary>Writes the recording, with each highlight section's slice of the states, and returns its path.</summary>
        public string SaveReplay(string name)
        {
            // Each section appends one slice per list with inclusive bounds, so slice k lines up
            // with highlightSections[k].
            foreach (HighlightData.Section s in file.highlightSections)
            {
                file.gameStatesSections.Add(file.gameStates.FindAll(x => x.time >= s.startTime && x.time <= s.endTime));
                file.ballStatesSections.Add(file.ballStates.FindAll(x => x.time >= s.startTime && x.time <= s.endTime));
                file.charEntryList.ForEach(e => e.statesSections.Add(e.states.FindAll(x => x.time >= s.startTime && x.time <= s.endTime)));
            }
            string path = ReplayPath(name);
            // CreateDirectory does nothing when the folder exists; File.Create replaces a replay
            // of the same name.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
            {
                new BinaryFormatter().Serialize(stream, file);
            }
            return path;
        }

        ReplayFile.CharacterEntry GetEntry(Character character)
        {
            // Entries are keyed by charID; the first state seen creates the entry, copying model,
            // nickname and team as they are then.
            ReplayFile.CharacterEntry entry = file.charEntryList.Find(x => x.charID == character.charID);
            if (entry == null)
            {
                entry = new ReplayFile.CharacterEntry();
                entry.charID = character.charID;
                entry.modelIndex = character.modelIndex;
                entry.nickName = character.nickName;
                entry.team = (uint)character.team;
                file.charEntryList.Add(entry);
            }
            return entry;
        }

        public void OnGameStateChanged(GameState state)
        {
            if (mode == Mode.Recording)
            {
                // A deep clone, so later changes to the live state do not alter the recording.
                file.gameStates.Add(ProtoBuf.Serializer.DeepClone(state));
                // Scores are from the user's side, need at least two entries and a user, else 0;
                // the latest state wins.
                file.myTeam_score = state.scores.Count > 1 && Character.user != null ? state.scores[Character.user.team] : 0;
                file.opTeam_score = state.scores.Count > 1 && Character.user != null ? state.scores[Character.user.opponentTeam] : 0;
            }
        }

        public void OnBallStateChanged(BallState state)
        {
            if (mode == Mode.Recording)
            {
                file.ballStates.Add(state.DeepClone());
                // A scored shot is known from the ball state alone; threePoint picks Jumpshot3,
                // and the shooter's current state marks the section's start.
                if (state.behaviour == BallBehaviour.ID.SHOOT && state.goalIn)
                {
                    Character shooter = Character.GetByID(state.charID);
                    if (shooter != null)
                    {
                        AddHighlightMomentData(state.threePoint ? HighlightSectionType.Jumpshot3 : HighlightSectionType.Jumpshot2, shooter.state, state, 0);
                    }
                }
            }
        }

        public void OnCharacterStateChanged(Character character)
        {
            if (mode == Mode.Recording)
            {
                GetEntry(character).states.Add(character.state.DeepClone());
            }
        }

        /// <summary>A moment worth showing again: the section runs from the highlight config's offsets around it.</summary>
        public void AddHighlightMomentData(HighlightSectionType type, CharacterState charState, BallState ballState, int cameraIndex)
        {
            // Outside Recording, or without a character state, nothing is added.
            if (mode != Mode.Recording || charState == null)
            {
                return;
            }
            bool shot = type == HighlightSectionType.Jumpshot2 || type == HighlightSectionType.Jumpshot3;
            HighlightData.Section section = new HighlightData.Section();
            section.type = type;
            // Takes the ball state's charID, not the charState's, and 0 when that id names no
            // current character.
            section.charID = Character.GetByID(ballState.charID) != null ? ballState.charID : 0;
            section.charState = charState.DeepClone();
            section.ballState = ballState.DeepClone();
            // E.g. with no config, charState time 10 and ballState time 12 give a section from 8
            // to 14; non-shot kinds use the blocknRebound offsets.
            section.startTime = charState.time - (highlightConfig == null ? 2.0f : shot ? highlightConfig.startOffset_shot : highlightConfig.startOffset_blocknRebound);
            section.endTime = ballState.time + (highlightConfig == null ? 2.0f : shot ? highlightConfig.endOffset_shot : highlightConfig.endOffset_blocknRebound);
            section.cameraIndex = cameraIndex > 0 ? cameraIndex : -1;
            file.highlightSections.Add(section);
        }

        public void RemoveLastHighlightMomentData(HighlightSectionType type, uint charID)
        {
            // Removes only the newest matching section; with none, nothing changes.
            int last = file.highlightSections.FindLastIndex(x => x.type == type && x.charID == charID);
            if (last >= 0)
            {
                file.highlightSections.RemoveAt(last);
            }
        }

        public int GetHighlightCurSectionIndex()
        {
            return highlightSectionIndex;
        }

        /// <summary>Playback position from 0 (start) to 1 (end); setting it seeks.</summary>
        public float replayPosition
        {
            // E.g. range 0 to 120 at clock 30 gives 0.25; times outside clamp to 0 or 1, and a
            // range of one instant gives 0.
            get { return endTime > startTime ? Mathf.Clamp01((GameTime.local - startTime) / (endTime - startTime)) : 0.0f; }
            // E.g. 0.5 over 0 to 120 seeks to 60.
            set { Seek(Mathf.Lerp(startTime, endTime, value)); }
        }

        void Seek(float time)
        {
            GameTime.local = time;
            // Indexes go back to 0, not to the target time: the next Update re-feeds every state
            // up to the new time in order, so a backward seek rebuilds the scene from the start.
            file.currentGameStateIndex = file.currentBallStateIndex = 0;
            for (int i = 0; i < file.charEntryList.Count; i++)
            {
                file.charEntryList[i].currentCharStateIndex = 0;
            }
        }

        /// <summary>Feeds every recorded state whose time has come, in order.</summary>
        void Update()
        {
            if (!isReplayingMode)
            {
                return;
            }
            // Time.deltaTime is scaled, so playback speed follows Time.timeScale.
            GameTime.local += Time.deltaTime;
            List<GameState> gameStates = file.GetGameStates();
            // May feed several states in one frame, e.g. after a seek, in list order; a null list
            // is skipped.
            while (gameStates != null && file.currentGameStateIndex < gameStates.Count && gameStates[file.currentGameStateIndex].time <= GameTime.local)
            {
                Singleton<GameManager>.Instance.ManualUpdate(gameStates[file.currentGameStateIndex++]);
            }
            List<BallState> ballStates = file.GetBallStates();
            while (ballStates != null && file.currentBallStateIndex < ballStates.Count && ballStates[file.currentBallStateIndex].time <= GameTime.local)
            {
                Singleton<Ball>.Instance.ManualUpdate(ballStates[file.currentBallStateIndex++]);
            }
            for (int i = 0; i < file.charEntryList.Count; i++)
            {
                ReplayFile.CharacterEntry entry = file.charEntryList[i];
                List<CharacterState> states = entry.GetStates();
                Character character = Character.GetByID(entry.charID);
                // A character missing from the scene keeps its index, so its states catch up once
                // it appears.
                while (character != null && states != null && entry.currentCharStateIndex < states.Count && states[entry.currentCharStateIndex].time <= GameTime.local)
                {
                    character.ManualUpdate(states[entry.currentCharStateIndex++]);
                }
            }
            // Advances only after the clock passes a section's end; after the last section
            // playback runs on without jumping.
            if (mode == Mode.HighlightReplaying && highlightSectionIndex < file.highlightSections.Count
                && GameTime.local > file.highlightSections[highlightSectionIndex].endTime)
            {
                highlightSectionIndex++;
                if (highlightSectionIndex < file.highlightSections.Count)
                {
                    Seek(file.highlightSections[highlightSectionIndex].startTime);
                }
            }
        }
    }
}
