/*
 * Turns a JSON table of scripted inputs into timed key presses for a character. RLActionLoader
 * parses the table once into RLActionInputMeta records, each holding a sequence of RLPressMeta
 * entries. GenerateAction converts those entries into RLPress objects, resolving direction codes
 * against world, character or basket yaw, and wraps them in an RLAction. That action is polled
 * each tick through GetNextKeySet, which advances the current press and moves on to the next press
 * once it expires. Records with identical press sequences can be merged so one record carries
 * several ids.
 */
using FB;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace FB{
    /// <summary>
    /// Input for one tick: X and Z form a movement vector and CommandIndex selects a command, with
    /// -1 meaning none; a fresh instance means no movement and no command.
    /// </summary>
    public class RLKeySet
    {
        public RLKeySet()
        {
            X = Z = 0;
            CommandIndex = -1;
        }
        public float X
        {
            get;
            set;
        }
        public float Z
        {
            get;
            set;
        }

        public int CommandIndex
        {
            get;
            set;
        }
    }
    
    /// <summary>
    /// One step of an action: a key set held until Elapsed passes During, or indefinitely when
    /// During is negative.
    /// </summary>
    public class RLPress{
        public RLPress(RLKeySet keySet,float during){
            KeySet = keySet;
            During = during;
            Elapsed = 0;
        }
        public RLKeySet KeySet {
            get; set;
        }

        public float During {
            get; set;
        }

        public float Elapsed {
            get; set;
        }

        //-1表示一直按着
        public bool IsKeep {
            get {
                return Elapsed < 0;
            }
        }

        public bool CanExecute {
            get {
                return During < 0 || Elapsed <= During;
            }
        }

        /// <summary>
        /// The expiry check runs before time is added, so a press overruns by one tick: with During
        /// 0.5 and ticks of 0.2, Elapsed goes to 0.2, 0.4 and 0.6 on three true calls, and the
        /// fourth call returns false. A negative During never advances and never expires.
        /// </summary>
        public bool Execute(float timeElapse){
            if (During < 0)
            {
                return true;
            }
            if (Elapsed > During)
            {
                return false;
            }
            Elapsed += timeElapse;
            return true;
        }
    }

    //设计为可以执行操作序列
    public class RLAction{
        /// <summary>
        /// Presses are stored in reverse so the first press sits at the end of PressList, where
        /// GetNextKeySet reads and removes it.
        /// </summary>
        public RLAction(IEnumerable<RLPress> list){
            PressList = new List<RLPress>();
            foreach (RLPress p in list.Reverse())
            {
                PressList.Add(p);
            }
        }

        public List<RLPress> PressList{
            get;set;
        }

        /// <summary>
        /// With two or more presses there is still work even if the current press is spent, because
        /// GetNextKeySet falls through to the next one; with a single press it depends on that
        /// press's own time.
        /// </summary>
        public bool HasPress{
            get { 
                if(PressList.Count > 1)
                {
                    return true;
                }
                if(PressList.Count == 0)
                {
                    return false;
                }
                return PressList[0].CanExecute;
            }
        }

        /// <summary>
        /// Callers must check HasPress first, because removing the expired last press from a
        /// one-entry list would make Last() throw. The next press's key set is returned without
        /// advancing that press on this tick.
        /// </summary>
        public RLKeySet GetNextKeySet(float timeElapse)
        {
            var nowPress = PressList.Last();
            if(!nowPress.Execute(timeElapse))
            {
                PressList.RemoveAt(PressList.Count - 1);
                nowPress = PressList.Last();
            }
            return nowPress.KeySet;
        }

        public static RLAction MakeMoveAction(float x, float z)
        {
            // A negative During makes the move press never expire, so the action lasts until it is
            // replaced.
            var p = new RLPress(new RLKeySet() { X = x, Z = z }, -1);
            return new RLAction(new RLPress[] { p});
        }

        public static RLAction MakePassAction(float x, float z)
        {
            var p = new RLPress(new RLKeySet() { X = x, Z = z, CommandIndex = 2 }, 0.5f);
            return new RLAction(new RLPress[] { p});
        }

        public static RLAction MakeScreenAction()
        {
            var p = new RLPress(new RLKeySet() { CommandIndex = 3}, 0.5f);
            return new RLAction(new RLPress[] { p });
        }

    }

    //json反序列化
    //输入文件格式json，一个数组，包含不同action的数据
    public class RLPressMeta
    {
        /// <summary>
        /// Maps command letters from the JSON to CommandIndex values; IsFever and IsDriveIn test
        /// the raw letters F and C instead.
        /// </summary>
        public static Dictionary<string, int> COMMAND_MAP = new Dictionary<string, int>
            {
                { "A", 2 },
                { "B", 1 },
                { "C", 3 },
                { "D", 0 },
                { "F", 4 }
            };
        /// <summary>
        /// Eight steps going clockwise from (0,1) in 45-degree increments; x feeds X and y feeds Z.
        /// </summary>
        public static Vector2[] DIRECTION = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(1, -1), new Vector2(0, -1), new Vector2(-1, -1), new Vector2(-1, 0), new Vector2(-1, 1) };
        public RLPressMeta() { }
        public LitJson.JsonData direction { get; set; }

        public LitJson.JsonData cmd { get; set; }

        public LitJson.JsonData duration { get; set; }

        /// <summary>
        /// A missing duration becomes -1 (held indefinitely), a missing or unknown cmd becomes -1,
        /// and a missing direction means no movement.
        /// </summary>
        public RLPress GetPressObject(float basketYaw, float personYaw)
        {
            RLKeySet keySet = new RLKeySet();
            float temp_duration = duration == null ? -1 : float.Parse(duration.ToString());
            keySet.CommandIndex = cmd == null || !COMMAND_MAP.ContainsKey(cmd.ToString()) ? -1 : COMMAND_MAP[cmd.ToString()];
            float yaw = 0;
            if (direction == null)
            {
                keySet.Z = keySet.X = 0;
            }
            else
            {
                // Direction codes come in bands of eight: 0-7 use yaw 0, 8-15 use personYaw and 16
                // and up use basketYaw. For example, code 10 selects personYaw and DIRECTION[2],
                // (1,0), which is passed with that yaw to VectorEx.LocalToWorldVector.
                int index = (int)direction;
                if (index < 8)
                {
                    yaw = 0;
                }
                else if (index < 16)
                {
                    yaw = personYaw;
                    index -= 8;
                }
                else
                {
                    yaw = basketYaw;
                    index -= 16;
                }
                Vector3 v = VectorEx.LocalToWorldVector(yaw, new Vector3(DIRECTION[index].x, 0, DIRECTION[index].y));
                keySet.X = v.x;
                keySet.Z = v.z;
            }
            return new RLPress(keySet, temp_duration); 
        }

        //用于判断是否为相同操作序列
        public bool Equals(RLPressMeta obj)
        {
            // Fields are compared by value: duration numerically after parsing its text, cmd by
            // its text and direction as an int. A field present on only one side makes the entries
            // differ, while one absent on both sides counts as equal.
            if (obj == null)
            {
                return false;
            }
            if (duration == null || obj.duration == null)
            {
                if (duration != obj.duration)
                {
                    return false;
                }
            }
            else if (float.Parse(duration.ToString()) != float.Parse(obj.duration.ToString())){
                return false;
            }
            if (cmd == null || obj.cmd == null)
            {
                if (cmd != obj.cmd)
                {
                    return false;
                }
            }
            else if (cmd.ToString() != obj.cmd.ToString()){
                return false;
            }
            if (direction == null || obj.direction == null)
            {
                if (direction != obj.direction)
                {
                    return false;
                }
            }
            else if ((int)direction != (int)obj.direction){
                return false;
            }
            return true;
        }
    }

    public class RLActionInputMeta
    {
        /// <summary>
        /// Ids of every record merged into this one because they share the same press sequence;
        /// null when the record was never merged, in which case id alone stands for it.
        /// </summary>
        public List<int> SamePressID;
        public RLActionInputMeta() { }
        public string state { get; set; }
        public string name { get; set; }
        public int id { get; set; }

        public List<RLPressMeta> press { get; set; }

        public string desc { get; set; }

        /// <summary>
        /// Returns a new set on each call, so callers may change it freely.
        /// </summary>
        public HashSet<int> GetIDSet()
        {
            if (this.SamePressID != null)
            {
                return new HashSet<int>(this.SamePressID);
            }
            HashSet<int> result = new HashSet<int>();
            result.Add(this.id);
            return result;
        }

        //basketYaw为朝球筐飞行的物体的朝向
        public RLAction GenerateAction(float basketYaw, float personYaw)
        {
            // Presses are converted in JSON order; RLAction reverses them so the first entry plays
            // first.
            List<RLPress> plist = new List<RLPress>();
            foreach (RLPressMeta press in press)
            {
                plist.Add(press.GetPressObject(basketYaw, personYaw));
            }
            return new RLAction(plist);
        }

        public bool IsFever()
        {
            foreach (RLPressMeta press in press)
            {
                if (press.cmd != null && press.cmd.ToString() == "F")
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsDriveIn()
        {
            foreach (RLPressMeta press in press)
            {
                if (press.cmd != null && press.cmd.ToString() == "C")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Order matters: the lists must have equal length and each pair at the same position must
        /// be equal under RLPressMeta.Equals.
        /// </summary>
        public bool IsSamePress(RLActionInputMeta meta2)
        {
            if (this.press.Count != meta2.press.Count)
            {
                return false;
            }
            for (int i = 0; i < this.press.Count; i++)
            {
                if (!this.press[i].Equals(meta2.press[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps meta1's state, id, name and press list, and collects ids from both inputs, each
        /// side giving its SamePressID list if it has one and its single id otherwise. Merging id 3
        /// with a record holding [5, 7] gives [3, 5, 7], and repeated merges keep accumulating.
        /// </summary>
        public static RLActionInputMeta MergeSamePressMeta(RLActionInputMeta meta1, RLActionInputMeta meta2)
        {
            RLActionInputMeta result = new RLActionInputMeta();
            result.state = meta1.state;
            result.id = meta1.id;
            result.name = meta1.name;
            result.press = meta1.press;
            result.SamePressID = new List<int>();
            if (meta1.SamePressID != null)
            {
                result.SamePressID.AddRange(meta1.SamePressID);
            }
            else
            {
                result.SamePressID.Add(meta1.id);
            }
            if(meta2.SamePressID != null)
            {
                result.SamePressID.AddRange(meta2.SamePressID);
            }
            else
            {
                result.SamePressID.Add(meta2.id);
            }
            return result;
        }
    }

    public class RLActionLoader{
        public List<RLActionInputMeta> MetaList;
        public RLActionLoader() { }
        private static RLActionLoader instance = null;
        /// <summary>
        /// The first access loads skill_cmd.json from the asset bundle path, decodes it as UTF-8
        /// and parses it; later accesses reuse that instance.
        /// </summary>
        public static RLActionLoader Instance{
            get {
                if (instance == null)
                {
                    instance = new RLActionLoader();
                    TextAsset textAsset = AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "skill_cmd.json");
                    instance.Load(System.Text.Encoding.UTF8.GetString(textAsset.bytes));
                }
                return instance;
            }
        }

        /// <summary>
        /// Replaces MetaList with the records parsed from a JSON array string by LitJson.
        /// </summary>
        public void Load(string str)
        {
            MetaList = LitJson.JsonMapper.ToObject<List<RLActionInputMeta>>(str);
        }

    }
}
