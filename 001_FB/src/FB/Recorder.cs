/*
 * Records timed values into named streams while in Record mode and stores them in a TrainingRecord
 * with the character's and ball's start placement. In Play mode it replays them by handing each
 * stored value to the stream's subscribed delegate once the playback clock reaches the value's
 * timestamp. The mode setter restarts the clock and rewinds the stream cursors, and Update
 * advances the clock by frame time in Record and Play. Save writes records as XML, and records are
 * read back from XML assets or from binary files limited to a fixed list of types. Many methods
 * first check a pair of static LuaFunctions: when the m_Hook_ one is set it receives the arguments
 * and the C# body is skipped, while a set m_Fix_ one is called first and the body still runs.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Xml;
using LuaInterface;

namespace FB
{
    public class Recorder : MonoBehaviour
    {
        /// <summary>
        /// Save and both Load overloads fill this; Clear replaces it with an empty one. duration
        /// stays 0 until the mode is set to Stop or a loaded value sets it. streams maps each key
        /// passed to Record to its own timeline.
        /// </summary>
        [Serializable]
        public class TrainingRecord
        {
            public float duration;
            public Vec3 characterStartPosition;
            public float characterStartYaw;
            public Vec3 ballPosition;
            public Dictionary<string, RecordDataList> streams = new Dictionary<string, RecordDataList>();
        }

        /// <summary>
        /// Only Record and Play make Update advance the clock. Stop only fixes the duration, and
        /// Standalone is stored with no further effect.
        /// </summary>
        public enum Mode
        {
            None,
            Record,
            Stop,
            Play,
            Standalone,
        }

        public interface IRecordable
        {
            void Add(System.Object data);
            void Subscribe_v(System.Object func);
            void Subscribe_b(System.Object func);
            void Play(float time);
            void Reset();
            void SetIndex(int index);
        }

        [Serializable]
        public class RecordDataList : IRecordable
        {
            /// <summary>
            /// Kept in the order entries were added. Play assumes the times ascend because it only
            /// ever looks at the entry under index.
            /// </summary>
            public List<Data> list = new List<Data>();

            [Serializable]
            public struct Data
            {
                public float time;
                public bool data_type;
                public float data_x;
                public float data_y;
                public float data_z;
                public bool data_bool;

                /// <summary>
                /// _value must be a boxed Vec3 when type is true and a boxed bool otherwise, or the
                /// unboxing cast throws. Example: (1.5f, true, false) gives time 1.5, data_bool
                /// true and all coordinates 0.
                /// </summary>
                public Data(float _time, System.Object _value, bool type)
                {
                    time = _time;
                    data_x = data_y = data_z = 0;
                    data_bool = data_type = false;

                    if (type)
                    {
                        Vec3 vec = (Vec3)_value;

                        data_x = vec.x;
                        data_y = vec.y;
                        data_z = vec.z;

                        data_type = true;
                    }
                    else
                    {
                        data_bool = (bool)_value;
                    }
                }
            }

            /// <summary>
            /// Cursor to the next entry Play will deliver. It is rewound by Reset and by the
            /// Recorder mode setter.
            /// </summary>
            int index;

            public void Add(System.Object data)
            {
                // The cast unboxes, so anything other than a boxed Data throws
                // InvalidCastException.
                list.Add((Data)data);
            }

            public delegate void Del_v(Vec3 item);
            public delegate void Del_b(bool item);

            private static LuaFunction m_Hook_Subscribe_v;
            private static LuaFunction m_Fix_Subscribe_v;
            private Del_v feedDelegator_v;
            /// <summary>
            /// Keeps one subscriber per stream, so a later call replaces the earlier one. func must
            /// be a Del_v or the cast throws.
            /// </summary>
            public void Subscribe_v(System.Object func)
            {
                if (m_Hook_Subscribe_v != null)
                {
                    m_Hook_Subscribe_v.Call(new object[] { this, func });
                    return;
                }
                if (m_Fix_Subscribe_v != null)
                    m_Fix_Subscribe_v.Call(new object[] { this, func });
                feedDelegator_v = ((Del_v)func).Invoke;
            }

            private static LuaFunction m_Hook_Subscribe_b;
            private static LuaFunction m_Fix_Subscribe_b;
            private Del_b feedDelegator_b;
            /// <summary>
            /// Same pattern as Subscribe_v, for bool entries. Play fires only the delegate that
            /// matches each entry's data_type.
            /// </summary>
            public void Subscribe_b(System.Object func)
            {
                if (m_Hook_Subscribe_b != null)
                {
                    m_Hook_Subscribe_b.Call(new object[] { this, func });
                    return;
                }
                if (m_Fix_Subscribe_b != null)
                    m_Fix_Subscribe_b.Call(new object[] { this, func });
                feedDelegator_b = ((Del_b)func).Invoke;
            }

            private static LuaFunction m_Hook_Play_1;
            private static LuaFunction m_Fix_Play_1;
            /// <summary>
            /// Delivers at most one entry per call. If the entry under index has a time &lt;= the
            /// given time, it goes to the delegate for its type and the cursor moves on. Example:
            /// entries at 0.10 and 0.12 with a call at 0.15 deliver only the first, and the second
            /// goes out on the next call. An entry with no matching subscriber is still consumed.
            /// </summary>
            public void Play(float time)
            {
                if (m_Hook_Play_1 != null)
                {
                    m_Hook_Play_1.Call(new object[] { this, time });
                    return;
                }
                if (m_Fix_Play_1 != null)
                    m_Fix_Play_1.Call(new object[] { this, time });
                // Once past the end, nothing more plays until the cursor is set back.
                if (index >= list.Count)
                    return;
                var v = list[index];
                if (v.time <= time)
                {
                    if (v.data_type)
                    {
                        if (feedDelegator_v!= null)
                            feedDelegator_v(new Vec3(v.data_x, v.data_y, v.data_z));
                    }
                    else
                    {
                        if (feedDelegator_b != null)
                            feedDelegator_b(v.data_bool);
                    }
                    index++;
                }
            }

            /// <summary>
            /// Rewinds the stream and also drops both subscribers, so feeds must subscribe again
            /// after anything that calls this, such as Save.
            /// </summary>
            public void Reset()
            {
                SetIndex(0);
                feedDelegator_v = null;
                feedDelegator_b = null;
            }

            /// <summary>
            /// No range check here. A value at or beyond list.Count makes Play return at once.
            /// </summary>
            public void SetIndex(int _index)
            {
                index = _index;
            }
        }

        /// <summary>
        /// Limits the BinaryFormatter in Load(string) to the record's own types: the record
        /// classes, Vec3, and the list, array, dictionary, key-value and string comparer types that
        /// the dictionary serializes with.
        /// </summary>
        sealed class TrainingRecordBinder : SerializationBinder
        {
            static readonly HashSet<Type> allowedTypes = new HashSet<Type>
            {
                typeof(TrainingRecord),
                typeof(RecordDataList),
                typeof(RecordDataList.Data),
                typeof(RecordDataList.Data[]),
                typeof(List<RecordDataList.Data>),
                typeof(Dictionary<string, RecordDataList>),
                typeof(KeyValuePair<string, RecordDataList>),
                typeof(KeyValuePair<string, RecordDataList>[]),
                typeof(Vec3),
                EqualityComparer<string>.Default.GetType(),
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the type from its name joined to the assembly name. A name that does
                // not resolve or is not in allowedTypes raises SerializationException, which
                // aborts Deserialize.
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                if (type == null || !allowedTypes.Contains(type))
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }
        }

        /// <summary>
        /// Current record. Clear and Load(CharacterBehaviour.ID) swap in a new instance, and a
        /// successful Load(string) assigns the deserialized one. Subscriptions made on the old
        /// instance's streams do not apply to its replacement.
        /// </summary>
        private TrainingRecord file = new TrainingRecord();
        public float time { get { return _time; } }
        /// <summary>
        /// Seconds since the last switch into Record or Play, advanced only by Update. Record
        /// stamps entries with it, and playback compares entry times against it.
        /// </summary>
        float _time;
        bool loop;
        Action loopEndFunc;
        private static LuaFunction m_Hook_SetLoop;
        private static LuaFunction m_Fix_SetLoop;
        /// <summary>
        /// Update calls action on every Play frame where loop is on and the clock is past a
        /// positive duration. Nothing here rewinds the clock, so the call repeats each frame until
        /// the mode changes.
        /// </summary>
        public void SetLoop(bool value, Action action)
        {
            if (m_Hook_SetLoop != null)
            {
                m_Hook_SetLoop.Call(new object[] { this, value, action });
                return;
            }
            if (m_Fix_SetLoop != null)
                m_Fix_SetLoop.Call(new object[] { this, value, action });
            loop = value;
            loopEndFunc = action;
        }

        Mode _mode;
        public Mode mode
        {
            get { return _mode; }
            // Switching to Record or Play restarts the clock at 0 and rewinds every stream. Record
            // does not empty existing streams, so newly recorded entries are appended after any
            // already there.
            set
            {
                switch (value)
                {
                    case Mode.None:
                        Clear();
                        break;
                    case Mode.Record:
                    case Mode.Play:
                        _time = 0f;
                        foreach (var v in file.streams)
                        {
                            v.Value.SetIndex(0);
                        }
                        break;
                    case Mode.Stop:
                        // Duration is taken from the clock only while it is still 0, so a record
                        // that already has one, such as a loaded record, keeps it. Example:
                        // stopping after 4.2 s of fresh recording sets the duration to 4.2.
                        if (file.duration == 0)
                            file.duration = _time;
                        break;
                }
                _mode = value;
            }
        }

        /// <summary>
        /// Ignored unless the mode is Record. type true stores value as a Vec3 and false as a bool,
        /// and the first value for a key creates its stream. Example: Record("AI", true) at clock
        /// 1.3 appends a bool entry with time 1.3 to stream AI.
        /// </summary>
        public void Record(string key, System.Object value, bool type = false)
        {
            if (_mode != Mode.Record)
                return;
            RecordDataList.Data data = new RecordDataList.Data(_time, value, type);
            if (!file.streams.ContainsKey(key))
            {
                RecordDataList record = new RecordDataList();
                file.streams.Add(key, record);
            }
            file.streams[key].Add(data);
        }

        private static LuaFunction m_Hook_Load;
        private static LuaFunction m_Fix_Load;
        /// <summary>
        /// Reads a binary-serialized TrainingRecord through TrainingRecordBinder and, unlike the
        /// XML overload, leaves the mode unchanged. Any exception, such as a missing file or a
        /// rejected type, is caught and ignored, so the previous record stays in place. Content of
        /// another type makes the as-cast set file to null.
        /// </summary>
        public void Load(string path)
        {
            if (m_Hook_Load != null)
            {
                m_Hook_Load.Call(new object[] { this, path });
                return;
            }
            if (m_Fix_Load != null)
                m_Fix_Load.Call(new object[] { this, path });
            try
            {
                BinaryFormatter binary = new BinaryFormatter();
                binary.Binder = new TrainingRecordBinder();
                FileStream stream = File.Open(path, FileMode.Open);
                file = binary.Deserialize(stream) as TrainingRecord;
                stream.Close();
            }
            catch (Exception all)
            {
            }
        }

        /// <summary>
        /// read file from assets/
        /// </summary>
        public TrainingRecord Load(CharacterBehaviour.ID id)
        {
            // Reads the XML layout Save writes, from an asset path built from the ID; for example,
            // Drivein gives .../TrainingRecord/Drivein.xml. The record is replaced by an empty one
            // before parsing, so a failure part-way leaves it partly filled and returns null.
            try
            {
                file = new TrainingRecord();
                string path = string.Format("Assets/FBGame/Res/TrainingRecord/{0}.xml", id.ToString());
                TextAsset text = AssetBundleLoader.LoadAsset<TextAsset>(path);
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while the text is
                // parsed.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(text.ToString());
                // The root element carries the start placement and duration as attributes. Each
                // child is a streams element keyed by its Key attribute, and its data children are
                // the entries.
                XmlElement root = xmlDoc["characterStart"];
                {
                    // Convert.ToSingle uses the invariant culture, the same one Save's ToString()
                    // writes with.
                    var x = System.Convert.ToSingle(root.GetAttribute("characterStartPosition_X"), CultureInfo.InvariantCulture);
                    var y = System.Convert.ToSingle(root.GetAttribute("characterStartPosition_Y"), CultureInfo.InvariantCulture);
                    var z = System.Convert.ToSingle(root.GetAttribute("characterStartPosition_Z"), CultureInfo.InvariantCulture);
                    file.characterStartPosition = new Vec3(x, y, z);
                    file.characterStartYaw = System.Convert.ToSingle(root.GetAttribute("characterStartYaw"), CultureInfo.InvariantCulture);

                    x = System.Convert.ToSingle(root.GetAttribute("ballPosition_X"), CultureInfo.InvariantCulture);
                    y = System.Convert.ToSingle(root.GetAttribute("ballPosition_Y"), CultureInfo.InvariantCulture);
                    z = System.Convert.ToSingle(root.GetAttribute("ballPosition_Z"), CultureInfo.InvariantCulture);
                    file.ballPosition = new Vec3(x, y, z);

                    file.duration = System.Convert.ToSingle(root.GetAttribute("duration"), CultureInfo.InvariantCulture);
                }
                // The foreach casts every child to XmlElement, so a comment node here throws and
                // the whole load returns null.
                foreach (XmlElement stream in root.ChildNodes)
                {
                    string key = stream.GetAttribute("Key");
                    foreach (XmlElement dataXml in stream.ChildNodes)
                    {
                        // Reads back the True/False text that bool.ToString writes in Save.
                        bool type = System.Convert.ToBoolean(dataXml.GetAttribute("type"));
                        bool data_bool = System.Convert.ToBoolean(dataXml.GetAttribute("bool"));
                        float x = System.Convert.ToSingle(dataXml.GetAttribute("data_x"), CultureInfo.InvariantCulture);
                        float y = System.Convert.ToSingle(dataXml.GetAttribute("data_y"), CultureInfo.InvariantCulture);
                        float z = System.Convert.ToSingle(dataXml.GetAttribute("data_z"), CultureInfo.InvariantCulture);
                        float t = System.Convert.ToSingle(dataXml.GetAttribute("time"), CultureInfo.InvariantCulture);
                        // A boxed value is rebuilt so the Data constructor applies the same
                        // vector-or-bool choice as Record.
                        object data;
                        if (type)
                            data = new Vec3(x, y, z);
                        else
                            data = data_bool;
                        RecordDataList.Data record = new RecordDataList.Data(t, data, type);
                        if (!file.streams.ContainsKey(key))
                        {
                            RecordDataList data_stream = new RecordDataList();
                            file.streams.Add(key, data_stream);
                        }
                        file.streams[key].Add(record);
                    }
                }
                // Stop keeps a non-zero loaded duration. A duration of 0 is replaced by the
                // current clock.
                mode = Mode.Stop;
                return file;
            }
            catch (Exception all)
            {
            }

            return null;
        }

        private static LuaFunction m_Hook_Save;
        private static LuaFunction m_Fix_Save;
        /// <summary>
        /// Stores the given start placement in the record, rewinds every stream and clears its
        /// subscribers, then writes the whole record as XML. Floats are written in the invariant
        /// culture, which Load parses them back with. Exceptions while building or writing are
        /// caught and ignored, and by then the in-memory record has already been updated.
        /// </summary>
        public void Save(string path, Vec3 characterStartPosition,
            float characterStartYaw, Vec3 ballStartPosition)
        {
            if (m_Hook_Save != null)
            {
                m_Hook_Save.Call(new object[] { this, path, characterStartPosition, characterStartYaw, ballStartPosition });
                return;
            }
            if (m_Fix_Save != null)
                m_Fix_Save.Call(new object[] { this, path, characterStartPosition, characterStartYaw, ballStartPosition });
            file.characterStartPosition = characterStartPosition;
            file.characterStartYaw = characterStartYaw;
            file.ballPosition = ballStartPosition;

            //reset lists
            foreach (var v in file.streams)
            {
                v.Value.Reset();
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                XmlElement root = xmlDoc.CreateElement("characterStart");
                root.SetAttribute("characterStartPosition_X", file.characterStartPosition.x.ToString(CultureInfo.InvariantCulture));
                root.SetAttribute("characterStartPosition_Y", file.characterStartPosition.y.ToString(CultureInfo.InvariantCulture));
                root.SetAttribute("characterStartPosition_Z", file.characterStartPosition.z.ToString(CultureInfo.InvariantCulture));
                root.SetAttribute("characterStartYaw", file.characterStartYaw.ToString(CultureInfo.InvariantCulture));

                root.SetAttribute("ballPosition_X", file.ballPosition.x.ToString(CultureInfo.InvariantCulture));
                root.SetAttribute("ballPosition_Y", file.ballPosition.y.ToString(CultureInfo.InvariantCulture));
                root.SetAttribute("ballPosition_Z", file.ballPosition.z.ToString(CultureInfo.InvariantCulture));

                root.SetAttribute("duration", file.duration.ToString(CultureInfo.InvariantCulture));
                xmlDoc.AppendChild(root);

                foreach (var stream in file.streams)
                {
                    // Element and attribute names must stay in step with
                    // Load(CharacterBehaviour.ID), which looks them up by the same strings.
                    XmlElement element = xmlDoc.CreateElement("streams");
                    element.SetAttribute("Key", stream.Key);
                    foreach (var data in stream.Value.list)
                    {
                        XmlElement dataXml = xmlDoc.CreateElement("data");
                        dataXml.SetAttribute("type", data.data_type.ToString());
                        dataXml.SetAttribute("bool", data.data_bool.ToString());
                        dataXml.SetAttribute("data_x", data.data_x.ToString(CultureInfo.InvariantCulture));
                        dataXml.SetAttribute("data_y", data.data_y.ToString(CultureInfo.InvariantCulture));
                        dataXml.SetAttribute("data_z", data.data_z.ToString(CultureInfo.InvariantCulture));
                        dataXml.SetAttribute("time", data.time.ToString(CultureInfo.InvariantCulture));
                        element.AppendChild(dataXml);

                    }
                    root.AppendChild(element);
                }
                // XmlDocument.Save overwrites any existing file at path.
                xmlDoc.Save(path);
            }
            catch (Exception all)
            {
            }
        }

        private static LuaFunction m_Hook_Clear;
        private static LuaFunction m_Fix_Clear;
        /// <summary>
        /// Reached from the mode setter when switching to None. It discards all streams and the
        /// start data.
        /// </summary>
        void Clear()
        {
            if (m_Hook_Clear != null)
            {
                m_Hook_Clear.Call(new object[] { this });
                return;
            }
            if (m_Fix_Clear != null)
                m_Fix_Clear.Call(new object[] { this });
            file = new TrainingRecord();
        }

        /// <summary>
        /// Unknown keys are ignored, so subscribe only after loading or recording has created the
        /// stream; otherwise nothing is fed.
        /// </summary>
        public void Subscribe_v(string key, RecordDataList.Del_v feedFunc)
        {
            if (!file.streams.ContainsKey(key))
                return;

            file.streams[key].Subscribe_v(feedFunc);
        }

        public void Subscribe_b(string key, RecordDataList.Del_b feedFunc)
        {
            if (!file.streams.ContainsKey(key))
                return;

            file.streams[key].Subscribe_b(feedFunc);
        }

        private static LuaFunction m_Hook_Update;
        private static LuaFunction m_Fix_Update;
        /// <summary>
        /// Unity calls this once per frame. The clock grows by Time.deltaTime in Record and Play,
        /// and only Play feeds the streams and checks for the loop end.
        /// </summary>
        void Update()
        {
            if (m_Hook_Update != null)
            {
                m_Hook_Update.Call(new object[] { this });
                return;
            }
            if (m_Fix_Update != null)
                m_Fix_Update.Call(new object[] { this });
            switch (_mode)
            {
                case Mode.None:
                    break;
                case Mode.Record:
                    _time += Time.deltaTime;
                    break;
                case Mode.Play:
                    _time += Time.deltaTime;
                    Play(file.streams, _time);
                    // Checked after feeding, so entries up to this frame's time are delivered
                    // before loopEndFunc runs. Example: with duration 5 and frames ending at 4.98
                    // and 5.01, it is first called on the second frame.
                    if (loop && file.duration > 0 && _time > file.duration)
                        loopEndFunc();
                    break;
            }
        }

        /// <summary>
        /// Each stream moves by at most one entry per frame, independently of the others.
        /// </summary>
        static void Play(Dictionary<string, RecordDataList> file, float time)
        {
            foreach (var stream in file)
            {
                stream.Value.Play(time);
            }
        }
    }

}
