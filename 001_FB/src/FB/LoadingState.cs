/*
 * Describes one character's loading entry: model, charID, type, nickName and a progress value, all
 * required protobuf-net fields at tags 1 to 5. Every setter raises PropertyChanged, so subscribers
 * hear each progress update. Copy(from, to) assigns all five fields in declaration order and is
 * shared by Copy(from), Clone, CopyTo and CopyFrom.
 */
using System;
using System.Runtime.ConstrainedExecution;
using ProtoBuf;
using System.ComponentModel;
namespace FB
{
    [global::System.Serializable, ProtoContract(Name = @"LoadingState")]
    public class LoadingState : IExtensible, INotifyPropertyChanged
        {
            private uint _model;
    [ProtoMember(1, IsRequired = true, Name=@"model", DataFormat = DataFormat.TwosComplement)]
            public uint model
            {
                get { return _model; }
                set { _model = value;
                    this.OnPropertyChanged("model");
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

            private CharacterType _type;
    [ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
            public CharacterType type
            {
                get { return _type; }
                set { _type = value;
                    this.OnPropertyChanged("type");
                }
            }

            private string _nickName;
    /// <summary>
    /// nickName is required at tag 4. Copy shares the string reference, which is enough because
    /// strings cannot change.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name=@"nickName", DataFormat = DataFormat.Default)]
            public string nickName
            {
                get { return _nickName; }
                set { _nickName = value;
                    this.OnPropertyChanged("nickName");
                }
            }

            private uint _progress;
    /// <summary>
    /// progress has no range limit in this class; whatever uint is set is serialized and copied as
    /// is.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name=@"progress", DataFormat = DataFormat.TwosComplement)]
            public uint progress
            {
                get { return _progress; }
                set { _progress = value;
                    this.OnPropertyChanged("progress");
                }
            }

        /// <summary>
        /// Fires on every set, including one that stores the same value. A Copy onto an equal
        /// instance therefore still raises five events.
        /// </summary>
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
        /// Every field here is a value or a string, so plain assignment yields an independent copy
        /// without any Clone calls.
        /// </summary>
        public static void Copy(LoadingState from, LoadingState to)
        {
            to.model = from.model;
            to.charID = from.charID;
            to.type = from.type;
            to.nickName = from.nickName;
            to.progress = from.progress;
        }

        public static LoadingState Copy(LoadingState from)
        {
            LoadingState info = new LoadingState();
            Copy(from, info);
            return info;
        }

        public LoadingState Clone()
        {
            return Copy(this);
        }

        public void CopyTo(LoadingState to)
        {
            Copy(this, to);
        }

        public void CopyFrom(LoadingState from)
        {
            Copy(from, this);
        }
    }
}
