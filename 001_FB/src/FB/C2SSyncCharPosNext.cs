/*
 * Defines a protobuf-net message with a single required field, serialNum, sent as a varint. Its
 * setter raises PropertyChanged on every assignment. The static one-argument Copy, Clone, CopyTo
 * and CopyFrom only choose the source and target for the two-argument Copy.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSyncCharPosNext")]
    public class C2SSyncCharPosNext : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {

        private uint _serialNum;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"serialNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint serialNum
        {
            get { return _serialNum; }
            set { _serialNum = value; OnPropertyChanged("serialNum"); }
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
        /// Copy does not transfer this, so extension data stays with the object that received it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Copies the one field through its setter, so the target raises a PropertyChanged event
        /// for serialNum. Copying onto itself reassigns the same value but still raises that event.
        /// </summary>
        public static void Copy(C2SSyncCharPosNext from, C2SSyncCharPosNext to)
        {
            to.serialNum = from.serialNum;
        }

        public static C2SSyncCharPosNext Copy(C2SSyncCharPosNext from)
        {
            C2SSyncCharPosNext cloned = new C2SSyncCharPosNext();
            Copy(from, cloned);
            return cloned;
        }

        public C2SSyncCharPosNext Clone()
        {
            return Copy(this);
        }

        public void CopyTo(C2SSyncCharPosNext to)
        {
            Copy(this, to);
        }

        public void CopyFrom(C2SSyncCharPosNext from)
        {
            Copy(from, this);
        }
    }
}
