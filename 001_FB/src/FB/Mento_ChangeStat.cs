/*
 * Defines a protobuf-net message pairing a character id with a StatData message, as required
 * fields 1 and 2. Copy copies the id and a Clone of the stat. Clone, CopyTo and CopyFrom all reach
 * that method.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Mento_ChangeStat")]
    public class Mento_ChangeStat : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {

        private uint _CharID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint CharID
        {
            get { return _CharID; }
            set { _CharID = value; OnPropertyChanged("CharID"); }
        }
        /// <summary>
        /// Starts as null on a new instance and is replaced as a whole by the setter, which raises
        /// PropertyChanged.
        /// </summary>
        private StatData _stat;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"stat", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public StatData stat
        {
            get { return _stat; }
            set { _stat = value; OnPropertyChanged("stat"); }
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

        public static void Copy(Mento_ChangeStat from, Mento_ChangeStat to)
        {
            to.CharID = from.CharID;
            // When the source stat is null, the target keeps whatever stat it had, so copying such
            // a source onto a target holding S leaves S. A Clone of such a source has a null stat,
            // since new instances start with none.
            if (from.stat != null)
            {
                // Stores the result of Clone, not the source's reference.
                to.stat = from.stat.Clone();
            }
            }

        public static Mento_ChangeStat Copy(Mento_ChangeStat from)
        {
            Mento_ChangeStat cloned = new Mento_ChangeStat();
            Copy(from, cloned);
            return cloned;
        }

        public Mento_ChangeStat Clone()
        {
            return Copy(this);
        }

        public void CopyTo(Mento_ChangeStat to)
        {
            Copy(this, to);
        }

        public void CopyFrom(Mento_ChangeStat from)
        {
            Copy(from, this);
        }
    }

}
