/*
 * Pairs a charID with a CharacterType as a protobuf-net message. Its setters raise
 * PropertyChanged, and its Copy helpers duplicate both fields into another instance. The extension
 * object keeps unknown wire fields, but Copy leaves it behind.
 */
using System;
using System.Runtime.ConstrainedExecution;
using ProtoBuf;
using System.ComponentModel;
namespace FB
{
    [global::System.Serializable, ProtoContract(Name = @"ChangeCharacterType")]
    public class ChangeCharacterType : IExtensible, INotifyPropertyChanged
        {
            private CharacterType _type;
    /// <summary>
    /// The fields use tags 2 and 3, and this message has no tag 1. The numbers, not the property
    /// names, decide how bytes map to fields, so changing either one breaks reading data written
    /// with the old number.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
            public CharacterType type
            {
                get { return _type; }
                set { _type = value;
                    this.OnPropertyChanged("type");
                }
            }

            private uint _charID;
    [ProtoMember(3, IsRequired = true, Name=@"charID", DataFormat = DataFormat.TwosComplement)]
            public uint charID
            {
                get { return _charID; }
                set { _charID = value;
                    this.OnPropertyChanged("charID");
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
        /// Assigns type before charID. A listener on to therefore sees two PropertyChanged events
        /// in that order, even when the values were already equal.
        /// </summary>
        public static void Copy(ChangeCharacterType from, ChangeCharacterType to)
        {
            to.type = from.type;
            to.charID = from.charID;
        }

        public static ChangeCharacterType Copy(ChangeCharacterType from)
        {
            ChangeCharacterType info = new ChangeCharacterType();
            Copy(from, info);
            return info;
        }

        public ChangeCharacterType Clone()
        {
            return Copy(this);
        }

        public void CopyTo(ChangeCharacterType to)
        {
            Copy(this, to);
        }

        public void CopyFrom(ChangeCharacterType from)
        {
            Copy(from, this);
        }
    }
}
