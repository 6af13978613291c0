/*
 * Carries a channel number and an optional result flag as a protobuf-net message. Setters raise
 * PropertyChanged, and the copy helpers go through Copy(from, to).
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name=@"SubscribeChannel")]
    public class SubscribeChannel : IExtensible, INotifyPropertyChanged
	{
        private uint _channel;
        [ProtoMember(1, IsRequired = true, Name=@"channel", DataFormat = DataFormat.TwosComplement)]
        public uint channel
        {
            get { return _channel; }
            set { _channel = value;
                OnPropertyChanged("channel");
            }
        }

        private bool _result;
        /// <summary>
        /// Optional with default false, so false is omitted: channel 2 with result false encodes as
        /// 0x08 0x02, while result true appends 0x10 0x01. A reader cannot tell an explicit false
        /// from an absent field.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool result
        {
            get { return _result; }
            set { _result = value;
                OnPropertyChanged("result");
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
        /// Copies both fields through the setters, channel first; `to` keeps its own extension data
        /// and handlers.
        /// </summary>
        public static void Copy(SubscribeChannel from, SubscribeChannel to)
        {
            to.channel = from.channel;
            to.result = from.result;
        }
        /// <summary>
        /// A null `from` throws NullReferenceException when its channel is read, after the new
        /// instance has already been created.
        /// </summary>
        public static SubscribeChannel Copy(SubscribeChannel from)
        {
            SubscribeChannel to = new SubscribeChannel();
            Copy(from, to);
            return to;
        }
        public SubscribeChannel Clone()
        {
            return Copy(this);
        }
        public void CopyTo(SubscribeChannel to) { Copy(this, to); }
        public void CopyFrom(SubscribeChannel from) { Copy(from, this); }
    }
}// namespace FB
