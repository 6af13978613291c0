/*
 * Defines a protobuf-net message with six required fields: a CharacterBehaviour.ID, a turn number,
 * two character ids named boxoutcharID and falldowncharID, a yaw float and a mecanimid number.
 * Each setter raises PropertyChanged with its property's name. The two-argument Copy assigns all
 * six through those setters, while the static one-argument Copy, Clone, CopyTo and CopyFrom only
 * pick its source and target.
 */
namespace FB
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Send_FallDown")]
    public class Send_FallDown : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Field order differs from PendingActionPacket: here behaviour is tag 1 and turn is tag 2.
        /// Changing these tag numbers would break reading by any peer using the current layout.
        /// </summary>
        private CharacterBehaviour.ID _behaviour;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"behaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public CharacterBehaviour.ID behaviour
        {
            get { return _behaviour; }
            set { _behaviour = value; OnPropertyChanged("behaviour"); }
        }
        private uint _turn;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint turn
        {
            get { return _turn; }
            set { _turn = value; OnPropertyChanged("turn"); }
        }
        private uint _boxoutcharID;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"boxoutcharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint boxoutcharID
        {
            get { return _boxoutcharID; }
            set { _boxoutcharID = value; OnPropertyChanged("boxoutcharID"); }
        }
        private uint _falldowncharID;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"falldowncharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint falldowncharID
        {
            get { return _falldowncharID; }
            set { _falldowncharID = value; OnPropertyChanged("falldowncharID"); }
        }
        /// <summary>
        /// The only float in the message, encoded as a fixed 4 bytes, while the other five fields
        /// are varints.
        /// </summary>
        private float _yaw;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float yaw
        {
            get { return _yaw; }
            set { _yaw = value; OnPropertyChanged("yaw"); }
        }
        private uint _mecanimid;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"mecanimid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint mecanimid
        {
            get { return _mecanimid; }
            set { _mecanimid = value; OnPropertyChanged("mecanimid"); }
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
        /// Copy does not transfer this, so a cloned packet carries no unknown fields from the
        /// source.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Raises six PropertyChanged events on the target, in the order behaviour, turn,
        /// boxoutcharID, falldowncharID, yaw, mecanimid. A handler that reads the target midway
        /// sees a mix of old and new values.
        /// </summary>
        public static void Copy(Send_FallDown from, Send_FallDown to)
        {
            to.behaviour = from.behaviour;
            to.turn = from.turn;
            to.boxoutcharID = from.boxoutcharID;
            to.falldowncharID = from.falldowncharID;
            to.yaw = from.yaw;
            to.mecanimid = from.mecanimid;
        }

        /// <summary>
        /// The new instance has no PropertyChanged subscribers, so the six events raised during
        /// Copy reach no handler.
        /// </summary>
        public static Send_FallDown Copy(Send_FallDown from)
        {
            Send_FallDown cloned = new Send_FallDown();
            Copy(from, cloned);
            return cloned;
        }

        public Send_FallDown Clone()
        {
            return Copy(this);
        }

        public void CopyTo(Send_FallDown to)
        {
            Copy(this, to);
        }

        public void CopyFrom(Send_FallDown from)
        {
            Copy(from, this);
        }
    }
}
