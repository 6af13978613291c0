/*
 * Carries a clientId and a numeric reason as a protobuf-net message. Each setter raises a change
 * notification, and the copy helpers are built on Copy(from, to).
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name=@"LogOut")]
    public class LogOut : IExtensible, INotifyPropertyChanged
	{
        private uint _clientId;
        [ProtoMember(1, IsRequired = true, Name=@"clientId", DataFormat = DataFormat.TwosComplement)]
        public uint clientId
        {
            get { return _clientId; }
            set { _clientId = value;
                OnPropertyChanged("clientId");
            }
        }

        private uint _reason;
        /// <summary>
        /// Required field 2, holding reason as an unsigned varint. No specific value has a meaning
        /// in this code, so any uint round-trips unchanged.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"reason", DataFormat = DataFormat.TwosComplement)]
        public uint reason
        {
            get { return _reason; }
            set { _reason = value;
                OnPropertyChanged("reason");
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
        /// Copies clientId and then reason through the setters, so two PropertyChanged events fire
        /// on `to` in that order; a null argument throws.
        /// </summary>
        public static void Copy(LogOut from, LogOut to)
        {
            to.clientId = from.clientId;
            to.reason = from.reason;
        }
        /// <summary>
        /// Returns a new LogOut with the same two values, so later changes to either instance do
        /// not affect the other.
        /// </summary>
        public static LogOut Copy(LogOut from)
        {
            LogOut to = new LogOut();
            Copy(from, to);
            return to;
        }
        public LogOut Clone()
        {
            return Copy(this);
        }
        public void CopyTo(LogOut to) { Copy(this, to); }
        public void CopyFrom(LogOut from) { Copy(from, this); }
    }
}// namespace FB
