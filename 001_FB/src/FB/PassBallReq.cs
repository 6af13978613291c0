/*
 * Describes one ball pass as a protobuf-net message. It records who sends and who receives, where
 * and when the pass starts, the animation name, the pass kind from BallBehaviour.PassType, and an
 * optional group of flags and values at tags 16 to 20. Setters raise PropertyChanged on each
 * assignment. Copy(from, to) moves every field across, cloning startPosition, and backs the
 * Copy(from), Clone, CopyTo and CopyFrom helpers. Unknown wire fields are kept in extensionObject
 * but are not copied.
 */
using System;
using System.Runtime.ConstrainedExecution;
using ProtoBuf;
using System.ComponentModel;
namespace FB
{
    [global::System.Serializable, ProtoContract(Name = @"PassBallReq")]
    public class PassBallReq : IExtensible, INotifyPropertyChanged
        {
            private uint _sender;
    /// <summary>
    /// sender and receiver are uint ids at tags 1 and 2; this class does not check them against
    /// each other or against zero.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"sender", DataFormat = DataFormat.TwosComplement)]
            public uint sender
            {
                get { return _sender; }
                set { _sender = value;
                    this.OnPropertyChanged("sender");
                }
            }

            private uint _receiver;
    [ProtoMember(2, IsRequired = true, Name=@"receiver", DataFormat = DataFormat.TwosComplement)]
            public uint receiver
            {
                get { return _receiver; }
                set { _receiver = value;
                    this.OnPropertyChanged("receiver");
                }
            }

            private Vec3 _startPosition;
    /// <summary>
    /// Tags jump from 2 to 12 here. Tag numbers, not order or names, link these properties to bytes
    /// on the wire, so they must match whatever peer reads or writes this message.
    /// </summary>
    [ProtoMember(12, IsRequired = true, Name=@"startPosition", DataFormat = DataFormat.Default)]
            public Vec3 startPosition
            {
                get { return _startPosition; }
                set { _startPosition = value;
                    this.OnPropertyChanged("startPosition");
                }
            }

            private float _startTime;
    /// <summary>
    /// startTime is a float sent as fixed 32 bits, and this class does no conversion on it.
    /// </summary>
    [ProtoMember(13, IsRequired = true, Name=@"startTime", DataFormat = DataFormat.FixedSize)]
            public float startTime
            {
                get { return _startTime; }
                set { _startTime = value;
                    this.OnPropertyChanged("startTime");
                }
            }

            private string _animation;
    /// <summary>
    /// animation is a required string at tag 14, and Copy shares the reference.
    /// </summary>
    [ProtoMember(14, IsRequired = true, Name=@"animation", DataFormat = DataFormat.Default)]
            public string animation
            {
                get { return _animation; }
                set { _animation = value;
                    this.OnPropertyChanged("animation");
                }
            }

            private BallBehaviour.PassType _passType;
    [ProtoMember(15, IsRequired = true, Name=@"passType", DataFormat = DataFormat.TwosComplement)]
            public BallBehaviour.PassType passType
            {
                get { return _passType; }
                set { _passType = value;
                    this.OnPropertyChanged("passType");
                }
            }

            private bool _isLongPass = default(bool);
    /// <summary>
    /// Tags 16 to 20 are optional. protobuf-net skips a field when it equals its DefaultValue, and
    /// a reader that finds the field absent keeps its initial value. For example, isLongPass false
    /// is never written, and a message without tag 16 reads back as false.
    /// </summary>
    [ProtoMember(16, IsRequired = false, Name=@"isLongPass", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
            public bool isLongPass
            {
                get { return _isLongPass; }
                set { _isLongPass = value;
                    this.OnPropertyChanged("isLongPass");
                }
            }

            private CharacterBehaviour.ID _behaviour;
    [ProtoMember(17, IsRequired = false, Name=@"behaviour", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(CharacterBehaviour.ID.None)]
            public CharacterBehaviour.ID behaviour
            {
                get { return _behaviour; }
                set { _behaviour = value;
                    this.OnPropertyChanged("behaviour");
                }
            }

            private bool _nicePass = default(bool);
    [ProtoMember(18, IsRequired = false, Name=@"nicePass", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
            public bool nicePass
            {
                get { return _nicePass; }
                set { _nicePass = value;
                    this.OnPropertyChanged("nicePass");
                }
            }

            private float _nicePassPercent = default(float);
    /// <summary>
    /// nicePassPercent and nicePassDuration are floats whose default is 0, so a value of exactly 0
    /// is omitted when writing.
    /// </summary>
    [ProtoMember(19, IsRequired = false, Name=@"nicePassPercent", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
            public float nicePassPercent
            {
                get { return _nicePassPercent; }
                set { _nicePassPercent = value;
                    this.OnPropertyChanged("nicePassPercent");
                }
            }

            private float _nicePassDuration = default(float);
    [ProtoMember(20, IsRequired = false, Name=@"nicePassDuration", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
            public float nicePassDuration
            {
                get { return _nicePassDuration; }
                set { _nicePassDuration = value;
                    this.OnPropertyChanged("nicePassDuration");
                }
            }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        { if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }




        /// <summary>
        /// Only startPosition is cloned, and a null startPosition in from leaves to.startPosition
        /// unchanged. Up to eleven setters fire in declaration order, even for equal values.
        /// </summary>
        public static void Copy(PassBallReq from, PassBallReq to)
        {
            to.sender = from.sender;
            to.receiver = from.receiver;
            if(from.startPosition != null)
            {
                to.startPosition = from.startPosition.Clone();
            }
            to.startTime = from.startTime;
            to.animation = from.animation;
            to.passType = from.passType;
            to.isLongPass = from.isLongPass;
            to.behaviour = from.behaviour;
            to.nicePass = from.nicePass;
            to.nicePassPercent = from.nicePassPercent;
            to.nicePassDuration = from.nicePassDuration;
        }

        public static PassBallReq Copy(PassBallReq from)
        {
            PassBallReq info = new PassBallReq();
            Copy(from, info);
            return info;
        }

        public PassBallReq Clone()
        {
            return Copy(this);
        }

        public void CopyTo(PassBallReq to)
        {
            Copy(this, to);
        }

        public void CopyFrom(PassBallReq from)
        {
            Copy(from, this);
        }
    }
}
