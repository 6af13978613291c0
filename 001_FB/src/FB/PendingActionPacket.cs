/*
 * Defines a protobuf-net message with a turn number, the sending character's id and a
 * CharacterBehaviour.ID value as required fields, plus an optional ActionFailType. Every setter
 * raises PropertyChanged. The two-argument Copy assigns all four fields, and Clone, CopyTo and
 * CopyFrom route through it.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PendingActionPacket")]
    public class PendingActionPacket : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {

        private uint _turn;
        private uint _senderCharID;
        /// <summary>
        /// An enum-typed field marked TwosComplement, so its underlying integer goes on the wire as
        /// a varint.
        /// </summary>
        private CharacterBehaviour.ID _behaviour;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint turn
        {
            get { return _turn; }
            set { _turn = value; OnPropertyChanged("turn"); }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"senderCharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint senderCharID
        {
            get { return _senderCharID; }
            set { _senderCharID = value; OnPropertyChanged("senderCharID"); }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"behaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public CharacterBehaviour.ID behaviour
        {
            get { return _behaviour; }
            set { _behaviour = value; OnPropertyChanged("behaviour"); }
        }
        /// <summary>
        /// Optional field 4 with a declared default of ActionFailType.None. protobuf-net omits it
        /// from the output when the value equals None, so None is never sent explicitly.
        /// </summary>
        private ActionFailType _actionfailtype;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"actionfailtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(ActionFailType.None)]
        public ActionFailType actionfailtype
        {
            get { return _actionfailtype; }
            set { _actionfailtype = value; OnPropertyChanged("actionfailtype"); }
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
        /// Copy does not copy this, so extension data stays with the original packet.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Copies all four fields in declaration order and raises four PropertyChanged events on
        /// the target. actionfailtype is copied even when it equals None.
        /// </summary>
        public static void Copy(PendingActionPacket from, PendingActionPacket to)
        {
            to.turn = from.turn;
            to.senderCharID = from.senderCharID;
            to.behaviour = from.behaviour;
            to.actionfailtype = from.actionfailtype;
        }

        /// <summary>
        /// The returned packet has no PropertyChanged subscribers, because the event belongs to the
        /// new instance.
        /// </summary>
        public static PendingActionPacket Copy(PendingActionPacket from)
        {
            PendingActionPacket cloned = new PendingActionPacket();
            Copy(from, cloned);
            return cloned;
        }

        public PendingActionPacket Clone()
        {
            return Copy(this);
        }

        public void CopyTo(PendingActionPacket to)
        {
            Copy(this, to);
        }

        public void CopyFrom(PendingActionPacket from)
        {
            Copy(from, this);
        }
    }
}
