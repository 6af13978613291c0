/*
 * Defines a protobuf-net message pairing a character id with a start point and a target point,
 * each given as x and z floats. All five fields are required and are written even when zero. The
 * floats use protobuf's fixed 4-byte encoding and the id uses a varint. Copy assigns every field
 * through its setter, and Clone, CopyTo and CopyFrom all route through it.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Debug_PositionPacket")]
    public class Debug_PositionPacket : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Backing fields are grouped here. Each one is read and written only through the property
        /// of the same name below, which raises PropertyChanged on every set.
        /// </summary>
        private uint _CharID;
        private float _StartPosx;
        private float _StartPosz;
        private float _TarGetPosx;
        private float _TarGetPosz;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint CharID
        {
            get { return _CharID; }
            set { _CharID = value; OnPropertyChanged("CharID"); }
        }
        /// <summary>
        /// FixedSize encodes the float as 4 bytes whatever its value, so 0.5f and 1000f take the
        /// same space.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"StartPosx", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float StartPosx
        {
            get { return _StartPosx; }
            set { _StartPosx = value; OnPropertyChanged("StartPosx"); }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"StartPosz", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float StartPosz
        {
            get { return _StartPosz; }
            set { _StartPosz = value; OnPropertyChanged("StartPosz"); }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TarGetPosx", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TarGetPosx
        {
            get { return _TarGetPosx; }
            set { _TarGetPosx = value; OnPropertyChanged("TarGetPosx"); }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"TarGetPosz", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float TarGetPosz
        {
            get { return _TarGetPosz; }
            set { _TarGetPosz = value; OnPropertyChanged("TarGetPosz"); }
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
        /// <summary>
        /// Copy leaves this untouched, so unknown fields received with the source are not carried
        /// into clones.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Raises five PropertyChanged events on the target, in the order CharID, StartPosx,
        /// StartPosz, TarGetPosx, TarGetPosz. Copying onto itself reassigns each field its own
        /// value, yet still raises all five events.
        /// </summary>
        public static void Copy(Debug_PositionPacket from, Debug_PositionPacket to)
        {
            to.CharID = from.CharID;
            to.StartPosx = from.StartPosx;
            to.StartPosz = from.StartPosz;
            to.TarGetPosx = from.TarGetPosx;
            to.TarGetPosz = from.TarGetPosz;
        }

        public static Debug_PositionPacket Copy(Debug_PositionPacket from)
        {
            Debug_PositionPacket cloned = new Debug_PositionPacket();
            Copy(from, cloned);
            return cloned;
        }

        public Debug_PositionPacket Clone()
        {
            return Copy(this);
        }

        public void CopyTo(Debug_PositionPacket to)
        {
            Copy(this, to);
        }

        public void CopyFrom(Debug_PositionPacket from)
        {
            Copy(from, this);
        }
    }
}
