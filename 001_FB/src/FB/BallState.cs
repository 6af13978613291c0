/*
 * Holds one snapshot of the ball's state as a protobuf-net message and answers gameplay questions
 * about it. Every method first checks a static Lua function pair. A non-null m_Hook_ function
 * takes over, and its first return value becomes the result. A non-null m_Fix_ function is called
 * with the same arguments, its return is ignored, and then the C# body runs. GetBallState picks
 * the live snapshot from the Ball singleton, and IsLongPass, IsLooseBall, IsJumpball and
 * IsShootBall classify a snapshot. Every property setter raises PropertyChanged, and DeepClone
 * uses the field-by-field Copy family unless cloneUseHelperFunction is cleared.
 */
using UnityEngine;
using System.Linq;

namespace FB
{
    /// <summary>
    /// ProtoContract maps this class to the message named BallState. The ProtoMember tag numbers
    /// below, not the property names, identify each field on the wire, so changing a tag breaks
    /// reading data written with the old one.
    /// </summary>
    [System.Serializable, ProtoBuf.ProtoContract(Name = @"BallState")]
    public class BallState : ProtoBuf.IExtensible, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Hook pair for GetBallState. Nothing in this class assigns these fields, so while they
        /// stay null only the C# body runs.
        /// </summary>
        private static LuaInterface.LuaFunction m_Hook_GetBallState = null;
        private static LuaInterface.LuaFunction m_Fix_GetBallState = null;

        /// <summary>
        /// Returns the snapshot to treat as current: while the ball's present state is OWNED, the
        /// ball's nextState is returned instead of state. Example: state.behaviour OWNED and
        /// nextState.behaviour PASS gives the PASS snapshot.
        /// </summary>
        public static BallState GetBallState()
        {
            if (m_Hook_GetBallState != null)
            {
                // The hook result is cast with as, so a Lua value that is not a BallState yields
                // null rather than an exception.
                return m_Hook_GetBallState.Call() [0] as BallState;
            }

 if (m_Fix_GetBallState != null) { m_Fix_GetBallState.Call() ; } 
            return Singleton<Ball>.Instance.state.behaviour == BallBehaviour.ID.OWNED ? Singleton<Ball>.Instance.nextState : Singleton<Ball>.Instance.state;
        }

        private static LuaInterface.LuaFunction m_Hook_DeepClone = null;
        private static LuaInterface.LuaFunction m_Fix_DeepClone = null;

        /// <summary>
        /// Produces a separate BallState. With cloneUseHelperFunction true, its initial value, this
        /// is Clone(), the field-by-field Copy. Otherwise protobuf-net serializes and deserializes
        /// the object, so only members carrying ProtoMember tags survive. The Copy path never
        /// transfers extensionObject.
        /// </summary>
        public BallState DeepClone()
        {
            if (m_Hook_DeepClone != null)
            {
                return m_Hook_DeepClone.Call(new object[] { this }) [0] as BallState;
            }

 if (m_Fix_DeepClone != null) { m_Fix_DeepClone.Call( new object[] { this } ) ; } 
if (cloneUseHelperFunction){
				return Clone();
			}else{
				return ProtoBuf.Serializer.DeepClone(this);
			}

        }

        private static LuaInterface.LuaFunction m_Hook_ToString = null;
        private static LuaInterface.LuaFunction m_Fix_ToString = null;

        /// <summary>
        /// Returns only the behaviour name, so two states with different times or positions print
        /// the same. A hook result passes through Convert.ToString, which turns null into an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            if (m_Hook_ToString != null)
            {
                return System.Convert.ToString(m_Hook_ToString.Call(new object[] { this }) [0]);
            }

