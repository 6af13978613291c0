using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

namespace FB
{
    public partial class FBLobby2Game
    {
        public enum GameMode { SINGLE_1ON1 = 0, SINGLE_2ON2 = 1, SINGLE_3ON3 = 2, MULTI_1ON1 = 3, MULTI_2ON2 = 4, MULTI_2ON2_AI2 = 5, MULTI_3ON3_AI0 = 6, MULTI_3ON3_AI2 = 7, MULTI_3ON3_AI4 = 8, ROSTER = 9, FREE = 10, REPLAY = 11, TRAINING = 12, TUTORIAL = 13, BASIC_TRAINING = 14, MULTI_3ON3_TEAMCONTROL = 15, SINGLE = 16, SINGLE_NORMAL = 17, MULTI_4ON4 = 18 }
        public enum CharacterType { USER_ORIGINAL = 1, USER_REMOTE = 2, AI_ORIGINAL = 3, AI_REMOTE = 4, AI_TRAINING = 5 }
        public enum StoryGameMode { None = 0, NORMAL = 1, GAME_MODE_NODE = 2 }
        public enum SelectPro { None = 0, PG = 1, SG = 2, SF = 3, PF = 4, C = 5 }
        public class CharacterInfo { }
        public class PlayerResult { }
        public class StatData { }
        public class SkillDetailInfo { }
        public class AIActionProb { }
        public class RuneDetailInfo { }
        public static FBLobby2Game Instance;
        public GameMode gameMode;
        public List<CharacterInfo> characters = new List<CharacterInfo>();
        public List<PlayerResult> playerResults = new List<PlayerResult>();
        public bool replay;
        public string replayFileName;
        public uint stage;
        public string networkKey;
        public string ip;
        public uint port;
        public uint deepAI;
        public bool bgm;
        public uint homeScore;
        public uint awayScore;
        public void Save() { }
        public static void DumpException(Exception ex) { }
    }
}
