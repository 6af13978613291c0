/*
 * Defines a protobuf-net message with a time value, a character id and a gauge value as required
 * fields, plus an optional ActionGage. Each setter raises PropertyChanged. The two-argument Copy
 * copies all four fields, and Clone, CopyTo and CopyFrom reuse it.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FeverGagePacket")]
    public class FeverGagePacket : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// time and Gage are floats written as fixed 4-byte values, and CharID is a varint.
        /// </summary>
        private float _time;
        private uint _CharID;
        private float _Gage;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set { _time = value; OnPropertyChanged("time"); }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint CharID
        {
            get { return _CharID; }
            set { _CharID = value; OnPropertyChanged("CharID"); }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Gage", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float Gage
        {
            get { return _Gage; }
            set { _Gage = value; OnPropertyChanged("Gage"); }
        }
        /// <summary>
        /// Field 4 is optional with a default of 0, so protobuf-net leaves it off the wire when it
        /// equals 0. A sender that sets 0f and one that never sets it therefore produce the same
        /// bytes.
        /// </summary>
        private float _ActionGage;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ActionGage", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float ActionGage
        {
            get { return _ActionGage; }
            set { _ActionGage = value; OnPropertyChanged("ActionGage"); }
        }
        #region INotifyPropertyChanged Members

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Copies ActionGage unconditionally, so a nonzero ActionGage on the target is overwritten
        /// even when the source holds the default 0.
        /// </summary>
        public static void Copy(FeverGagePacket from, FeverGagePacket to)
        {
            to.time = from.time;
            to.CharID = from.CharID;
            to.Gage = from.Gage;
            to.ActionGage = from.ActionGage;
        }

        /// <summary>
        /// The new packet has ActionGage 0 before Copy runs, and then takes the source value.
        /// </summary>
        public static FeverGagePacket Copy(FeverGagePacket from)
        {
            FeverGagePacket cloned = new FeverGagePacket();
            Copy(from, cloned);
            return cloned;
        }

        public FeverGagePacket Clone()
        {
            return Copy(this);
        }

        public void CopyTo(FeverGagePacket to)
        {
            Copy(this, to);
        }

        public void CopyFrom(FeverGagePacket from)
        {
            Copy(from, this);
        }
    }
}
