/*
 * Defines a protobuf-net message whose only content is a required character id, CharID, written as
 * a varint. Setting CharID raises PropertyChanged each time. All copy helpers reduce to the
 * two-argument Copy, which assigns that id.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DriveinCoolTimePacket")]
    public class DriveinCoolTimePacket : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {

        private uint _CharID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint CharID
        {
            get { return _CharID; }
            set { _CharID = value; OnPropertyChanged("CharID"); }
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
        /// Copy does not carry this over, so a clone holds no extension data from its source.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Goes through the setter, so the target raises PropertyChanged for CharID even when the
        /// value is the same.
        /// </summary>
        public static void Copy(DriveinCoolTimePacket from, DriveinCoolTimePacket to)
        {
            to.CharID = from.CharID;
        }

        public static DriveinCoolTimePacket Copy(DriveinCoolTimePacket from)
        {
            DriveinCoolTimePacket cloned = new DriveinCoolTimePacket();
            Copy(from, cloned);
            return cloned;
        }

        public DriveinCoolTimePacket Clone()
        {
            return Copy(this);
        }

        public void CopyTo(DriveinCoolTimePacket to)
        {
            Copy(this, to);
        }

        public void CopyFrom(DriveinCoolTimePacket from)
        {
            Copy(from, this);
        }
    }
}
