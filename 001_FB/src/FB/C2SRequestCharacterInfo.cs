/*
 * Defines a protobuf-net message carrying one unsigned integer, data, as required field 1 encoded
 * as a varint. Setting data raises PropertyChanged every time, even when the value does not
 * change. Copy, Clone, CopyTo and CopyFrom all lead to the two-argument Copy, which assigns that
 * single field.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SRequestCharacterInfo")]
    public class C2SRequestCharacterInfo : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {
        private uint _data;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint data
        {
            get { return _data; }
            set { _data = value; OnPropertyChanged("data"); }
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
        /// Holds unknown fields kept by protobuf-net, and GetExtensionObject creates it on first
        /// request when createIfMissing is true. Copy never touches it, so a clone starts with
        /// none.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }


        /// <summary>
        /// Assigns through the setter, so the target raises PropertyChanged for data. A null
        /// argument throws NullReferenceException.
        /// </summary>
        public static void Copy(C2SRequestCharacterInfo from, C2SRequestCharacterInfo to)
        {
            to.data = from.data;
        }

        public static C2SRequestCharacterInfo Copy(C2SRequestCharacterInfo from)
        {
            C2SRequestCharacterInfo cloned = new C2SRequestCharacterInfo();
            Copy(from, cloned);
            return cloned;
        }

        public C2SRequestCharacterInfo Clone()
        {
            return Copy(this);
        }

        public void CopyTo(C2SRequestCharacterInfo to)
        {
            Copy(this, to);
        }

        public void CopyFrom(C2SRequestCharacterInfo from)
        {
            Copy(from, this);
        }
    }
}
