/*
 * Records per-frame player input and game-state snapshots for one controlled character, either as
 * a binary stream (Collect, then Save) or as in-memory float rows dumped to a text log
 * (CollectPrev, then SavePrev). Both paths share one state manager, which is rebuilt whenever the
 * controlled character changes; in Collect that opens a new temp file, in CollectPrev it clears
 * the lists. Collect writes a header, reserves an int slot for the frame count and appends one
 * record per frame; Save fills in that count, closes the file and compresses it on a thread-pool
 * thread. Many methods first check a static Lua hook that replaces the whole method when set, and
 * a Lua fix function that runs before the normal body.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.IO;
using LitJson;
using LuaInterface;
using System.Threading;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.GZip;
using Debug = UnityEngine.Debug;

namespace FB
{
    internal class AIDataCollector : System.IDisposable
    {
        /// <summary>
        /// Shared by Collect and CollectPrev. If CollectPrev has already built it for the same
        /// user, Collect sees no user change, never opens a file, and returns at its null-writer
        /// check.
        /// </summary>
        IRLStateManager stateManager = null;

        /// <summary>
        /// Keys, Directions and BehavioursID are parallel lists, one entry per frame accepted by
        /// CollectPrev, so index i in each describes the same frame.
        /// </summary>
        public List<bool[]> Keys { get; set; }
        public List<float[]> Directions { get; set; }

        public List<int> BehavioursID { get; set; }

        /// <summary>
        /// One row per CollectPrev frame where the state manager asked to send: [frame number in
        /// Keys, state value, merged game snapshot...].
        /// </summary>
        public List<float[]> RecordData { get; set; }

        /// <summary>
        /// Non-null only between the new-user branch of Collect and Save or Dispose; every write in
        /// Collect depends on it being open.
        /// </summary>
        BinaryWriter tempFileWriter;

        /// <summary>
        /// The raw recording is always written under this name, so each new recording overwrites
        /// the previous uncompressed one.
        /// </summary>
        public static string TempFileName = "tmp.bytes";
        public static string FolderName = "AI_Collected_Data";
        /// <summary>
        /// Cap on *.bytes files in the folder before one is deleted. The temp file and the
        /// compressed outputs both match that pattern, so they all count.
        /// </summary>
        public static int MaxFileCount = 10;

        /// <summary>
        /// First value in every binary file, written as a 2-byte ushort, so a reader can pick the
        /// layout.
        /// </summary>
        public const ushort DataVersion = 0;


        /// <summary>
        /// Used by CollectPrev with StateName (lower-case keys); stateMap below is used by Collect
        /// with RawStateName. Both give the same numbers 0 to 4 to the same states, and a name
        /// missing from either map means the frame is skipped.
        /// </summary>
        static Dictionary<string, float> STATE_TO_FLOAT = new Dictionary<string, float>()
        {
                {"attack",0},
                {"defense",1},
                {"freeball",2},
                {"ballclear",3},
                {"assist",4}
        };

        static Dictionary<string, int> stateMap = new Dictionary<string, int>()
        {
                { "Attack",0 },
                { "Defense",1 },
                { "FreeBall",2 },
                { "BallClear",3 },
                { "Assist",4 }
        };

        /// <summary>
        /// Stream offset of the 4-byte int placeholder written after the header; Save seeks back
        /// here to write frameCount.
        /// </summary>
        private long storedArrayPosition;
        /// <summary>
        /// Counts only frames actually written, not every Collect call, so it matches the number of
        /// records that follow the header.
        /// </summary>
        private int frameCount;

        public AIDataCollector()
        {
            Keys = new List<bool[]>();
            Directions = new List<float[]>();
            BehavioursID = new List<int>();
            RecordData = new List<float[]>();
        }

        /// <summary>
        /// Reads the x, y and z members by reflection, trying a public field first and then a
        /// property, and returns them in that order; for a Vector3 (1, 2, 3) the result is [1, 2,
        /// 3]. A type lacking one of these members makes property null and the call throws.
        /// </summary>
        private static List<float> VectorToList<T>(T vector3)
        {
            List<float> rL = new List<float>();
            foreach (string item in new string[] { "x", "y", "z" })
            {
                float val;
                var field = vector3.GetType().GetField(item);
                if (field != null)
                {
                    val = (float)field.GetValue(vector3);
                }
                else
                {

                    var property = vector3.GetType().GetProperty(item);
                    val = (float)property.GetValue(vector3, null);
                }
                rL.Add(val);
            }
            return rL;
        }

        static bool OpenCollect = true;

        /// <summary>
        /// Writes one binary record per call. Calls must stay in frame order, because the file has
        /// no timestamps and a reader walks the records one after another using frameCount.
        /// </summary>
        public void Collect(Character user, bool[] nowKey, Vector2 nowDirection)
        {
            if (!OpenCollect)
            {
                return;
            }
            // A new or changed user starts a new recording: any open writer is closed without
            // writing a count, so its placeholder keeps 0.
            if (stateManager == null || stateManager.User != user)
            {
                stateManager = new RLPersonStateManager(user);
                if (tempFileWriter != null)
                {
                    tempFileWriter.Close();
                    tempFileWriter = null;
                }
                Debug.Log("AI Recording Start1");
                var folderName = System.IO.Path.Combine(Application.persistentDataPath, FolderName);
                //创建文件夹
                if (!System.IO.Directory.Exists(folderName))
                {
                    System.IO.Directory.CreateDirectory(folderName);
                }
                else // 如果文件夹存在
                {
                    var files = System.IO.Directory.GetFiles(folderName, "*.bytes");
                    // Deletes only the single oldest file by creation time, so the folder is
                    // trimmed by one per new recording. Example: creation times [t2, t0, t1] with
                    // t0 earliest give lastNum 1, and files[1] is deleted.
                    if (files.Length > MaxFileCount) // 超过最大保存文件数删除距离当前时间最远的文件
                    {
                        var lastNum = 0;
                        var times = Array.ConvertAll(files, f => (System.IO.File.GetCreationTime(System.IO.Path.Combine(folderName, f))));
                        for (var i = 1; i < times.Length; i++)
                        {
                            if (times[i] < times[lastNum])
                            {
                                lastNum = i;
                            }
                        }
                        System.IO.File.Delete(System.IO.Path.Combine(folderName, files[lastNum]));
                        Debug.Log("删除AI存档文件： " + files[lastNum]);
                    }
                }
                Debug.Log("AI Recording Start2");
                // FileMode.Create truncates any existing temp file. The header follows: version,
                // user charID, a byte with the home team size, then (charID, characterid) for home
                // then away characters.
                tempFileWriter = new BinaryWriter(new FileStream(System.IO.Path.Combine(folderName, TempFileName), FileMode.Create));
                tempFileWriter.Write(DataVersion);
                // 写入用户CharID
                tempFileWriter.Write(user.charID);
                // 写入人数
                tempFileWriter.Write((byte)Character.GetHomeTeam().Count);
                // 写入阵容
                foreach (var character in Character.GetHomeTeam().Concat(Character.GetAwayTeam()))
                {
                    tempFileWriter.Write(character.charID);
                    tempFileWriter.Write(character.characterid);
                }
                // 写入球员ID，保证球员朝向正确
                foreach (var character in Character.GetAll())
                {
                    // The order of charIDs written here is the order of the per-character blocks
                    // in every snapshot below, because both loops use Character.GetAll().
                    tempFileWriter.Write(character.charID);
                }

                // 预留出来数组长度的位置
                storedArrayPosition = tempFileWriter.BaseStream.Position;
                // An int placeholder, overwritten by Save with the real frame count.
                tempFileWriter.Write(0);
                frameCount = 0;
                Debug.Log("开始记录");
            }
            if (tempFileWriter == null)
            {
                return;
            }
            stateManager.Update();

            var _stateID = stateManager.RawStateName;
            // Frames whose raw state is not in stateMap are dropped before anything is written or
            // counted.
            if (!stateMap.TryGetValue(_stateID, out var stateID))
            {
                return;
            }
            // 记录
            ++frameCount;
            // 按键
            for (int i = 0, count = nowKey.Length; i < count; i++)
            {
                // Each bool takes one byte. The key count is not stored, so a reader must already
                // know nowKey's length, and it must stay the same across the recording.
                tempFileWriter.Write(nowKey[i]);
            }
            // 方向
            tempFileWriter.Write(nowDirection.x);
            tempFileWriter.Write(nowDirection.y);
            // 动作
            tempFileWriter.Write((ushort)(int)user.currentBehaviour.charBehavID);


            var b = stateManager.ShouldSend();
            // This flag tells a reader whether a full snapshot follows; if false the record ends
            // after this byte.
            tempFileWriter.Write(b);
            if (b)
            {
                // 状态ID
                tempFileWriter.Write((byte)stateID);
                // 攻防时间
                tempFileWriter.Write(Singleton<GameManager>.Instance.state.attackRemainTime);
                // 倒计时
                tempFileWriter.Write(GameTime.local);
                // 游戏状态
                tempFileWriter.Write((byte)Singleton<GameManager>.Instance.state.behaviour);
                // 进攻方
                tempFileWriter.Write((byte)Singleton<GameManager>.Instance.state.attackTeam);
                // 分数数量
                tempFileWriter.Write((ushort)Singleton<GameManager>.Instance.state.scores.Count);
                // 分数
                foreach (var score in Singleton<GameManager>.Instance.state.scores)
                {
                    // The score count is written first as a ushort, so a reader knows how many
                    // ushort scores to read.
                    tempFileWriter.Write((ushort)score);
                }
                var ball = Singleton<Ball>.Instance;
                // 前场球员信息
                foreach (var character in Character.GetAll())
                {
                    tempFileWriter.Write(character.position.x);
                    tempFileWriter.Write(character.position.y);
                    tempFileWriter.Write(character.position.z);
                    tempFileWriter.Write(character.state.yaw);
                    tempFileWriter.Write(character.skill.fever.value);
                    tempFileWriter.Write(character.skill.fever.canConsume);
                    // Distance from the rim to the character, with both positions passed through
                    // Y_Zero or YZero before measuring.
                    tempFileWriter.Write(Vector3.Distance(Singleton<Stage>.Instance.rim.position.Y_Zero(), character.position.YZero()));
                    var dribble = character.skill.GetFBBehaviour<Dribble>();
                    var keep = character.skill.GetFBBehaviour<Keep>();
                    // True only when the character is in Keep, may dribble, has a Dribble
                    // behaviour that has dribbled, and has a Keep behaviour whose
                    // m_receiveAndShootcancel is false; any null behaviour makes it false.
                    var isKeepDribble = character.state.behaviour == CharacterBehaviour.ID.Keep
                       && character.skill.CanFBBehaviour(CharacterBehaviour.ID.Dribble)
                       && dribble != null
                       && dribble.dribbled
                       && keep != null
                       && !keep.m_receiveAndShootcancel;
                    tempFileWriter.Write(isKeepDribble);
                    tempFileWriter.Write(character.m_drivein_coolTime);
                    tempFileWriter.Write(character.skill.CanFBBehaviour(character.skill.fever.id));
                    tempFileWriter.Write((ushort)(int)character.state.behaviour);
                    // 投篮%
                    tempFileWriter.Write(Mathf.Min(character.stat.GetShootPercent(CharacterBehaviour.ID.Shoot), 100));
                    tempFileWriter.Write(character.state.giveMeTheBall);
                    tempFileWriter.Write(character.IsThreePoint());
                    var characterState = character.state;
                    // Predicts where the character and ball will be when the steal animation's
                    // "ball_in" event would fire (current state time plus the event time). It
                    // converts the event's local ball position to world space using the predicted
                    // position and current yaw, then runs Steal.Determine once with each flag
                    // value.
                    var release = CharacterAnimation.Find(character.table.bodyShape, "steal").FindEvent("ball_in");
                    var ballPos = ball.PredictPosition(characterState.time + release.time);
                    var _pos = character.PredictPosition(characterState.time + release.time);
                    var ballInPos = VectorEx.LocalToWorldPoint(_pos, characterState.yaw, release.ballPosition);
                    var location = Vector3.zero;
                    tempFileWriter.Write(Steal.Determine(character, false, _pos, ballInPos, ballPos, ref location, character.stat.stealArmLength));
                    tempFileWriter.Write(Steal.Determine(character, true, _pos, ballInPos, ballPos, ref location, character.stat.stealArmLength));
                    tempFileWriter.Write(Singleton<Ball>.Instance.IsOwner(character.charID));
                }
                // 球信息
                tempFileWriter.Write(ball.position.x);
                tempFileWriter.Write(ball.position.y);
                tempFileWriter.Write(ball.position.z);
                tempFileWriter.Write((byte)ball.state.behaviour);
            }
        }

        /// <summary>
        /// In-memory form of Collect: every accepted frame appends to the three per-frame lists,
        /// and frames where the state manager asks to send also append a snapshot row to
        /// RecordData.
        /// </summary>
        public void CollectPrev(Character user, bool[] nowKey, Vector2 nowDirection)
        {
            // Switching users clears all four lists, so they hold only the current user's frames.
            if (stateManager == null || stateManager.User != user)
            {
                stateManager = new RLPersonStateManager(user);
                Keys.Clear();
                Directions.Clear();
                BehavioursID.Clear();
                RecordData.Clear();
            }
            stateManager.Update();
            var stateName = stateManager.StateName;
            bool isSucceed = STATE_TO_FLOAT.TryGetValue(stateName, out float state);
            if (!isSucceed)
            {
                return;
            }


            var b = stateManager.ShouldSend();

            // ToArray copies the key array, so later changes to the caller's array do not change
            // stored frames.
            Keys.Add(nowKey.ToArray());
            Directions.Add(new float[] { nowDirection.x, nowDirection.y });
            BehavioursID.Add((int)user.currentBehaviour.charBehavID);

            if (b)
            {
                var list = new List<float>();
                // Keys.Count just after adding is the 1-based number of this frame; on the third
                // accepted frame it is 3, which links the row to Keys[2].
                list.Add(Keys.Count);
                list.Add(state);
                list.AddRange(GetMergeModeList(user));
                RecordData.Add(list.ToArray());
            }
        }

        static LuaFunction m_Hook_GetPeopleList = null;
        static LuaFunction m_Fix_GetPeopleList = null;
        /// <summary>
        /// Builds 19 floats per character when no hook is set: position (3), yaw, fever value,
        /// fever usable, rim distance, keep-dribble, drive-in cool time, fever behaviour allowed,
        /// is dribbling, behaviour, capped shoot percent, giveMeTheBall, three-point, two steal
        /// checks, on attacking team, gamePosition. Bools become 0 or 1.
        /// </summary>
        private List<float> GetPeopleList(Character character)
        {
            if (m_Hook_GetPeopleList != null)
            {
                object[] objArray1 = m_Hook_GetPeopleList.Call(new object[] { this, character });
                // With a hook set the normal body is skipped, and a result that is not a
                // List<float> becomes null.
                return objArray1[0] as List<float>;
            }
            if (m_Fix_GetPeopleList != null)
            {
                m_Fix_GetPeopleList.Call(new object[] { this, character });
            }

            var list = new List<float>();
            list.AddRange(VectorToList(character.position));
            list.Add(character.state.yaw);
            list.Add(character.skill.fever.value);
            list.Add(Convert.ToSingle(character.skill.fever.canConsume));
            list.Add(Vector3.Distance(Singleton<Stage>.Instance.rim.position.Y_Zero(), character.position.YZero()));
            var dribble = character.skill.GetFBBehaviour<Dribble>();
            var keep = character.skill.GetFBBehaviour<Keep>();
            var isKeepDribble = character.state.behaviour == CharacterBehaviour.ID.Keep
               && character.skill.CanFBBehaviour(CharacterBehaviour.ID.Dribble)
               && dribble != null
               && dribble.dribbled
               && keep != null
               && !keep.m_receiveAndShootcancel;
            list.Add(Convert.ToSingle(isKeepDribble));
            list.Add(Convert.ToSingle(character.m_drivein_coolTime));
            list.Add(Convert.ToSingle(character.skill.CanFBBehaviour(character.skill.fever.id)));
            list.Add(Convert.ToSingle(character.state.behaviour == CharacterBehaviour.ID.Dribble));
            list.Add(Convert.ToSingle(character.state.behaviour));

            // number
            list.Add(Mathf.Min(character.stat.GetShootPercent(CharacterBehaviour.ID.Shoot), 100));
            list.Add(Convert.ToSingle(character.state.giveMeTheBall));
            list.Add(Convert.ToSingle(character.IsThreePoint()));

            var characterState = character.state;
            var release = CharacterAnimation.Find(character.table.bodyShape, "steal").FindEvent("ball_in");
            var ball = Singleton<Ball>.Instance;
            var ballPos = ball.PredictPosition(characterState.time + release.time);
            var _pos = character.PredictPosition(characterState.time + release.time);
            var ballInPos = VectorEx.LocalToWorldPoint(_pos, characterState.yaw, release.ballPosition);
            var location = Vector3.zero;
            list.Add(Convert.ToSingle(Steal.Determine(character, false, _pos, ballInPos, ballPos, ref location, character.stat.stealArmLength)));
            list.Add(Convert.ToSingle(Steal.Determine(character, true, _pos, ballInPos, ballPos, ref location, character.stat.stealArmLength)));

            list.Add(Convert.ToSingle(Singleton<GameManager>.Instance.state.attackTeam == character.team));
            list.Add(Convert.ToSingle(character.gamePosition));

            return list;
        }

        static LuaFunction m_Hook_GetBallList = null;
        static LuaFunction m_Fix_GetBallList = null;
        /// <summary>
        /// Ball position, ball behaviour, owner's team and owner's index among that team sorted by
        /// name. Example: team 1 named A, B, C with B holding the ball gives team 1, index 1; with
        /// no owner both are -1.
        /// </summary>
        private List<float> GetBallList()
        {
            if (m_Hook_GetBallList != null)
            {
                object[] objArray1 = m_Hook_GetBallList.Call(new object[] { this });
                return objArray1[0] as List<float>;
            }
            if (m_Fix_GetBallList != null)
            {
                m_Fix_GetBallList.Call(new object[] { this });
            }

            var list = new List<float>();
            list.AddRange(VectorToList(Singleton<Ball>.Instance.position));
            list.Add(Convert.ToSingle(Singleton<Ball>.Instance.state.behaviour));

            var ownTeam = -1;
            var index = -1;

            if (Singleton<Ball>.Instance.owner != null)
            {
                var team = Singleton<Ball>.Instance.owner.team;
                ownTeam = team;
                var cs = new List<Character>(Character.GetAllByTeam(team));
                // Sorting by name gives an index that does not depend on the order GetAllByTeam
                // returns, and GetMergeModeList uses the same order.
                cs.Sort((left, right) => left.name.CompareTo(right.name));

                for (int i = 0; i < cs.Count; i++)
                {
                    if (cs[i] == Singleton<Ball>.Instance.owner)
                    {
                        index = i;
                        break;
                    }
                }
            }

            list.Add(Convert.ToSingle(ownTeam));
            list.Add(Convert.ToSingle(index));

            return list;
        }

        static LuaFunction m_Hook_GetGameStateList = null;
        static LuaFunction m_Fix_GetGameStateList = null;
        /// <summary>
        /// Attack remaining time, local game time, game behaviour, then one value per score, so the
        /// length grows with the score count.
        /// </summary>
        private List<float> GetGameStateList()
        {
            if (m_Hook_GetGameStateList != null)
            {
                object[] objArray1 = m_Hook_GetGameStateList.Call(new object[] { this });
                return objArray1[0] as List<float>;
            }
            if (m_Fix_GetGameStateList != null)
            {
                m_Fix_GetGameStateList.Call(new object[] { this });
            }

            var list = new List<float>();
            list.Add(Convert.ToSingle(Singleton<GameManager>.Instance.state.attackRemainTime));
            list.Add(Convert.ToSingle(GameTime.local));
            list.Add(Convert.ToSingle(Singleton<GameManager>.Instance.state.behaviour));
            foreach (var socore in Singleton<GameManager>.Instance.state.scores)
            {
                list.Add(socore);
            }
            return list;
        }

        static LuaFunction m_Hook_GetMergeModeList = null;
        static LuaFunction m_Fix_GetMergeModeList = null;
        /// <summary>
        /// Layout: game state list, user characterid, then GetPeopleList for team 0 and then team
        /// 1, each sorted by name, then the user's index and team, then the ball list. Index and
        /// team stay -1 if the user is in neither team.
        /// </summary>
        private List<float> GetMergeModeList(Character user)
        {
            if (m_Hook_GetMergeModeList != null)
            {
                object[] objArray1 = m_Hook_GetMergeModeList.Call(new object[] { this, user });
                return objArray1[0] as List<float>;
            }
            if (m_Fix_GetMergeModeList != null)
            {
                m_Fix_GetMergeModeList.Call(new object[] { this, user });
            }

            var list = new List<float>();
            list.AddRange(GetGameStateList());
            //用户id(自己操控的Character)
            list.Add(Convert.ToSingle(user.characterid));

            var charNo = -1;
            var charSide = -1;

            for (int team = 0; team < 2; team++)
            {
                var cs = new List<Character>(Character.GetAllByTeam(team));
                cs.Sort((left, right) => left.name.CompareTo(right.name));

                JsonData array = new JsonData();
                array.SetJsonType(JsonType.Array);

                for (var i = 0; i < cs.Count; ++i)
                {
                    list.AddRange(GetPeopleList(cs[i]));
                    if (cs[i] == user)
                    {
                        charNo = i;
                        charSide = team;
                    }
                }
            }

            list.Add(charNo);
            list.Add(charSide);
            list.AddRange(GetBallList());
            return list;
        }

        static LuaFunction m_Hook_Save = null;
        static LuaFunction m_Fix_Save = null;
        /// <summary>
        /// With the hook set, the whole save, including patching the count and compressing, is left
        /// to the hook.
        /// </summary>
        public void Save()
        {
            if (m_Hook_Save != null)
            {
                m_Hook_Save.Call(new object[] { this });
                return;
            }
            if (m_Fix_Save != null)
            {
                m_Fix_Save.Call(new object[] { this });
            }

            // Without an open writer there is no file to finish, so nothing is queued for
            // compression.
            if (tempFileWriter == null)
            {
                return;
            }
            // 记录到预留好的位置中
            var streamPos = tempFileWriter.BaseStream.Position;
            tempFileWriter.BaseStream.Position = storedArrayPosition;
            tempFileWriter.Write(frameCount);
            //恢复Stream Position
            tempFileWriter.BaseStream.Position = streamPos;

            tempFileWriter.Close();
            tempFileWriter = null;
            // Compression runs off the calling thread; the folder path is passed as the work item
            // state.
            ThreadPool.QueueUserWorkItem(ZipTempFile, System.IO.Path.Combine(Application.persistentDataPath, FolderName));
        }

        /// <summary>
        /// Set while a compression is running; a compression started meanwhile returns at once and
        /// compresses nothing.
        /// </summary>
        public static bool isZipping { get; private set; }

        static LuaFunction m_Hook_ZipTempFile = null;
        static LuaFunction m_Fix_ZipTempFile = null;
        private static void ZipTempFile(object state)
        {
            if (m_Hook_ZipTempFile != null)
            {
                m_Hook_ZipTempFile.Call(new object[] { state });
                return;
            }
            if (m_Fix_ZipTempFile != null)
            {
                m_Fix_ZipTempFile.Call(new object[] { state });
            }
            if (isZipping)
            {
                return;
            }
            isZipping = true;
            var timing = DateTime.Now;
            var folderName = state as string;
            using (var fileStream = new FileStream(System.IO.Path.Combine(folderName, TempFileName), FileMode.Open))
            {
                // The compressed file is named after the network key, or EMPTY_ROOM_GUID when it
                // is empty, so recordings in the same room share a name and the newest replaces
                // the older one.
                var tempFile = System.IO.Path.Combine(folderName, string.IsNullOrEmpty(FBLobby2Game.Instance.networkKey) ? "EMPTY_ROOM_GUID" : FBLobby2Game.Instance.networkKey) + ".bytes";
                using (var compressedStream = new FileStream(tempFile, FileMode.Create))
                {
                    using (var gz = new GZipOutputStream(compressedStream))
                    {
                        // The GZip stream is disposed before the file stream that holds it, so the
                        // compressed data is finished before its file is closed.
                        StreamCopy(fileStream, gz, 81920);
                    }
                }
                Debug.LogFormat("记录文件已经保存到" + tempFile);
            }
            Debug.LogFormat("多线程压缩耗时：{0}", DateTime.Now - timing);
            isZipping = false;
        }

        /// <summary>
        /// Copies until Read returns 0, writing only the bytes read each time, so a short last read
        /// is not padded.
        /// </summary>
        private static void StreamCopy(Stream from, Stream to, int bufferSize = 81920)
        {
            byte[] buffer = new byte[bufferSize];
            int read;
            while ((read = from.Read(buffer, 0, buffer.Length)) != 0)
            {
                to.Write(buffer, 0, read);
            }
        }

        static LuaFunction m_Hook_SavePrev = null;
        static LuaFunction m_Fix_SavePrev = null;
        /// <summary>
        /// Writes a timestamped text file: first every RecordData row as comma-separated values,
        /// then one line per frame with five keys as 0 or 1, the two direction values and the
        /// behaviour ID.
        /// </summary>
        public void SavePrev()
        {
            if (m_Hook_SavePrev != null)
            {
                m_Hook_SavePrev.Call(new object[] { this });
                return;
            }
            if (m_Fix_SavePrev != null)
            {
                m_Fix_SavePrev.Call(new object[] { this });
            }

            var filename = $@"AI_LOG_{DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss")}.txt";
            var info = new FileInfo(Application.persistentDataPath + "//" + filename);
            var sw = info.CreateText();
            foreach (var item in RecordData)
            {
                foreach (var item2 in item)
                {
                    sw.Write(item2.ToString() + ",");
                }
                sw.WriteLine();
            }
            for (int i = 0; i < Keys.Count; i++)
            {
                // Only keys 0 to 4 are written, so each Keys entry must have at least five
                // elements or this throws.
                for (var k = 0; k <= 4; k++)
                {
                    sw.Write($"{Convert.ToInt32(Keys[i][k])},");
                }
                sw.Write($"{Directions[i][0]},{Directions[i][1]},{BehavioursID[i]},");
                sw.WriteLine();
            }
            sw.Close();
            sw.Dispose();
        }

        static LuaFunction m_Hook_Dispose = null;
        static LuaFunction m_Fix_Dispose = null;
        /// <summary>
        /// Closes any open writer without writing the frame count or compressing; call Save first
        /// to keep the recording complete.
        /// </summary>
        public void Dispose()
        {
            if (m_Hook_Dispose != null)
            {
                m_Hook_Dispose.Call(new object[] { this });
                return;
            }
            if (m_Fix_Dispose != null)
            {
                m_Fix_Dispose.Call(new object[] { this });
            }

            if (tempFileWriter != null)
            {
                tempFileWriter.Close();
                tempFileWriter = null;
            }
        }
    }
}
