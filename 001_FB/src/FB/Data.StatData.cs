/*
 * Holds 14 float player stats as one protobuf-net message, with change notification and copy
 * helpers that follow the same pattern as AIProb. Each setter stores its value and raises
 * PropertyChanged with the property's name. The static two-argument Copy moves all fields in tag
 * order. Copy(from), Clone, CopyTo and CopyFrom all delegate to it, so every copy fires one event
 * per field on the target. Unknown wire fields go into extensionObject, which copying does not
 * carry.
 */
namespace FB
{
    using System;
    using System.ComponentModel;
	using UnityEngine;

    /// <summary>
    /// Protobuf record of player stats on tags 1 to 14, all required fixed 32-bit floats. No units
    /// or ranges are enforced here.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name=@"StatData")]
    public class StatData : ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// IsRequired makes protobuf-net write this field even at 0. All 14 tags fit one-byte keys,
        /// the highest being (14 &lt;&lt; 3) | 5 = 117, so a full body is 14 × 5 = 70 bytes plus
        /// any extension data.
        /// </summary>
        private float _dunknLayup;
        [ProtoBuf.ProtoMember(1, IsRequired=true, Name=@"dunknLayup", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float dunknLayup
        {
            get { return _dunknLayup; }
            set { _dunknLayup = value; OnPropertyChanged("dunknLayup"); }
        }

        private float _near_;
        /// <summary>
        /// Only the tag number is written in binary form. The Name, trailing underscore included,
        /// matters only where schema names are used, so changing it does not alter stored bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired=true, Name=@"near_", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float near_
        {
            get { return _near_; }
            set { _near_ = value; OnPropertyChanged("near_"); }
        }

        private float _middle;
        [ProtoBuf.ProtoMember(3, IsRequired=true, Name=@"middle", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float middle
        {
            get { return _middle; }
            set { _middle = value; OnPropertyChanged("middle"); }
        }

        private float _threepoint;
        [ProtoBuf.ProtoMember(4, IsRequired=true, Name=@"threepoint", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float threepoint
        {
            get { return _threepoint; }
            set { _threepoint = value; OnPropertyChanged("threepoint"); }
        }

        /// <summary>
        /// steal, block, rebound, dribble and pass also exist on AIProb, but on other tags there;
        /// steal is 5 here against 2. Tags are scoped to each message, so matching names need not
        /// share numbers.
        /// </summary>
        private float _steal;
        [ProtoBuf.ProtoMember(5, IsRequired=true, Name=@"steal", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float steal
        {
            get { return _steal; }
            set { _steal = value; OnPropertyChanged("steal"); }
        }

        private float _block;
        [ProtoBuf.ProtoMember(6, IsRequired=true, Name=@"block", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float block
        {
            get { return _block; }
            set { _block = value; OnPropertyChanged("block"); }
        }

        private float _rebound;
        [ProtoBuf.ProtoMember(7, IsRequired=true, Name=@"rebound", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float rebound
        {
            get { return _rebound; }
            set { _rebound = value; OnPropertyChanged("rebound"); }
        }

        private float _power;
        [ProtoBuf.ProtoMember(8, IsRequired=true, Name=@"power", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float power
        {
            get { return _power; }
            set { _power = value; OnPropertyChanged("power"); }
        }

        private float _dribble;
        [ProtoBuf.ProtoMember(9, IsRequired=true, Name=@"dribble", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float dribble
        {
            get { return _dribble; }
            set { _dribble = value; OnPropertyChanged("dribble"); }
        }

        private float _pass;
        [ProtoBuf.ProtoMember(10, IsRequired=true, Name=@"pass", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float pass
        {
            get { return _pass; }
            set { _pass = value; OnPropertyChanged("pass"); }
        }

        private float _jump;
        [ProtoBuf.ProtoMember(11, IsRequired=true, Name=@"jump", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float jump
        {
            get { return _jump; }
            set { _jump = value; OnPropertyChanged("jump"); }
        }

        private float _run;
        [ProtoBuf.ProtoMember(12, IsRequired=true, Name=@"run", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float run
        {
            get { return _run; }
            set { _run = value; OnPropertyChanged("run"); }
        }

        private float _feverGauge;
        [ProtoBuf.ProtoMember(13, IsRequired=true, Name=@"feverGauge", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float feverGauge
        {
            get { return _feverGauge; }
            set { _feverGauge = value; OnPropertyChanged("feverGauge"); }
        }

        private float _feverRecovery;
        /// <summary>
        /// Tag 14 is the highest in use. Tag 15 is the last free one with a one-byte key, and from
        /// tag 16 on each new field adds a byte to the message.
        /// </summary>
        [ProtoBuf.ProtoMember(14, IsRequired=true, Name=@"feverRecovery", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float feverRecovery
        {
            get { return _feverRecovery; }
            set { _feverRecovery = value; OnPropertyChanged("feverRecovery"); }
        }




        #region INotifyPropertyChanged Members

        /// <summary>
        /// Handlers receive this instance as sender and the exact property name, for example
        /// "near_" with its underscore.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can alter notification for all 14 setters in one place. Each
        /// raise allocates new event args.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Without a subscriber, a setter only stores its value.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region IExtensible

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Null until GetExtensionObject is called with createIfMissing true. Instances built in
        /// code or by Copy start with none.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        #endregion

        /// <summary>
        /// Copies all 14 fields through their setters, raising PropertyChanged on to for each.
        /// Extension data and listeners are not copied. A field added to the class must be added
        /// here too, or Clone leaves it at 0. A null argument throws NullReferenceException.
        /// </summary>
        public static void Copy(StatData from, StatData to)
        {
            // Runs in tag order, so a handler that fires mid-copy can see the target with some
            // stats new and the rest old.
            to.dunknLayup = from.dunknLayup;
            to.near_ = from.near_;
            to.middle = from.middle;
            to.threepoint = from.threepoint;
            to.steal = from.steal;
            to.block = from.block;
            to.rebound = from.rebound;
            to.power = from.power;
            to.dribble = from.dribble;
            to.pass = from.pass;
            to.jump = from.jump;
            to.run = from.run;
            to.feverGauge = from.feverGauge;
            to.feverRecovery = from.feverRecovery;
        }

        /// <summary>
        /// Returns a new instance that shares no state with from, because every field is a float
        /// value.
        /// </summary>
        public static StatData Copy(StatData from)
        {
            StatData ret = new StatData();
            Copy(from, ret);
            return ret;
        }

        /// <summary>
        /// The clone matches this on all 14 values but starts without subscribers.
        /// </summary>
        public StatData Clone()
        {
            return Copy(this);
        }

        public void CopyTo(StatData to)
        {
            // Events fire on to, not on this.
            Copy(this, to);
        }

        public void CopyFrom(StatData from)
        {
            // Events fire on this. Passing this as from still raises all 14 events while leaving
            // the values unchanged.
            Copy(from, this);
        }
    }
}
