/*
 * Defines a protobuf-net message holding a list of character ids, one target character id and a
 * success flag. The id list is repeated field 1, readonly and exposed without a setter, so it is
 * filled in place. The other two fields are required and raise PropertyChanged when set. The
 * two-argument Copy does the work for Clone, CopyTo and CopyFrom.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Mark_Check")]
    public class Mark_Check : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Ids are plain uint values, so AddRange in Copy copies the values themselves and the two
        /// lists share nothing afterwards. Duplicates are kept, so [3, 3] stays [3, 3].
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _markcharID = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(1, Name=@"markcharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> markcharID
        {
            get { return _markcharID; }
        }
  
        private uint _marktargetcharID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"marktargetcharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint marktargetcharID
        {
            get { return _marktargetcharID; }
            set { _marktargetcharID = value; OnPropertyChanged("marktargetcharID"); }
        }
        private bool _marksuccess;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"marksuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool marksuccess
        {
            get { return _marksuccess; }
            set { _marksuccess = value; OnPropertyChanged("marksuccess"); }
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

        public static void Copy(Mark_Check from, Mark_Check to)
        {
            // Replaces the target list with the source ids. Copying [4, 5] into a target
            // holding [5] gives [4, 5]. The list change raises no PropertyChanged.
            if (!ReferenceEquals(from, to))
            {
                // Reached only for distinct objects. If from and to were the same object, Clear
                // would empty the very list AddRange reads, leaving no ids.
                to.markcharID.Clear();
                to.markcharID.AddRange(from.markcharID);
            }
            // These lines run even when copying onto itself, so a self-copy raises PropertyChanged
            // for marktargetcharID and marksuccess without changing them.
            to.marktargetcharID = from.marktargetcharID;
            to.marksuccess = from.marksuccess;
            }

        /// <summary>
        /// Returns a new instance whose list starts empty, so the result holds exactly the source
        /// ids.
        /// </summary>
        public static Mark_Check Copy(Mark_Check from)
        {
            Mark_Check cloned = new Mark_Check();
            Copy(from, cloned);
            return cloned;
        }

        public Mark_Check Clone()
        {
            return Copy(this);
        }

        public void CopyTo(Mark_Check to)
        {
            Copy(this, to);
        }

        public void CopyFrom(Mark_Check from)
        {
            Copy(from, this);
        }
    }

}
