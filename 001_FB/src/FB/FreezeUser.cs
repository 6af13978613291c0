/*
 * Pairs a charId with a freezing flag as a protobuf-net message. Setters raise PropertyChanged,
 * and every copy helper goes through Copy(from, to).
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name=@"FreezeUser")]
    public class FreezeUser : IExtensible, INotifyPropertyChanged
	{
        private uint _charId;
        [ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = DataFormat.TwosComplement)]
        public uint charId
        {
            get { return _charId; }
            set { _charId = value;
                OnPropertyChanged("charId");
            }
        }

        private bool _freezing;
        /// <summary>
        /// Required, so false is still written. A message with charId 5 and freezing false encodes
        /// as 0x08 0x05 0x10 0x00, four bytes in all.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"freezing", DataFormat = DataFormat.Default)]
        public bool freezing
        {
            get { return _freezing; }
            set { _freezing = value;
                OnPropertyChanged("freezing");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Implementation of IExtensible
        private IExtension extensionObject;
        /// <summary>
        /// Unknown fields read during deserialization are kept here; the store is created the first
        /// time it is requested with createIfMissing set.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion

        /// <summary>
        /// Both fields are value types, so the target ends up independent of the source. Each
        /// assignment raises PropertyChanged on `to`, charId first, and a null argument throws.
        /// </summary>
        public static void Copy(FreezeUser from, FreezeUser to)
        {
            to.charId = from.charId;
            to.freezing = from.freezing;
        }
        public static FreezeUser Copy(FreezeUser from)
        {
            FreezeUser to = new FreezeUser();
            Copy(from, to);
            return to;
        }
        public FreezeUser Clone()
        {
            return Copy(this);
        }
        public void CopyTo(FreezeUser to) { Copy(this, to); }
        public void CopyFrom(FreezeUser from) { Copy(from, this); }
    }
}// namespace FB
