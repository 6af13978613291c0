/*
 * Wraps one unsigned peerId as a protobuf-net message, with change notification and copy helpers.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name=@"OptimalHost")]
    public class OptimalHost : IExtensible, INotifyPropertyChanged
	{
        private uint _peerId;
        /// <summary>
        /// Required field 1, so it is always written: even a peerId of 0 is sent as 0x08 0x00, and
        /// the serialized message is never empty.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"peerId", DataFormat = DataFormat.TwosComplement)]
        public uint peerId
        {
            get { return _peerId; }
            // The event fires on every assignment, including one that keeps the same value.
            set { _peerId = value;
                OnPropertyChanged("peerId");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Implementation of IExtensible
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion

        /// <summary>
        /// Assigns through the setter, so `to` raises PropertyChanged; a null argument throws.
        /// </summary>
        public static void Copy(OptimalHost from, OptimalHost to)
        {
            to.peerId = from.peerId;
        }
        public static OptimalHost Copy(OptimalHost from)
        {
            OptimalHost to = new OptimalHost();
            Copy(from, to);
            return to;
        }
        /// <summary>
        /// Returns a new instance holding the same peerId; extension data is not carried over.
        /// </summary>
        public OptimalHost Clone()
        {
            return Copy(this);
        }
        public void CopyTo(OptimalHost to) { Copy(this, to); }
        public void CopyFrom(OptimalHost from) { Copy(from, this); }
    }
}// namespace FB
