/*
 * Reports a loading progress value for the peer identified by peerID, as a protobuf-net message.
 * Both fields are required uints at tags 1 and 2, and the setters raise PropertyChanged. The
 * static Copy(from, to) does the work behind Copy(from), Clone, CopyTo and CopyFrom.
 */
using System;
using System.Runtime.ConstrainedExecution;
using ProtoBuf;
using System.ComponentModel;
namespace FB
{
    [global::System.Serializable, ProtoContract(Name = @"LoadingComplete")]
    public class LoadingComplete : IExtensible, INotifyPropertyChanged
        {
            private uint _peerID;
    [ProtoMember(1, IsRequired = true, Name=@"peerID", DataFormat = DataFormat.TwosComplement)]
            public uint peerID
            {
                get { return _peerID; }
                set { _peerID = value;
                    this.OnPropertyChanged("peerID");
                }
            }

            private uint _progress;
    /// <summary>
    /// progress is a plain uint with no range check in this class. Any value from 0 to 4294967295
    /// passes through serialization and Copy unchanged.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"progress", DataFormat = DataFormat.TwosComplement)]
            public uint progress
            {
                get { return _progress; }
                set { _progress = value;
                    this.OnPropertyChanged("progress");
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
        /// Copying an instance onto itself is harmless here because both fields are values, though
        /// each assignment still raises PropertyChanged. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static void Copy(LoadingComplete from, LoadingComplete to)
        {
            to.peerID = from.peerID;
            to.progress = from.progress;
        }

        public static LoadingComplete Copy(LoadingComplete from)
        {
            LoadingComplete info = new LoadingComplete();
            Copy(from, info);
            return info;
        }

        public LoadingComplete Clone()
        {
            return Copy(this);
        }

        public void CopyTo(LoadingComplete to)
        {
            Copy(this, to);
        }

        public void CopyFrom(LoadingComplete from)
        {
            Copy(from, this);
        }
    }
}
