/*
 * Defines a protobuf-net message with a turn, a packetindex and a required Vec3 currentPosition,
 * raising PropertyChanged on each set. Copy is the routine behind Clone, CopyTo and CopyFrom, and
 * it passes the position through Vec3.Clone.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"Stop")]
    public class Stop : IExtensible, INotifyPropertyChanged
    {
	    private uint _turn;
        [ProtoMember(1, IsRequired = true, Name = @"turn", DataFormat = DataFormat.TwosComplement)]
        public uint turn
        {
            get { return _turn; }
            set { _turn = value; OnPropertyChanged("turn"); }
        }
        
        private uint _packetindex;
        [ProtoMember(2, IsRequired = true, Name = @"packetindex", DataFormat = DataFormat.TwosComplement)]
        public uint packetindex
        {
            get { return _packetindex; }
            set { _packetindex = value; OnPropertyChanged("packetindex"); }
        }
        
        private Vec3 _currentPosition;
        /// <summary>
        /// A nested Vec3 message under tag 3, written with DataFormat.Default like every
        /// message-typed member.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"currentPosition", DataFormat = DataFormat.Default)]
        public Vec3 currentPosition
        {
            get { return _currentPosition; }
            set { _currentPosition = value; OnPropertyChanged("currentPosition"); }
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
        /// Order matters only for the order of events: turn, then packetindex, then
        /// currentPosition. A null currentPosition on the source is skipped, so the target keeps
        /// its old position instead of becoming null. With a non-null position, the target gets the
        /// Vec3 that Clone returns.
        /// </summary>
        public static void Copy(Stop from, Stop to)
        {
            to.turn = from.turn;
            to.packetindex = from.packetindex;
            if(from.currentPosition != null) to.currentPosition = from.currentPosition.Clone();
        }
    
        public static Stop Copy(Stop from)
        {
            Stop to = new Stop();
            Copy(from, to);
            return to;
        }

        public Stop Clone() { return Copy(this); }
    
        public void CopyTo(Stop to) { Copy(this, to); }
    
        public void CopyFrom(Stop from) { Copy(from, this); }
    }

}