 if (m_Fix_ToString != null) { m_Fix_ToString.Call( new object[] { this } ) ; } 
            string result = string.Format("{0}", behaviour.ToString());
            return result;
        }

        private static LuaInterface.LuaFunction m_Hook_IsLongPass = null;
        private static LuaInterface.LuaFunction m_Fix_IsLongPass = null;

        /// <summary>
        /// A computed check, separate from the serialized isLongPass flag, which it neither reads
        /// nor sets. A pass counts as long when the character found by passReceiver is more than 8
        /// units from the ball, measured between the YZero() forms of both positions.
        /// </summary>
        public bool IsLongPass()
        {
            if (m_Hook_IsLongPass != null)
            {
                return System.Convert.ToBoolean(m_Hook_IsLongPass.Call(new object[] { this }) [0]);
            }

 if (m_Fix_IsLongPass != null) { m_Fix_IsLongPass.Call( new object[] { this } ) ; } 
            

            // Any behaviour other than PASS has no receiver to measure against.
            if (behaviour != BallBehaviour.ID.PASS)
            {
                return false;
            }

            Character passReceiver = Character.GetByID(this.passReceiver);

            // If Character.GetByID finds nothing for the stored ID, the pass is treated as short.
            if (passReceiver == null)
            {
                return false;
            }

            float dist = Vector3.Distance(position.YZero(), passReceiver.position.YZero());
            // The comparison is strictly greater: a distance of exactly 8 returns false, and 8.5
            // returns true.
            if (dist > 8)
            {
                return true;

            }
            return false;
        }

        private static LuaInterface.LuaFunction m_Hook_IsLooseBall = null;
        private static LuaInterface.LuaFunction m_Fix_IsLooseBall = null;

        /// <summary>
        /// Decides whether the ball is free at game time _time, given the caller's previous answer
        /// lastLooseball. A definite answer comes only once this state has begun (time &lt;=
        /// _time). Before then, and for behaviours or SHOOT timings with no rule, lastLooseball is
        /// returned unchanged, which carries the previous answer forward.
        /// </summary>
        public bool IsLooseBall(float _time, bool lastLooseball)
        {
            if (m_Hook_IsLooseBall != null)
            {
                return System.Convert.ToBoolean(m_Hook_IsLooseBall.Call(new object[] { this, _time, lastLooseball }) [0]);
            }

 if (m_Fix_IsLooseBall != null) { m_Fix_IsLooseBall.Call( new object[] { this, _time, lastLooseball } ) ; } 
            // Example: with time 2.0 and _time 1.5 the switch is skipped and lastLooseball is
            // returned whatever the behaviour.
            if (time <= _time)
            {
                switch (behaviour)
                {
                    // MANUAL and PHYSICS balls are free as soon as the state starts; an OWNED ball
                    // never is.
                    case FB.BallBehaviour.ID.MANUAL:
                        return true;
                    case FB.BallBehaviour.ID.PHYSICS:
                        return true;
                    case FB.BallBehaviour.ID.OWNED:
                        return false;
                    // A shot becomes loose only from loseballTime on. Example with time 2 and
                    // loseballTime 3: _time 2.5 returns lastLooseball. _time 3 returns true in
                    // training, and outside training returns !goalIn, so a shot marked as scored
                    // is not loose.
                    case FB.BallBehaviour.ID.SHOOT:
                        // In both training modes goalIn is ignored.
                        if (GameModeHelper.isTraining || GameModeHelper.isBasicTraining)
                        {
                            if (loseballTime <= _time)
                                return true;
                        }
                        else
                        {
                            if (loseballTime <= _time)
                                return !goalIn;
                        }
                        // Reached while loseballTime is still ahead; control falls through to
                        // return lastLooseball.
                        break;
                    default:
                        break;
                }
            }
            return lastLooseball;
        }

        private static LuaInterface.LuaFunction m_Hook_IsJumpball = null;
        private static LuaInterface.LuaFunction m_Fix_IsJumpball = null;

        /// <summary>
        /// Resolves the animation name through BallAnimation.Find and reports whether its type is
        /// JUMPBALL. A name that Find does not resolve (null) gives false, and the behaviour field
        /// plays no part.
        /// </summary>
        public bool IsJumpball()
        {
            if (m_Hook_IsJumpball != null)
            {
                return System.Convert.ToBoolean(m_Hook_IsJumpball.Call(new object[] { this }) [0]);
            }

 if (m_Fix_IsJumpball != null) { m_Fix_IsJumpball.Call( new object[] { this } ) ; } 
            BallAnimation ballAnim = BallAnimation.Find(animation);
            if (ballAnim != null && ballAnim.type == BallBehaviour.Type.JUMPBALL)
            {
                return true;
            }

            return false;
        }

        private static LuaInterface.LuaFunction m_Hook_IsShootBall = null;
        private static LuaInterface.LuaFunction m_Fix_IsShootBall = null;

        public bool IsShootBall()
        {
            if (m_Hook_IsShootBall != null)
            {
                return System.Convert.ToBoolean(m_Hook_IsShootBall.Call(new object[] { this }) [0]);
            }

 if (m_Fix_IsShootBall != null) { m_Fix_IsShootBall.Call( new object[] { this } ) ; } 
            // IsJumpball runs first, including its own hook pair, and a SHOOT state driven by a
            // jump-ball animation is not counted as a shot.
            return !IsJumpball() && behaviour == BallBehaviour.ID.SHOOT;
        }

        #region Field

        /// <summary>
        /// Tags 1 and 2 are required, so protobuf-net always writes them. TwosComplement stores the
        /// enum as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"behaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BallBehaviour.ID behaviour
        {
            get { return _behaviour; }
            set
            {
                _behaviour = value;
                this.OnPropertyChanged("behaviour");
            }
        } private BallBehaviour.ID _behaviour;

        /// <summary>
        /// Game time at which this state starts; IsLooseBall compares it with the query time.
        /// FixedSize writes the float as 4 raw bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float time
        {
            get { return _time; }
            set
            {
                _time = value;
                this.OnPropertyChanged("time");
            }
        } private float _time;

        /// <summary>
        /// Optional and null by default. IsLongPass measures from it, and Copy replaces the
        /// target's position only when the source's is non-null.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 position
        {
            get { return _position; }
            set
            {
                _position = value;
                this.OnPropertyChanged("position");
            }
        } private FB.Vec3 _position = null;

        /// <summary>
        /// Optional members whose value equals their DefaultValue are left out when serializing and
        /// keep the field initializer when reading. Each DefaultValue attribute must therefore
        /// match the initializer beside it, or a round trip changes the value.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint charID
        {
            get { return _charID; }
            set
            {
                _charID = value;
                this.OnPropertyChanged("charID");
            }
        } private uint _charID = default(uint);

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"charBehaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(FB.CharacterBehaviour.ID.None)]
        public CharacterBehaviour.ID charBehaviour
        {
            get { return _charBehaviour; }
            set
            {
                _charBehaviour = value;
                this.OnPropertyChanged("charBehaviour");
            }
        } private CharacterBehaviour.ID _charBehaviour = CharacterBehaviour.ID.None;

        /// <summary>
        /// Name resolved by BallAnimation.Find in IsJumpball.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"animation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string animation
        {
            get { return _animation; }
            set
            {
                _animation = value;
                this.OnPropertyChanged("animation");
            }
        } private string _animation = string.Empty;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"real_charBehaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(FB.CharacterBehaviour.ID.None)]
        public CharacterBehaviour.ID real_charBehaviour
        {
            get { return _real_charBehaviour; }
            set
            {
                _real_charBehaviour = value;
                this.OnPropertyChanged("real_charBehaviour");
            }
        } private CharacterBehaviour.ID _real_charBehaviour = CharacterBehaviour.ID.None;

        /// <summary>
        /// Tag numbers jump from 7 to 20 here, and later to 30 and 40. Unused numbers are simply
        /// absent from the wire, and new members need numbers not already taken.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(BallBehaviour.Type.RANGE_SHOOT)]
        public BallBehaviour.Type type
        {
            get { return _type; }
            set
            {
                _type = value;
                this.OnPropertyChanged("type");
            }
        } private BallBehaviour.Type _type = BallBehaviour.Type.RANGE_SHOOT;
        [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name = @"threePoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool threePoint
        {
            get { return _threePoint; }
            set
            {
                _threePoint = value;
                this.OnPropertyChanged("threePoint");
            }
        } private bool _threePoint = default(bool);
        /// <summary>
        /// Outside training, a SHOOT that has reached loseballTime is loose only while this is
        /// false.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name = @"goalIn", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool goalIn
        {
            get { return _goalIn; }
            set
            {
                _goalIn = value;
                this.OnPropertyChanged("goalIn");
            }
        } private bool _goalIn = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name = @"marked", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool marked
        {
            get { return _marked; }
            set
            {
                _marked = value;
                this.OnPropertyChanged("marked");
            }
        } private bool _marked = default(bool);
        /// <summary>
        /// Read by IsLooseBall: from this time on, a SHOOT state can be loose.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name = @"loseballTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float loseballTime
        {
            get { return _loseballTime; }
            set
            {
                _loseballTime = value;
                this.OnPropertyChanged("loseballTime");
            }
        } private float _loseballTime = default(float);
        [global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false, Name = @"cancelTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float cancelTime
        {
            get { return _cancelTime; }
            set
            {
                _cancelTime = value;
                this.OnPropertyChanged("cancelTime");
            }
        } private float _cancelTime = default(float);
        [global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = false, Name = @"charanim", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string charanim
        {
            get { return _charanim; }
            set
            {
                _charanim = value;
                this.OnPropertyChanged("charanim");
            }
        } private string _charanim = string.Empty;
        [global::ProtoBuf.ProtoMemberAttribute(27, IsRequired = false, Name = @"reservedtime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float reservedtime
        {
            get { return _reservedtime; }
            set
            {
                _reservedtime = value;
                this.OnPropertyChanged("reservedtime");
            }
        } private float _reservedtime = default(float);
        [global::ProtoBuf.ProtoMemberAttribute(28, IsRequired = false, Name = @"passiveSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint passiveSkillId
        {
            get { return _passiveSkillId; }
            set
            {
                _passiveSkillId = value;
                this.OnPropertyChanged("passiveSkillId");
            }
        } private uint _passiveSkillId = default(uint);
        /// <summary>
        /// Handled like position: a null source velocity leaves the target's value in place during
        /// Copy.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(30, IsRequired = false, Name = @"velocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public FB.Vec3 velocity
        {
            get { return _velocity; }
            set
            {
                _velocity = value;
                this.OnPropertyChanged("velocity");
            }
        } private FB.Vec3 _velocity = null;
        [global::ProtoBuf.ProtoMemberAttribute(31, IsRequired = false, Name = @"canOtherTeamPickUp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool canOtherTeamPickUp
        {
            get { return _canOtherTeamPickUp; }
            set
            {
                _canOtherTeamPickUp = value;
                this.OnPropertyChanged("canOtherTeamPickUp");
            }
        } private bool _canOtherTeamPickUp = default(bool);
        /// <summary>
        /// Character ID looked up by IsLongPass.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(40, IsRequired = false, Name = @"passReceiver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint passReceiver
        {
            get { return _passReceiver; }
            set
            {
                _passReceiver = value;
                this.OnPropertyChanged("passReceiver");
            }
        } private uint _passReceiver = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(41, IsRequired = false, Name = @"passType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(BallBehaviour.PassType.CHEST)]
        public BallBehaviour.PassType passType
        {
            get { return _passType; }
            set
            {
                _passType = value;
                this.OnPropertyChanged("passType");
            }
        } private BallBehaviour.PassType _passType = BallBehaviour.PassType.CHEST;
        [global::ProtoBuf.ProtoMemberAttribute(42, IsRequired = false, Name = @"nicePass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool nicePass
        {
            get { return _nicePass; }
            set
            {
                _nicePass = value;
                this.OnPropertyChanged("nicePass");
            }
        } private bool _nicePass = default(bool);
        /// <summary>
        /// Stored flag, independent of the IsLongPass() computation.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(43, IsRequired = false, Name = @"isLongPass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isLongPass
        {
            get { return _isLongPass; }
            set
            {
                _isLongPass = value;
                this.OnPropertyChanged("isLongPass");
            }
        } private bool _isLongPass = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(44, IsRequired = false, Name = @"passintercepter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(uint.MinValue)]
        public uint passintercepter
        {
            get { return _passintercepter; }
            set
            {
                _passintercepter = value;
                this.OnPropertyChanged("passintercepter");
            }
        } private uint _passintercepter = uint.MinValue;
        [global::ProtoBuf.ProtoMemberAttribute(45, IsRequired = false, Name = @"duration", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                this.OnPropertyChanged("duration");
            }
        } private float _duration = default(float);
        [global::ProtoBuf.ProtoMemberAttribute(46, IsRequired = false, Name = @"passLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint passLevel
        {
            get { return _passLevel; }
            set
            {
                _passLevel = value;
                this.OnPropertyChanged("passLevel");
            }
        } private uint _passLevel = default(uint);
        [global::ProtoBuf.ProtoMemberAttribute(47, IsRequired = false, Name = @"nicepassPercent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float nicepassPercent
        {
            get { return _nicepassPercent; }
            set
            {
                _nicepassPercent = value;
                this.OnPropertyChanged("nicepassPercent");
            }
        } private float _nicepassPercent = default(float);
        [global::ProtoBuf.ProtoMemberAttribute(48, IsRequired = false, Name = @"nicepassTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float nicepassTime
        {
            get { return _nicepassTime; }
            set
            {
                _nicepassTime = value;
                this.OnPropertyChanged("nicepassTime");
            }
        } private float _nicepassTime = default(float);
        [global::ProtoBuf.ProtoMemberAttribute(49, IsRequired = false, Name = @"wideopen", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool wideopen
        {
            get { return _wideopen; }
            set
            {
                _wideopen = value;
                this.OnPropertyChanged("wideopen");
            }
        } private bool _wideopen = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(50, IsRequired = false, Name = @"shootcancel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool shootcancel
        {
            get { return _shootcancel; }
            set
            {
                _shootcancel = value;
                this.OnPropertyChanged("shootcancel");
            }
        } private bool _shootcancel = default(bool);
        /// <summary>
        /// Raised by every setter on each assignment, even when the new value equals the old one,
        /// so Copy fires one notification per property it assigns.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// protobuf-net keeps fields whose tags this class does not declare in extensionObject. The
        /// object is created on demand when createIfMissing is true, and Copy does not touch it.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// A global switch shared by every instance: true makes DeepClone use the field-by-field
        /// Copy, and false makes it use the protobuf round trip.
        /// </summary>
        public static bool cloneUseHelperFunction = true;
        /// <summary>
        /// Writes each property of from onto to, so to raises PropertyChanged for each one, and
        /// both arguments must be non-null. position and velocity are Clone()d rather than shared,
        /// but only when the source value is non-null; otherwise to keeps whatever it already held.
        /// That matters for CopyTo and CopyFrom onto an existing object. Strings are shared, which
        /// is harmless because they are immutable.
        /// </summary>
        public static void Copy(BallState from, BallState to)
        {
            to.behaviour = from.behaviour;
            to.time = from.time;
            if (from.position != null)
            {
                to.position = from.position.Clone();
            }
            to.charID = from.charID;
            to.charBehaviour = from.charBehaviour;
            to.animation = from.animation;
            to.real_charBehaviour = from.real_charBehaviour;
            to.type = from.type;
            to.threePoint = from.threePoint;
            to.goalIn = from.goalIn;
            to.marked = from.marked;
            to.loseballTime = from.loseballTime;
            to.cancelTime = from.cancelTime;
            to.charanim = from.charanim;
            to.reservedtime = from.reservedtime;
            to.passiveSkillId = from.passiveSkillId;
            if (from.velocity != null)
            {
                to.velocity = from.velocity.Clone();
            }
            to.canOtherTeamPickUp = from.canOtherTeamPickUp;
            to.passReceiver = from.passReceiver;
            to.passType = from.passType;
            to.nicePass = from.nicePass;
            to.isLongPass = from.isLongPass;
            to.passintercepter = from.passintercepter;
            to.duration = from.duration;
            to.passLevel = from.passLevel;
            to.nicepassPercent = from.nicepassPercent;
            to.nicepassTime = from.nicepassTime;
            to.wideopen = from.wideopen;
            to.shootcancel = from.shootcancel;
        }

        /// <summary>
        /// The fresh target starts with the field initializers, so a null position or velocity in
        /// from stays null in the copy.
        /// </summary>
        public static BallState Copy(BallState from)
        {
            BallState to = new BallState();
            BallState.Copy(from, to);
            return to;
        }
        public BallState Clone()
        {
            return BallState.Copy(this);
        }

        /// <summary>
        /// CopyTo and CopyFrom reuse an existing object and keep its PropertyChanged subscribers,
        /// which then see one notification per copied property.
        /// </summary>
        public void CopyTo(BallState to)
        {
            BallState.Copy(this, to);
        }

        public void CopyFrom(BallState from)
        {
            BallState.Copy(from, this);
        }
    }
}
