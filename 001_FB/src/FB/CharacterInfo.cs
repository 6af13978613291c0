/*
 * Describes one character for the wire: identity, model, team, placement, AI and stat blocks, and
 * several id lists, serialized by protobuf-net under tags 1 to 25. Scalar and reference properties
 * raise PropertyChanged through OnPropertyChanged on each set. The list properties are get-only
 * and filled in place, so protobuf-net and Copy add to the existing lists rather than replacing
 * them. Copy(from, to) is the one routine that moves data; Copy(from), Clone, CopyTo and CopyFrom
 * just pick the source and target for it. Unknown wire fields sit in extensionObject, which no
 * copy path touches.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
namespace FB
{
    [global::System.Serializable, ProtoContract(Name = @"CharacterInfo")]
    public class CharacterInfo : IExtensible, INotifyPropertyChanged
        {
            private uint _uid;
    /// <summary>
    /// Tags 1 to 14 are marked IsRequired, so protobuf-net writes them even at their default
    /// values, including zero uids and levels.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = DataFormat.TwosComplement)]
            public uint uid
            {
                get { return _uid; }
                set { _uid = value;
                    this.OnPropertyChanged("uid");
                }
            }

            private uint _charID;
    [ProtoMember(2, IsRequired = true, Name=@"charID", DataFormat = DataFormat.TwosComplement)]
            public uint charID
            {
                get { return _charID; }
                set { _charID = value;
                    this.OnPropertyChanged("charID");
                }
            }

            private uint _model;
    [ProtoMember(3, IsRequired = true, Name=@"model", DataFormat = DataFormat.TwosComplement)]
            public uint model
            {
                get { return _model; }
                set { _model = value;
                    this.OnPropertyChanged("model");
                }
            }

            private CharacterConnectLevel _connectlevel;
    [ProtoMember(4, IsRequired = true, Name=@"connectlevel", DataFormat = DataFormat.TwosComplement)]
            public CharacterConnectLevel connectlevel
            {
                get { return _connectlevel; }
                set { _connectlevel = value;
                    this.OnPropertyChanged("connectlevel");
                }
            }

            private uint _level;
    [ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
            public uint level
            {
                get { return _level; }
                set { _level = value;
                    this.OnPropertyChanged("level");
                }
            }

            private uint _height;
    [ProtoMember(6, IsRequired = true, Name=@"height", DataFormat = DataFormat.TwosComplement)]
            public uint height
            {
                get { return _height; }
                set { _height = value;
                    this.OnPropertyChanged("height");
                }
            }

            private string _nickName;
    /// <summary>
    /// nickName is a string. Copy shares the reference, which is enough because strings are
    /// immutable.
    /// </summary>
    [ProtoMember(7, IsRequired = true, Name=@"nickName", DataFormat = DataFormat.Default)]
            public string nickName
            {
                get { return _nickName; }
                set { _nickName = value;
                    this.OnPropertyChanged("nickName");
                }
            }

            private CharacterType _type;
    [ProtoMember(8, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
            public CharacterType type
            {
                get { return _type; }
                set { _type = value;
                    this.OnPropertyChanged("type");
                }
            }

            private uint _team;
    [ProtoMember(9, IsRequired = true, Name=@"team", DataFormat = DataFormat.TwosComplement)]
            public uint team
            {
                get { return _team; }
                set { _team = value;
                    this.OnPropertyChanged("team");
                }
            }

            private Vec3 _position;
    /// <summary>
    /// position, aiprob and stat are nested messages held by reference. Reading the property gives
    /// the live object, so changing its members does not raise PropertyChanged on this instance.
    /// </summary>
    [ProtoMember(10, IsRequired = true, Name=@"position", DataFormat = DataFormat.Default)]
            public Vec3 position
            {
                get { return _position; }
                set { _position = value;
                    this.OnPropertyChanged("position");
                }
            }

            private float _yaw;
    /// <summary>
    /// DataFormat.FixedSize writes yaw as a 32-bit float on the wire.
    /// </summary>
    [ProtoMember(11, IsRequired = true, Name=@"yaw", DataFormat = DataFormat.FixedSize)]
            public float yaw
            {
                get { return _yaw; }
                set { _yaw = value;
                    this.OnPropertyChanged("yaw");
                }
            }

            private AIProb _aiprob;
    [ProtoMember(12, IsRequired = true, Name=@"aiprob", DataFormat = DataFormat.Default)]
            public AIProb aiprob
            {
                get { return _aiprob; }
                set { _aiprob = value;
                    this.OnPropertyChanged("aiprob");
                }
            }

            private StatData _stat;
    [ProtoMember(13, IsRequired = true, Name=@"stat", DataFormat = DataFormat.Default)]
            public StatData stat
            {
                get { return _stat; }
                set { _stat = value;
                    this.OnPropertyChanged("stat");
                }
            }

            private uint _mentoid;
    [ProtoMember(14, IsRequired = true, Name=@"mentoid", DataFormat = DataFormat.TwosComplement)]
            public uint mentoid
            {
                get { return _mentoid; }
                set { _mentoid = value;
                    this.OnPropertyChanged("mentoid");
                }
            }

            /// <summary>
            /// Repeated fields have no IsRequired flag, and an empty list writes nothing. On
            /// reading, protobuf-net appends each element to this readonly list instead of
            /// assigning a new one. Deserializing into an instance that already holds entries
            /// therefore keeps the old entries as well.
            /// </summary>
            private readonly List<uint> _skills = new List<uint>();
    [ProtoMember(15, Name=@"skills", DataFormat = DataFormat.TwosComplement)]
            public List<uint> skills
            {
                get { return _skills; }
            }

            private readonly List<SkillInfo> _skillinfos = new List<SkillInfo>();
    [ProtoMember(16, Name=@"skillinfos", DataFormat = DataFormat.Default)]
            public List<SkillInfo> skillinfos
            {
                get { return _skillinfos; }
            }

            private readonly List<runeInfo> _runeinfos = new List<runeInfo>();
    [ProtoMember(17, Name=@"runeinfos", DataFormat = DataFormat.Default)]
            public List<runeInfo> runeinfos
            {
                get { return _runeinfos; }
            }

            private readonly List<uint> _feverStyles = new List<uint>();
    [ProtoMember(18, Name=@"feverStyles", DataFormat = DataFormat.TwosComplement)]
            public List<uint> feverStyles
            {
                get { return _feverStyles; }
            }

            private readonly List<uint> _passives = new List<uint>();
    [ProtoMember(19, Name=@"passives", DataFormat = DataFormat.TwosComplement)]
            public List<uint> passives
            {
                get { return _passives; }
            }

            private readonly List<uint> _items = new List<uint>();
    [ProtoMember(20, Name=@"items", DataFormat = DataFormat.TwosComplement)]
            public List<uint> items
            {
                get { return _items; }
            }

            private uint _temp_uid;
    /// <summary>
    /// Tags 21 to 24 are optional with a DefaultValue of zero. protobuf-net skips writing them when
    /// they are zero, and a reader that finds them absent leaves them at zero.
    /// </summary>
    [ProtoMember(21, IsRequired = false, Name=@"temp_uid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
            public uint temp_uid
            {
                get { return _temp_uid; }
                set { _temp_uid = value;
                    this.OnPropertyChanged("temp_uid");
                }
            }

            private uint _hard;
    [ProtoMember(22, IsRequired = false, Name=@"hard", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
            public uint hard
            {
                get { return _hard; }
                set { _hard = value;
                    this.OnPropertyChanged("hard");
                }
            }

            private uint _characterID;
    [ProtoMember(23, IsRequired = false, Name=@"characterID", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
            public uint characterID
            {
                get { return _characterID; }
                set { _characterID = value;
                    this.OnPropertyChanged("characterID");
                }
            }

            private uint _team_trophy;
    [ProtoMember(24, IsRequired = false, Name=@"team_trophy", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(uint))]
            public uint team_trophy
            {
                get { return _team_trophy; }
                set { _team_trophy = value;
                    this.OnPropertyChanged("team_trophy");
                }
            }

            private readonly List<uint> _drug_list = new List<uint>();
    /// <summary>
    /// drug_list follows the same append-on-read rule as the other lists.
    /// </summary>
    [ProtoMember(25, Name=@"drug_list", DataFormat = DataFormat.TwosComplement)]
            public List<uint> drug_list
            {
                get { return _drug_list; }
            }

        /// <summary>
        /// Raised synchronously from every setter, even when the new value equals the old one.
        /// Get-only list properties never raise it, and neither do Clear or AddRange in Copy.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        { if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Explicit interface member that protobuf-net uses to store fields whose tags this class
        /// does not declare. It creates the holder on demand when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        /// <summary>
        /// Deep copy of from into to, raising one change notification per scalar field on to. Lists
        /// are cleared first, so copying into an instance that already has entries replaces them.
        /// Copying an instance onto itself changes nothing.
        /// </summary>
        public static void Copy(CharacterInfo from, CharacterInfo to)
        {
            // The guard matters because the lists are cleared before they are refilled. With from
            // and to the same object, skills.Clear() would empty the source before AddRange reads
            // it, and every list would come out empty.
            if (ReferenceEquals(from, to))
            {
                return;
            }
            // Scalars go through the public setters in this order, so subscribers on to are
            // notified whether or not each value actually changed.
            to.uid = from.uid;
            to.charID = from.charID;
            to.model = from.model;
            to.connectlevel = from.connectlevel;
            to.level = from.level;
            to.height = from.height;
            to.nickName = from.nickName;
            to.type = from.type;
            to.team = from.team;
            // A null source position leaves to.position as it was, so copying into a reused
            // instance keeps its earlier position. The same holds for aiprob and stat below. For a
            // fresh target from Copy(from), the field simply stays null.
            if(from.position != null)
            {
                // The Clone result is assigned rather than from.position itself, so the two
                // instances do not hold the same Vec3 reference.
                to.position = from.position.Clone();
            }
            to.yaw = from.yaw;
            if(from.aiprob != null)
            {
                to.aiprob = from.aiprob.Clone();
            }
            if(from.stat != null)
            {
                to.stat = from.stat.Clone();
            }
            to.mentoid = from.mentoid;
            // uint lists copy by value with AddRange. For example, from.skills {3, 7} copied over
            // to.skills {9} leaves to.skills as {3, 7}.
            to.skills.Clear();
            to.skills.AddRange(from.skills);
            // Each element is cloned so the two lists share no objects. A null element throws
            // here.
            to.skillinfos.Clear();
            for(int i = 0; i < from.skillinfos.Count; ++i)
            {
                to.skillinfos.Add(from.skillinfos[i].Clone());
            }
            // runeinfos is rebuilt the same way as skillinfos, one Clone per element. A null entry
            // here aborts Copy after the earlier scalars and lists on to have already been
            // overwritten.
            to.runeinfos.Clear();
            for(int i = 0; i < from.runeinfos.Count; ++i)
            {
                to.runeinfos.Add(from.runeinfos[i].Clone());
            }
            to.feverStyles.Clear();
            to.feverStyles.AddRange(from.feverStyles);
            to.passives.Clear();
            to.passives.AddRange(from.passives);
            to.items.Clear();
            to.items.AddRange(from.items);
            // The optional fields are copied unconditionally, zero included.
            to.temp_uid = from.temp_uid;
            to.hard = from.hard;
            to.characterID = from.characterID;
            to.team_trophy = from.team_trophy;
            to.drug_list.Clear();
            to.drug_list.AddRange(from.drug_list);
        }

        /// <summary>
        /// Builds a new CharacterInfo and fills it. A null from throws as soon as Copy reads its
        /// first field.
        /// </summary>
        public static CharacterInfo Copy(CharacterInfo from)
        {
            CharacterInfo info = new CharacterInfo();
            Copy(from, info);
            return info;
        }

        /// <summary>
        /// Clone, CopyTo and CopyFrom differ only in which side is this. All of them share Copy's
        /// self-copy guard and its null-element behavior.
        /// </summary>
        public CharacterInfo Clone()
        {
            return Copy(this);
        }

        public void CopyTo(CharacterInfo to)
        {
            Copy(this, to);
        }

        public void CopyFrom(CharacterInfo from)
        {
            Copy(from, this);
        }
    }
}
