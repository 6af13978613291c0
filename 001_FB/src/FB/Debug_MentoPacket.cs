/*
 * Defines a protobuf-net message with two required ids, charID and mentoid, and two repeated
 * fields holding SkillInfo and runeInfo entries. The lists are readonly and have no setter, so
 * deserialization and Copy fill the existing instances rather than replacing them. The
 * two-argument Copy is the only place where copying happens, and Clone, CopyTo and CopyFrom just
 * pick the source and target.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Debug_MentoPacket")]
    public class Debug_MentoPacket : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {

        private uint _charID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint charID
        {
            get { return _charID; }
            // The setter has no change check, so assigning the same id again still raises
            // PropertyChanged.
            set { _charID = value; OnPropertyChanged("charID"); }
        }
        private uint _mentoid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mentoid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint mentoid
        {
            get { return _mentoid; }
            set { _mentoid = value; OnPropertyChanged("mentoid"); }
        }
        /// <summary>
        /// Created once with the object and never reassigned, so a caller holding a reference to
        /// this list sees the changes that later Copy calls make to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SkillInfo> _skillinfos = new global::System.Collections.Generic.List<SkillInfo>();
        [global::ProtoBuf.ProtoMember(3, Name=@"skillinfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SkillInfo> skillinfos
        {
            get { return _skillinfos; }
        }
            private readonly global::System.Collections.Generic.List<runeInfo> _runeinfos = new global::System.Collections.Generic.List<runeInfo>();
        [global::ProtoBuf.ProtoMember(4, Name=@"runeinfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<runeInfo> runeinfos
        {
            get { return _runeinfos; }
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
        /// Each list is cleared on the target, then refilled. Copying 2 skill entries into a target holding
        /// 1 leaves 2. List changes raise no PropertyChanged; only charID and mentoid do.
        /// </summary>
        public static void Copy(Debug_MentoPacket from, Debug_MentoPacket to)
        {
            // Needed because the target's lists are cleared first. Without this return, copying
            // onto itself would empty skillinfos and runeinfos before they could be read.
            if (ReferenceEquals(from, to))
            {
                return;
            }
            to.charID = from.charID;
            to.mentoid = from.mentoid;
            to.skillinfos.Clear();
            for (int i = 0; i < from.skillinfos.Count; i++)
            {
                // Each entry is stored as its own Clone result, not as the source reference. A
                // null entry in the source list throws here, after the target list has already
                // been cleared.
                to.skillinfos.Add(from.skillinfos[i].Clone());
            }
            to.runeinfos.Clear();
            for (int i = 0; i < from.runeinfos.Count; i++)
            {
                to.runeinfos.Add(from.runeinfos[i].Clone());
            }
        }

        /// <summary>
        /// Returns a fresh packet. Its lists start empty, so the Clear calls inside Copy find
        /// nothing to remove.
        /// </summary>
        public static Debug_MentoPacket Copy(Debug_MentoPacket from)
        {
            Debug_MentoPacket cloned = new Debug_MentoPacket();
            Copy(from, cloned);
            return cloned;
        }

        public Debug_MentoPacket Clone()
        {
            return Copy(this);
        }

        public void CopyTo(Debug_MentoPacket to)
        {
            Copy(this, to);
        }

        public void CopyFrom(Debug_MentoPacket from)
        {
            Copy(from, this);
        }
    }
}
