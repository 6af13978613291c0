/*
 * Defines a protobuf-net message holding a behaviour value, turn and packetindex counters, a
 * target uid and three Vec3 members, one of them optional, with change notification on every
 * setter. Serialization reads and writes the properties by tag number. Clone, CopyTo and CopyFrom
 * all run through the single static Copy, which assigns fields in declaration order and passes
 * each non-null Vec3 through its own Clone.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"Collision")]
    public class Collision : IExtensible, INotifyPropertyChanged
    {
	    private CharacterBehaviour.ID _behaviour;
        /// <summary>
        /// Required members are written on every serialization, even when the value is zero. The
        /// tag numbers define the wire layout, so changing one breaks compatibility with peers
        /// built against the old layout, while renaming the C# property does not.
        /// </summary>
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
        
        private uint _packetindex;
        [ProtoMember(3, IsRequired = true, Name = @"packetindex", DataFormat = DataFormat.TwosComplement)]
        public uint packetindex
        {
            get { return _packetindex; }
            set { _packetindex = value; OnPropertyChanged("packetindex"); }
        }
        
        private Vec3 _ServerStartPos;
        /// <summary>
        /// Vec3 members are nested messages, so they use DataFormat.Default instead of the varint
        /// format of the integer tags.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"ServerStartPos", DataFormat = DataFormat.Default)]
        public Vec3 ServerStartPos
        {
            get { return _ServerStartPos; }
            set { _ServerStartPos = value; OnPropertyChanged("ServerStartPos"); }
        }
        
        private Vec3 _ClientDirectionVector;
        [ProtoMember(5, IsRequired = true, Name = @"ClientDirectionVector", DataFormat = DataFormat.Default)]
        public Vec3 ClientDirectionVector
        {
            get { return _ClientDirectionVector; }
            set { _ClientDirectionVector = value; OnPropertyChanged("ClientDirectionVector"); }
        }
        
        private uint _targetuid;
        [ProtoMember(6, IsRequired = true, Name = @"targetuid", DataFormat = DataFormat.TwosComplement)]
        public uint targetuid
        {
            get { return _targetuid; }
            set { _targetuid = value; OnPropertyChanged("targetuid"); }
        }
        
        private Vec3 _ServerPos = null;
        /// <summary>
        /// Optional with a null default: while left null, nothing is written for tag 7, and reading
        /// a message without tag 7 into a new instance leaves the property null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ServerPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 ServerPos
        {
            get { return _ServerPos; }
            set { _ServerPos = value; OnPropertyChanged("ServerPos"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this without comparing values, so assigning an equal value still
        /// raises PropertyChanged, and Copy raises one event on the target for each property it
        /// assigns.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private IExtension extensionObject;

        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare, so they can be
        /// written back out. The store is created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
        /// <summary>
        /// Assigns in declaration order, each through its setter. A Vec3 that is null on the source
        /// is skipped rather than assigned, so the target keeps what it had: copying a source whose
        /// ServerPos is null onto a target whose ServerPos is set leaves that value in place. The
        /// extension store and event subscribers are not copied.
        /// </summary>
        public static void Copy(Collision from, Collision to)
        {
            to.behaviour = from.behaviour;
            to.turn = from.turn;
            to.packetindex = from.packetindex;
            if(from.ServerStartPos != null) to.ServerStartPos = from.ServerStartPos.Clone();
            if(from.ClientDirectionVector != null) to.ClientDirectionVector = from.ClientDirectionVector.Clone();
            to.targetuid = from.targetuid;
            if(from.ServerPos != null) to.ServerPos = from.ServerPos.Clone();
        }
    
        public static Collision Copy(Collision from)
        {
            Collision to = new Collision();
            Copy(from, to);
            return to;
        }

        public Collision Clone() { return Copy(this); }
    
        public void CopyTo(Collision to) { Copy(this, to); }
    
        public void CopyFrom(Collision from) { Copy(from, this); }
    }

}
