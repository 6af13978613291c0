/*
 * Defines a protobuf-net message of ten required uint fields: uid, charID, model and seven more,
 * from doublepoint through loose, each raising PropertyChanged when set. MatchResults holds a list
 * of these, and its Copy clones each entry through Clone here, which builds a fresh instance and
 * runs Copy over it.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name = @"MatchResult")]
    public class MatchResult : IExtensible, INotifyPropertyChanged
    {
	    private uint _uid;
        /// <summary>
        /// Tags 1 to 10 are all below 16, so each field key fits in one byte; tag 10 as a varint
        /// gives (10 &lt;&lt; 3) | 0 = 80. Because every field is required, all ten are written
        /// even when zero, so an all-zero result still costs twenty bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public uint uid
        {
            get { return _uid; }
            set { _uid = value; OnPropertyChanged("uid"); }
        }
        
        private uint _charID;
        [ProtoMember(2, IsRequired = true, Name = @"charID", DataFormat = DataFormat.TwosComplement)]
        public uint charID
        {
            get { return _charID; }
            set { _charID = value; OnPropertyChanged("charID"); }
        }
        
        private uint _model;
        [ProtoMember(3, IsRequired = true, Name = @"model", DataFormat = DataFormat.TwosComplement)]
        public uint model
        {
            get { return _model; }
            set { _model = value; OnPropertyChanged("model"); }
        }
        
        private uint _doublepoint;
        [ProtoMember(4, IsRequired = true, Name = @"doublepoint", DataFormat = DataFormat.TwosComplement)]
        public uint doublepoint
        {
            get { return _doublepoint; }
            set { _doublepoint = value; OnPropertyChanged("doublepoint"); }
        }
        
        private uint _threepoints;
        [ProtoMember(5, IsRequired = true, Name = @"threepoints", DataFormat = DataFormat.TwosComplement)]
        public uint threepoints
        {
            get { return _threepoints; }
            set { _threepoints = value; OnPropertyChanged("threepoints"); }
        }
        
        private uint _rebound;
        [ProtoMember(6, IsRequired = true, Name = @"rebound", DataFormat = DataFormat.TwosComplement)]
        public uint rebound
        {
            get { return _rebound; }
            set { _rebound = value; OnPropertyChanged("rebound"); }
        }
        
        private uint _assist;
        [ProtoMember(7, IsRequired = true, Name = @"assist", DataFormat = DataFormat.TwosComplement)]
        public uint assist
        {
            get { return _assist; }
            set { _assist = value; OnPropertyChanged("assist"); }
        }
        
        private uint _steal;
        [ProtoMember(8, IsRequired = true, Name = @"steal", DataFormat = DataFormat.TwosComplement)]
        public uint steal
        {
            get { return _steal; }
            set { _steal = value; OnPropertyChanged("steal"); }
        }
        
        private uint _block;
        [ProtoMember(9, IsRequired = true, Name = @"block", DataFormat = DataFormat.TwosComplement)]
        public uint block
        {
            get { return _block; }
            set { _block = value; OnPropertyChanged("block"); }
        }
        
        private uint _loose;
        [ProtoMember(10, IsRequired = true, Name = @"loose", DataFormat = DataFormat.TwosComplement)]
        public uint loose
        {
            get { return _loose; }
            set { _loose = value; OnPropertyChanged("loose"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copy raises ten events on the target in declaration order, one per setter, whether or
        /// not a value changed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private IExtension extensionObject;

        /// <summary>
        /// The store is created lazily, only when createIfMissing is true. Otherwise it stays null
        /// for a message that carried no unknown tags.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
        /// <summary>
        /// Each field is a uint value copy, so the two instances share nothing. The extension store
        /// holding unknown tags read from the wire is not carried over, so a clone written back out
        /// lacks those tags.
        /// </summary>
        public static void Copy(MatchResult from, MatchResult to)
        {
            to.uid = from.uid;
            to.charID = from.charID;
            to.model = from.model;
            to.doublepoint = from.doublepoint;
            to.threepoints = from.threepoints;
            to.rebound = from.rebound;
            to.assist = from.assist;
            to.steal = from.steal;
            to.block = from.block;
            to.loose = from.loose;
        }
    
        /// <summary>
        /// Builds a new MatchResult with no subscribers and no extension store, then fills it.
        /// MatchResults.Copy reaches this through Clone for each list entry.
        /// </summary>
        public static MatchResult Copy(MatchResult from)
        {
            MatchResult to = new MatchResult();
            Copy(from, to);
            return to;
        }

        public MatchResult Clone() { return Copy(this); }
    
        public void CopyTo(MatchResult to) { Copy(this, to); }
    
        public void CopyFrom(MatchResult from) { Copy(from, this); }
    }

}
