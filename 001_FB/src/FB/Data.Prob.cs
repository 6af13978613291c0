/*
 * Holds 26 float weights in one protobuf-net message, with change notification and copy helpers.
 * Each property stores its value in a private field and then raises PropertyChanged with its own
 * name. The static two-argument Copy is the single path that moves values between instances:
 * Copy(from), Clone, CopyTo and CopyFrom all route through it. Because it assigns through the
 * setters, any copy raises one event per field on the target. Unknown wire fields are kept in
 * extensionObject, which the copy helpers leave behind.
 */
namespace FB
{
    using System;
    using System.ComponentModel;
	using UnityEngine;

    /// <summary>
    /// Protobuf record of per-action AI weights on tags 1 to 26, all required fixed 32-bit floats.
    /// Nothing here limits their range or requires them to sum to a total.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name=@"AIProb")]
    public class AIProb : ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Each backing field starts at 0. Because the member is IsRequired, protobuf-net writes it
        /// even when it is 0, so a serialized AIProb carries all 26 values whether or not they were
        /// ever set.
        /// </summary>
        private float _screen;
        /// <summary>
        /// The tag number identifies a field on the wire. Renaming a property does not change the
        /// binary data, but renumbering or reusing a tag breaks data already serialized. A new
        /// field takes the next free tag, 27.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=true, Name=@"screen", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float screen
        {
            get { return _screen; }
            // Every setter raises PropertyChanged, even when the new value equals the old one.
            set { _screen = value; OnPropertyChanged("screen"); }
        }

