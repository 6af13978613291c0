/*
 * Defines a protobuf-net movement message with a behaviour value, a turn, a target X/Z position, a
 * yaw and a mecanimid. It also has optional fields: server start X/Z, movespeed, an isUserInput
 * flag and a targetVelocity Vec3. Required members are always written, while optional ones are
 * skipped when they equal their DefaultValue, so zero and false never reach the wire. Copy assigns
 * fields in declaration order, raising PropertyChanged for each, and is the routine behind Clone,
 * CopyTo and CopyFrom.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"MovePacket")]
    public class MovePacket : IExtensible, INotifyPropertyChanged
    {
	    private CharacterBehaviour.ID _behaviour;
        [ProtoMember(1, IsRequired = true, Name = @"behaviour", DataFormat = DataFormat.TwosComplement)]
        public CharacterBehaviour.ID behaviour
        {
            get { return _behaviour; }
            set { _behaviour = value; OnPropertyChanged("behaviour"); }
        }
        
        private uint _turn;
        [ProtoMember(2, IsRequired = true, Name = @"turn", DataFormat = DataFormat.TwosComplement)]
        public uint turn
        {
            get { return _turn; }
            set { _turn = value; OnPropertyChanged("turn"); }
        }
        
        private float _targetPosX;
        /// <summary>
        /// FixedSize writes each float as four bytes in IEEE 754 single precision, so a value like
        /// 12.5 round-trips exactly while 0.1 arrives as the nearest float.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"targetPosX", DataFormat = DataFormat.FixedSize)]
        public float targetPosX
        {
            get { return _targetPosX; }
            set { _targetPosX = value; OnPropertyChanged("targetPosX"); }
        }
        
        private float _targetPosZ;
        [ProtoMember(4, IsRequired = true, Name = @"targetPosZ", DataFormat = DataFormat.FixedSize)]
        public float targetPosZ
        {
            get { return _targetPosZ; }
            set { _targetPosZ = value; OnPropertyChanged("targetPosZ"); }
        }
        
        private float _yaw;
        /// <summary>
        /// The tags go 3, 4, 6, so tag 5 is unused in this class. Peers match fields by number, so
        /// moving yaw to tag 5 would make a reader built on this layout see it as unknown.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"yaw", DataFormat = DataFormat.FixedSize)]
        public float yaw
        {
            get { return _yaw; }
            set { _yaw = value; OnPropertyChanged("yaw"); }
        }
        
        private uint _mecanimid;
        [ProtoMember(7, IsRequired = true, Name = @"mecanimid", DataFormat = DataFormat.TwosComplement)]
        public uint mecanimid
        {
            get { return _mecanimid; }
            set { _mecanimid = value; OnPropertyChanged("mecanimid"); }
        }
        
        private float _ServerStartPosX = default(float);
        /// <summary>
        /// Optional with a zero default: a value of 0 is not written, and a message without tag 8
        /// reads back as 0, so a receiver cannot tell an explicit 0 from an absent field. The same
        /// holds for tags 9 and 10, and for tag 11 with false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"ServerStartPosX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float ServerStartPosX
        {
            get { return _ServerStartPosX; }
            set { _ServerStartPosX = value; OnPropertyChanged("ServerStartPosX"); }
        }
        
        private float _ServerStartPosZ = default(float);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ServerStartPosZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float ServerStartPosZ
        {
            get { return _ServerStartPosZ; }
            set { _ServerStartPosZ = value; OnPropertyChanged("ServerStartPosZ"); }
        }
        
        private float _movespeed = default(float);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"movespeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float movespeed
        {
            get { return _movespeed; }
            set { _movespeed = value; OnPropertyChanged("movespeed"); }
        }
        
        private bool _isUserInput = default(bool);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"isUserInput", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isUserInput
        {
            get { return _isUserInput; }
            set { _isUserInput = value; OnPropertyChanged("isUserInput"); }
        }
        
        private Vec3 _targetVelocity = null;
        /// <summary>
        /// A null velocity writes no tag 12, and reading a message without that tag into a new
        /// instance leaves the property null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"targetVelocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 targetVelocity
        {
            get { return _targetVelocity; }
            set { _targetVelocity = value; OnPropertyChanged("targetVelocity"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
        /// <summary>
        /// The floats and the bool are plain value copies. targetVelocity goes through Vec3.Clone
        /// only when the source has one; when the source's is null, the target keeps its own, so
        /// CopyFrom does not clear a velocity already set. Extension data and subscribers are not
        /// copied.
        /// </summary>
        public static void Copy(MovePacket from, MovePacket to)
        {
            to.behaviour = from.behaviour;
            to.turn = from.turn;
            to.targetPosX = from.targetPosX;
            to.targetPosZ = from.targetPosZ;
            to.yaw = from.yaw;
            to.mecanimid = from.mecanimid;
            to.ServerStartPosX = from.ServerStartPosX;
            to.ServerStartPosZ = from.ServerStartPosZ;
            to.movespeed = from.movespeed;
            to.isUserInput = from.isUserInput;
            if(from.targetVelocity != null) to.targetVelocity = from.targetVelocity.Clone();
        }
    
        /// <summary>
        /// Returns a fresh instance whose targetVelocity stays null unless the source had one,
        /// because the new object starts at its defaults.
        /// </summary>
        public static MovePacket Copy(MovePacket from)
        {
            MovePacket to = new MovePacket();
            Copy(from, to);
            return to;
        }

        public MovePacket Clone() { return Copy(this); }
    
        public void CopyTo(MovePacket to) { Copy(this, to); }
    
        public void CopyFrom(MovePacket from) { Copy(from, this); }
    }

}
