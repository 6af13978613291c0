/*
 * Defines a protobuf-net message pairing a required uint packetindex with a required float
 * timeStamp, with PropertyChanged on each set and one Copy routine shared by Clone, CopyTo and
 * CopyFrom.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"SettingPacketIndex")]
    public class SettingPacketIndex : IExtensible, INotifyPropertyChanged
    {
	    private uint _packetindex;
        /// <summary>
        /// A required varint: indexes below 128 take one byte, and the field is written even when
        /// it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"packetindex", DataFormat = DataFormat.TwosComplement)]
        public uint packetindex
        {
            get { return _packetindex; }
            set { _packetindex = value; OnPropertyChanged("packetindex"); }
        }
        
        private float _timeStamp;
        /// <summary>
        /// A four-byte single-precision float keeps about seven significant digits. Near 100000 the
        /// gap between representable values is 0.0078125, so finer differences at that size are
        /// lost.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"timeStamp", DataFormat = DataFormat.FixedSize)]
        public float timeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; OnPropertyChanged("timeStamp"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
        /// <summary>
        /// Both fields are value copies. Setting packetindex first and timeStamp second raises two
        /// events on the target in that order.
        /// </summary>
        public static void Copy(SettingPacketIndex from, SettingPacketIndex to)
        {
            to.packetindex = from.packetindex;
            to.timeStamp = from.timeStamp;
        }
    
        public static SettingPacketIndex Copy(SettingPacketIndex from)
        {
            SettingPacketIndex to = new SettingPacketIndex();
            Copy(from, to);
            return to;
        }

        public SettingPacketIndex Clone() { return Copy(this); }
    
        public void CopyTo(SettingPacketIndex to) { Copy(this, to); }
    
        public void CopyFrom(SettingPacketIndex from) { Copy(from, this); }
    }

}