        private float _steal;
        [ProtoBuf.ProtoMember(2, IsRequired=true, Name=@"steal", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float steal
        {
            get { return _steal; }
            set { _steal = value; OnPropertyChanged("steal"); }
        }

        private float _block;
        [ProtoBuf.ProtoMember(3, IsRequired=true, Name=@"block", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float block
        {
            get { return _block; }
            set { _block = value; OnPropertyChanged("block"); }
        }

        private float _threePoint;
        [ProtoBuf.ProtoMember(4, IsRequired=true, Name=@"threePoint", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float threePoint
        {
            get { return _threePoint; }
            set { _threePoint = value; OnPropertyChanged("threePoint"); }
        }

        private float _shootFake;
        [ProtoBuf.ProtoMember(5, IsRequired=true, Name=@"shootFake", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float shootFake
        {
            get { return _shootFake; }
            set { _shootFake = value; OnPropertyChanged("shootFake"); }
        }

        private float _boxout;
        [ProtoBuf.ProtoMember(6, IsRequired=true, Name=@"boxout", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float boxout
        {
            get { return _boxout; }
            set { _boxout = value; OnPropertyChanged("boxout"); }
        }

        private float _defFaceup;
        [ProtoBuf.ProtoMember(7, IsRequired=true, Name=@"defFaceup", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float defFaceup
        {
            get { return _defFaceup; }
            set { _defFaceup = value; OnPropertyChanged("defFaceup"); }
        }

        private float _defStance;
        [ProtoBuf.ProtoMember(8, IsRequired=true, Name=@"defStance", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float defStance
        {
            get { return _defStance; }
            set { _defStance = value; OnPropertyChanged("defStance"); }
        }

        private float _defPostSpin;
        [ProtoBuf.ProtoMember(9, IsRequired=true, Name=@"defPostSpin", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float defPostSpin
        {
            get { return _defPostSpin; }
            set { _defPostSpin = value; OnPropertyChanged("defPostSpin"); }
        }

        private float _dodge;
        [ProtoBuf.ProtoMember(10, IsRequired=true, Name=@"dodge", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float dodge
        {
            get { return _dodge; }
            set { _dodge = value; OnPropertyChanged("dodge"); }
        }

        private float _dribble;
        [ProtoBuf.ProtoMember(11, IsRequired=true, Name=@"dribble", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float dribble
        {
            get { return _dribble; }
            set { _dribble = value; OnPropertyChanged("dribble"); }
        }

        private float _threeLineMoving;
        [ProtoBuf.ProtoMember(12, IsRequired=true, Name=@"threeLineMoving", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float threeLineMoving
        {
            get { return _threeLineMoving; }
            set { _threeLineMoving = value; OnPropertyChanged("threeLineMoving"); }
        }

        private float _mark;
        [ProtoBuf.ProtoMember(13, IsRequired=true, Name=@"mark", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float mark
        {
            get { return _mark; }
            set { _mark = value; OnPropertyChanged("mark"); }
        }

        private float _rebound;
        [ProtoBuf.ProtoMember(14, IsRequired=true, Name=@"rebound", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float rebound
        {
            get { return _rebound; }
            set { _rebound = value; OnPropertyChanged("rebound"); }
        }

        private float _middleShoot;
        /// <summary>
        /// Tag 15 is the last one whose field key fits in one byte: (15 &lt;&lt; 3) | 5 = 125,
        /// below the one-byte varint limit of 127.
        /// </summary>
        [ProtoBuf.ProtoMember(15, IsRequired=true, Name=@"middleShoot", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float middleShoot
        {
            get { return _middleShoot; }
            set { _middleShoot = value; OnPropertyChanged("middleShoot"); }
        }

        private float _insideShoot;
        /// <summary>
        /// From this tag on, the key takes two bytes: (16 &lt;&lt; 3) | 5 = 133. Tags 1 to 15 cost
        /// 1 + 4 = 5 bytes each and tags 16 to 26 cost 6, so a full body is 15 × 5 + 11 × 6 = 141
        /// bytes, plus any extension data.
        /// </summary>
        [ProtoBuf.ProtoMember(16, IsRequired=true, Name=@"insideShoot", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float insideShoot
        {
            get { return _insideShoot; }
            set { _insideShoot = value; OnPropertyChanged("insideShoot"); }
        }

        private float _noMark;
        [ProtoBuf.ProtoMember(17, IsRequired=true, Name=@"noMark", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float noMark
        {
            get { return _noMark; }
            set { _noMark = value; OnPropertyChanged("noMark"); }
        }

        private float _helpTeam;
        [ProtoBuf.ProtoMember(18, IsRequired=true, Name=@"helpTeam", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float helpTeam
        {
            get { return _helpTeam; }
            set { _helpTeam = value; OnPropertyChanged("helpTeam"); }
        }

        private float _idle;
        [ProtoBuf.ProtoMember(19, IsRequired=true, Name=@"idle", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float idle
        {
            get { return _idle; }
            set { _idle = value; OnPropertyChanged("idle"); }
        }

        private float _insideDunk;
        [ProtoBuf.ProtoMember(20, IsRequired=true, Name=@"insideDunk", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float insideDunk
        {
            get { return _insideDunk; }
            set { _insideDunk = value; OnPropertyChanged("insideDunk"); }
        }

        private float _keepArea;
        [ProtoBuf.ProtoMember(21, IsRequired=true, Name=@"keepArea", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float keepArea
        {
            get { return _keepArea; }
            set { _keepArea = value; OnPropertyChanged("keepArea"); }
        }

        private float _layup;
        [ProtoBuf.ProtoMember(22, IsRequired=true, Name=@"layup", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float layup
        {
            get { return _layup; }
            set { _layup = value; OnPropertyChanged("layup"); }
        }

        private float _pickup;
        [ProtoBuf.ProtoMember(23, IsRequired=true, Name=@"pickup", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float pickup
        {
            get { return _pickup; }
            set { _pickup = value; OnPropertyChanged("pickup"); }
        }

        private float _postup;
        [ProtoBuf.ProtoMember(24, IsRequired=true, Name=@"postup", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float postup
        {
            get { return _postup; }
            set { _postup = value; OnPropertyChanged("postup"); }
        }

        private float _passRequest;
        [ProtoBuf.ProtoMember(25, IsRequired=true, Name=@"passRequest", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float passRequest
        {
            get { return _passRequest; }
            set { _passRequest = value; OnPropertyChanged("passRequest"); }
        }

        private float _pass;
        /// <summary>
        /// Tag 26 is the highest in use, so a field added at tag 27 also costs a two-byte key,
        /// making the body 147 bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(26, IsRequired=true, Name=@"pass", DataFormat=ProtoBuf.DataFormat.FixedSize)]
        public float pass
        {
            get { return _pass; }
            set { _pass = value; OnPropertyChanged("pass"); }
        }




        #region INotifyPropertyChanged Members

        /// <summary>
        /// Subscribers belong to a single instance. A handler that filters by name must match the
        /// exact strings passed in the setters, such as "threePoint" with its capital P.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Being virtual, an override here changes or suppresses notification for all 26 setters at
        /// once. Each raise allocates a new PropertyChangedEventArgs.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscriber, a setter only stores the value; this check keeps the code from
            // invoking a null delegate.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region IExtensible

        /// <summary>
        /// Keeps fields unknown to this class so they survive a read-then-write round trip.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Starts null and is created by Extensible.GetExtensionObject only when it is asked with
        /// createIfMissing set. An instance built in code therefore carries no extension data.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        #endregion

        /// <summary>
        /// Copies every field through its setter, so to raises 26 PropertyChanged events. Listeners
        /// and extension data are not copied. A field added to the class must also be added here,
        /// or Clone leaves it at 0. A null argument throws NullReferenceException.
        /// </summary>
        public static void Copy(AIProb from, AIProb to)
        {
            // Assignments run in tag order, so listeners on to see screen first and pass last. A
            // handler that reads to between events finds some fields already updated and the rest
            // still holding old values.
            to.screen = from.screen;
            to.steal = from.steal;
            to.block = from.block;
            to.threePoint = from.threePoint;
            to.shootFake = from.shootFake;
            to.boxout = from.boxout;
            to.defFaceup = from.defFaceup;
            to.defStance = from.defStance;
            to.defPostSpin = from.defPostSpin;
            to.dodge = from.dodge;
            to.dribble = from.dribble;
            to.threeLineMoving = from.threeLineMoving;
            to.mark = from.mark;
            to.rebound = from.rebound;
            to.middleShoot = from.middleShoot;
            to.insideShoot = from.insideShoot;
            to.noMark = from.noMark;
            to.helpTeam = from.helpTeam;
            to.idle = from.idle;
            to.insideDunk = from.insideDunk;
            to.keepArea = from.keepArea;
            to.layup = from.layup;
            to.pickup = from.pickup;
            to.postup = from.postup;
            to.passRequest = from.passRequest;
            to.pass = from.pass;
        }

        /// <summary>
        /// The fresh instance has no listeners yet, so this Copy raises events that nobody
        /// receives.
        /// </summary>
        public static AIProb Copy(AIProb from)
        {
            // The default constructor leaves every field at 0, and Copy then overwrites all 26, so
            // no value of the new instance comes from anywhere but from.
            AIProb ret = new AIProb();
            Copy(from, ret);
            return ret;
        }

        /// <summary>
        /// Clone, CopyTo and CopyFrom differ only in which side is this. All three inherit the
        /// two-argument Copy's events and its NullReferenceException on a null argument.
        /// </summary>
        public AIProb Clone()
        {
            return Copy(this);
        }

        public void CopyTo(AIProb to)
        {
            // Here this is the source, so the events fire on to and this instance's listeners hear
            // nothing.
            Copy(this, to);
        }

        public void CopyFrom(AIProb from)
        {
            // Here this is the target, so this instance's listeners get all 26 events. Passing
            // this itself rewrites each field with its own value and still raises every event.
            Copy(from, this);
        }
    }
}
