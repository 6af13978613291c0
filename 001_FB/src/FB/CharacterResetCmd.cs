/*
 * Places one character, by charID, at position pos with facing yaw, as a protobuf-net message;
 * GameResetCmd carries a list of these. Setters raise PropertyChanged, and Copy duplicates the
 * three fields into another instance, cloning the Vec3.
 */
using System;
using System.Runtime.ConstrainedExecution;
using ProtoBuf;
using System.ComponentModel;
namespace FB
{
    [global::System.Serializable, ProtoContract(Name = @"CharacterResetCmd")]
    public class CharacterResetCmd : IExtensible, INotifyPropertyChanged
        {
            private uint _charID;
    [ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = DataFormat.TwosComplement)]
            public uint charID
            {
                get { return _charID; }
                set { _charID = value;
                    this.OnPropertyChanged("charID");
                }
            }

            private Vec3 _pos;
    /// <summary>
    /// pos is required on the wire and is written at tag 2 as a nested message.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = DataFormat.Default)]
            public Vec3 pos
            {
                get { return _pos; }
                set { _pos = value;
                    this.OnPropertyChanged("pos");
                }
            }

            private float _yaw;
    /// <summary>
    /// yaw is written as a fixed 32-bit float.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"yaw", DataFormat = DataFormat.FixedSize)]
            public float yaw
            {
                get { return _yaw; }
                set { _yaw = value;
                    this.OnPropertyChanged("yaw");
                }
            }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        { if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        /// <summary>
        /// If from.pos is null, to.pos keeps its prior value rather than becoming null, so a reused
        /// target can carry over an old position. Otherwise to receives a Clone, not the source's
        /// Vec3 reference. charID, pos and yaw are assigned in that order, and each assignment
        /// raises PropertyChanged.
        /// </summary>
        public static void Copy(CharacterResetCmd from, CharacterResetCmd to)
        {
            to.charID = from.charID;
            if(from.pos != null)
            {
                to.pos = from.pos.Clone();
            }
            to.yaw = from.yaw;
        }

        /// <summary>
        /// Returns a new instance. A null from throws NullReferenceException.
        /// </summary>
        public static CharacterResetCmd Copy(CharacterResetCmd from)
        {
            CharacterResetCmd info = new CharacterResetCmd();
            Copy(from, info);
            return info;
        }

        public CharacterResetCmd Clone()
        {
            return Copy(this);
        }

        public void CopyTo(CharacterResetCmd to)
        {
            Copy(this, to);
        }

        public void CopyFrom(CharacterResetCmd from)
        {
            Copy(from, this);
        }
    }
}
