/*
 * Holds one character's networked state as a protobuf-net message. Each property is a tagged
 * ProtoMember whose setter stores the value and then raises PropertyChanged with the property's
 * name, so listeners hear about every assignment. DeepClone takes one of two paths, chosen by a
 * static flag shared by all instances: the hand-written chain Clone → Copy(from) → Copy(from, to),
 * or a round trip through ProtoBuf.Serializer.DeepClone. Copy writes through the public setters
 * and clones each Vec3 while sharing strings. The nested enums ActionMode, ActionType and StateID
 * are part of the wire contract, and the Team constants sit beside them.
 */
using System;
using System.ComponentModel;

namespace FB
{
    /// <summary>
    /// The contract name and each member's tag number are what identify data on the wire, so
    /// renumbering a tag or reusing a retired one makes messages written with the old layout decode
    /// into the wrong members. A new field needs a tag not yet used here; the numbers run in groups
    /// with gaps, such as 10–15, 20, 30 and 32–37.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name=@"CharacterState")]
    public class CharacterState : ProtoBuf.IExtensible, INotifyPropertyChanged
    {
        /// <summary>
        /// Process-wide switch read by DeepClone on every call: true takes the hand-written Copy
        /// path, false the serializer round trip. Changing it affects every instance at once, and
        /// nothing here synchronizes access to it.
        /// </summary>
        public static bool cloneUseHelperFunction = true;
        /// <summary>
        /// Parameterless constructor used by Copy(from) and by protobuf-net when deserializing, so
        /// the field initializers below supply the value of any optional member that a message
        /// leaves out.
        /// </summary>
        public CharacterState() {}
        /// <summary>
        /// Both paths lose serverTime and resended, which are neither ProtoMembers nor listed in
        /// Copy, so the clone has them at 0 and false. The Copy path also leaves extensionObject
        /// empty and carries only what Copy lists; a property added to the contract but not to Copy
        /// survives cloning only when cloneUseHelperFunction is false.
        /// </summary>
        public CharacterState DeepClone() {
          if (cloneUseHelperFunction) {
            return Clone();
          } else {
            // Writes and rereads the whole message, so the result matches exactly what the wire
            // format would carry.
            return ProtoBuf.Serializer.DeepClone<CharacterState>(this);
          }
        }
        
        private CharacterBehaviour.ID _behaviour;
        /// <summary>
        /// behaviour, turn and timeStamp are the only IsRequired members, so protobuf-net always
        /// writes them, even at zero; every other member carries a DefaultValue and is left off the
        /// wire when it equals that value.
        /// </summary>
        [ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"behaviour", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public CharacterBehaviour.ID behaviour
        {
          get { return _behaviour; }
          // The setter raises PropertyChanged even when the new value equals the old one; every
          // property below follows the same pattern.
          set { _behaviour = value; OnPropertyChanged("behaviour"); }
        }
        
        private uint _turn;
        /// <summary>
        /// TwosComplement on a uint writes a plain varint, so a turn value under 128 takes a single
        /// byte.
        /// </summary>
        [ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"turn", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint turn
        {
          get { return _turn; }
          set { _turn = value; OnPropertyChanged("turn"); }
        }
        
        private float _timeStamp;
        /// <summary>
        /// FixedSize writes each float as four bytes regardless of its value; all float members
        /// here use it.
        /// </summary>
        [ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"timeStamp", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float timeStamp
        {
          get { return _timeStamp; }
          set { _timeStamp = value; OnPropertyChanged("timeStamp"); }
        }
        
        /// <summary>
        /// First optional member: a packetindex of 0 is left off the wire and reads back as 0, so a
        /// sent 0 cannot be told apart from one that was never set.
        /// </summary>
        private uint _packetindex = default(uint);
        [ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"packetindex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint packetindex
        {
          get { return _packetindex; }
          set { _packetindex = value; OnPropertyChanged("packetindex"); }
        }
        
        /// <summary>
        /// The initializer and the DefaultValue must stay equal. protobuf-net omits a value equal
        /// to DefaultValue when writing, and a reader that finds the field missing keeps the
        /// constructor's value. With both at Prepare, Prepare is omitted and read back as Prepare,
        /// while None (0) is written explicitly; if only the initializer changed to None, a sent
        /// Prepare would arrive as None.
        /// </summary>
        private CharacterState.ActionMode _actionmode = CharacterState.ActionMode.Prepare;
        [ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"actionmode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CharacterState.ActionMode.Prepare)]
        public CharacterState.ActionMode actionmode
        {
          get { return _actionmode; }
          set { _actionmode = value; OnPropertyChanged("actionmode"); }
        }
        
        /// <summary>
        /// Default is both the initializer and the DefaultValue, so ordinary actions add nothing to
        /// the message; only the other kinds, such as Dunk or Pass, are written.
        /// </summary>
        private CharacterState.ActionType _actiontype = CharacterState.ActionType.Default;
        [ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"actiontype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CharacterState.ActionType.Default)]
        public CharacterState.ActionType actiontype
        {
          get { return _actiontype; }
          set { _actiontype = value; OnPropertyChanged("actiontype"); }
        }
        
        private float _time = default(float);
        /// <summary>
        /// Tags above 15 need a two-byte key on the wire, so time and every member after it cost
        /// one byte more per field than the members tagged 10 to 15.
        /// </summary>
        [ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"time", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float time
        {
          get { return _time; }
          set { _time = value; OnPropertyChanged("time"); }
        }
        
        /// <summary>
        /// Public field outside the contract: it is not serialized, raises no change event, is
        /// skipped by Copy, and starts at 0, since new float() is 0f.
        /// </summary>
        public float serverTime = new float(); //서버에서 뿌려준 서버 타임스탬프
        
        /// <summary>
        /// Also outside the contract and skipped by Copy, so a cloned or deserialized state starts
        /// with it false.
        /// </summary>
        public bool resended = false;
        
        private Vec3 _position = default(Vec3);
        /// <summary>
        /// Vec3 members default to null and use DataFormat.Default, which writes them as nested
        /// messages. A null Vec3 is not written and a reader leaves it null, so code reading any of
        /// these properties must allow for null.
        /// </summary>
        [ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"position", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 position
        {
          get { return _position; }
          set { _position = value; OnPropertyChanged("position"); }
        }
        
        private Vec3 _targetPosition = default(Vec3);
        [ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"targetPosition", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 targetPosition
        {
          get { return _targetPosition; }
          set { _targetPosition = value; OnPropertyChanged("targetPosition"); }
        }
        
        private Vec3 _velocity = default(Vec3);
        [ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"velocity", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 velocity
        {
          get { return _velocity; }
          set { _velocity = value; OnPropertyChanged("velocity"); }
        }
        
        private Vec3 _targetVelocity = default(Vec3);
        [ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"targetVelocity", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 targetVelocity
        {
          get { return _targetVelocity; }
          set { _targetVelocity = value; OnPropertyChanged("targetVelocity"); }
        }
        
        private float _yaw = default(float);
        [ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"yaw", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float yaw
        {
          get { return _yaw; }
          set { _yaw = value; OnPropertyChanged("yaw"); }
        }
        
        private uint _lookTarget = default(uint);
        /// <summary>
        /// A uint defaulting to 0, so a 0 is never sent and reads back the same as a field left
        /// unset; markTarget, receiver, intercepter and ColideTarget follow the same pattern.
        /// </summary>
        [ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"lookTarget", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint lookTarget
        {
          get { return _lookTarget; }
          set { _lookTarget = value; OnPropertyChanged("lookTarget"); }
        }
        
        private Vec3 _lookTargetPos = default(Vec3);
        [ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"lookTargetPos", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 lookTargetPos
        {
          get { return _lookTargetPos; }
          set { _lookTargetPos = value; OnPropertyChanged("lookTargetPos"); }
        }
        
        private string _mecanim = string.Empty;
        /// <summary>
        /// Strings start as string.Empty to match DefaultValue(""), so an empty string is omitted
        /// on the wire and a missing field reads back as empty rather than null.
        /// </summary>
        [ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"mecanim", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mecanim
        {
          get { return _mecanim; }
          set { _mecanim = value; OnPropertyChanged("mecanim"); }
        }
        
        private string _charanim = string.Empty;
        [ProtoBuf.ProtoMember(41, IsRequired = false, Name=@"charanim", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string charanim
        {
          get { return _charanim; }
          set { _charanim = value; OnPropertyChanged("charanim"); }
        }
        
        private Vec3 _rootAnimScale = default(Vec3);
        [ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"rootAnimScale", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 rootAnimScale
        {
          get { return _rootAnimScale; }
          set { _rootAnimScale = value; OnPropertyChanged("rootAnimScale"); }
        }
        
        private bool _forceAnimPlay = default(bool);
        [ProtoBuf.ProtoMember(43, IsRequired = false, Name=@"forceAnimPlay", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool forceAnimPlay
        {
          get { return _forceAnimPlay; }
          set { _forceAnimPlay = value; OnPropertyChanged("forceAnimPlay"); }
        }
        
        private bool _giveMeTheBall = default(bool);
        /// <summary>
        /// bool members default to false and are written only when true.
        /// </summary>
        [ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"giveMeTheBall", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool giveMeTheBall
        {
          get { return _giveMeTheBall; }
          set { _giveMeTheBall = value; OnPropertyChanged("giveMeTheBall"); }
        }
        
        private uint _markTarget = default(uint);
        [ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"markTarget", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint markTarget
        {
          get { return _markTarget; }
          set { _markTarget = value; OnPropertyChanged("markTarget"); }
        }
        
        private bool _collision = default(bool);
        [ProtoBuf.ProtoMember(52, IsRequired = false, Name=@"collision", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool collision
        {
          get { return _collision; }
          set { _collision = value; OnPropertyChanged("collision"); }
        }
        
        private bool _cancel = default(bool);
        [ProtoBuf.ProtoMember(53, IsRequired = false, Name=@"cancel", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool cancel
        {
          get { return _cancel; }
          set { _cancel = value; OnPropertyChanged("cancel"); }
        }
        
        private bool _success = default(bool);
        [ProtoBuf.ProtoMember(60, IsRequired = false, Name=@"success", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool success
        {
          get { return _success; }
          set { _success = value; OnPropertyChanged("success"); }
        }
        
        private bool _autoMove = default(bool);
        [ProtoBuf.ProtoMember(70, IsRequired = false, Name=@"autoMove", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool autoMove
        {
          get { return _autoMove; }
          set { _autoMove = value; OnPropertyChanged("autoMove"); }
        }
        
        private uint _feverStyle = default(uint);
        [ProtoBuf.ProtoMember(80, IsRequired = false, Name=@"feverStyle", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint feverStyle
        {
          get { return _feverStyle; }
          set { _feverStyle = value; OnPropertyChanged("feverStyle"); }
        }
        
        private float _shootpercent = default(float);
        /// <summary>
        /// A shootpercent of exactly 0 is omitted; any other value is sent as four bytes after its
        /// key.
        /// </summary>
        [ProtoBuf.ProtoMember(81, IsRequired = false, Name=@"shootpercent", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float shootpercent
        {
          get { return _shootpercent; }
          set { _shootpercent = value; OnPropertyChanged("shootpercent"); }
        }
        
        private bool _shootmarked = default(bool);
        [ProtoBuf.ProtoMember(82, IsRequired = false, Name=@"shootmarked", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool shootmarked
        {
          get { return _shootmarked; }
          set { _shootmarked = value; OnPropertyChanged("shootmarked"); }
        }
        
        private Vec3 _ballPos = default(Vec3);
        [ProtoBuf.ProtoMember(83, IsRequired = false, Name=@"ballPos", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 ballPos
        {
          get { return _ballPos; }
          set { _ballPos = value; OnPropertyChanged("ballPos"); }
        }
        
        private Vec3 _ballVelocity = default(Vec3);
        [ProtoBuf.ProtoMember(84, IsRequired = false, Name=@"ballVelocity", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 ballVelocity
        {
          get { return _ballVelocity; }
          set { _ballVelocity = value; OnPropertyChanged("ballVelocity"); }
        }
        
        private float _balltime = default(float);
        [ProtoBuf.ProtoMember(85, IsRequired = false, Name=@"balltime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float balltime
        {
          get { return _balltime; }
          set { _balltime = value; OnPropertyChanged("balltime"); }
        }
        
        private uint _receiver = default(uint);
        [ProtoBuf.ProtoMember(86, IsRequired = false, Name=@"receiver", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint receiver
        {
          get { return _receiver; }
          set { _receiver = value; OnPropertyChanged("receiver"); }
        }
        
        private uint _intercepter = default(uint);
        [ProtoBuf.ProtoMember(87, IsRequired = false, Name=@"intercepter", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint intercepter
        {
          get { return _intercepter; }
          set { _intercepter = value; OnPropertyChanged("intercepter"); }
        }
        
        private BallBehaviour.PassType _passType = BallBehaviour.PassType.CHEST;
        /// <summary>
        /// Initialized to CHEST and defaulting to CHEST, so a chest pass adds nothing to the
        /// message. The integer value of each PassType member is what gets sent, so those numbers
        /// must stay fixed.
        /// </summary>
        [ProtoBuf.ProtoMember(88, IsRequired = false, Name=@"passType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(BallBehaviour.PassType.CHEST)]
        public BallBehaviour.PassType passType
        {
          get { return _passType; }
          set { _passType = value; OnPropertyChanged("passType"); }
        }
        
        private string _ballanimation = string.Empty;
        [ProtoBuf.ProtoMember(89, IsRequired = false, Name=@"ballanimation", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ballanimation
        {
          get { return _ballanimation; }
          set { _ballanimation = value; OnPropertyChanged("ballanimation"); }
        }
        
        private bool _isLongPass = default(bool);
        [ProtoBuf.ProtoMember(90, IsRequired = false, Name=@"isLongPass", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isLongPass
        {
          get { return _isLongPass; }
          set { _isLongPass = value; OnPropertyChanged("isLongPass"); }
        }
        
        private Vec3 _shootfutureposition = default(Vec3);
        [ProtoBuf.ProtoMember(91, IsRequired = false, Name=@"shootfutureposition", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 shootfutureposition
        {
          get { return _shootfutureposition; }
          set { _shootfutureposition = value; OnPropertyChanged("shootfutureposition"); }
        }
        
        private Vec3 _ServerStartPos = default(Vec3);
        [ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"ServerStartPos", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 ServerStartPos
        {
          get { return _ServerStartPos; }
          set { _ServerStartPos = value; OnPropertyChanged("ServerStartPos"); }
        }
        
        private Vec3 _ServerDestPos = default(Vec3);
        [ProtoBuf.ProtoMember(101, IsRequired = false, Name=@"ServerDestPos", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 ServerDestPos
        {
          get { return _ServerDestPos; }
          set { _ServerDestPos = value; OnPropertyChanged("ServerDestPos"); }
        }
        
        private float _ServerMoveTime = default(float);
        [ProtoBuf.ProtoMember(102, IsRequired = false, Name=@"ServerMoveTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float ServerMoveTime
        {
          get { return _ServerMoveTime; }
          set { _ServerMoveTime = value; OnPropertyChanged("ServerMoveTime"); }
        }
        
        private Vec3 _ClientDirectionVector = default(Vec3);
        [ProtoBuf.ProtoMember(103, IsRequired = false, Name=@"ClientDirectionVector", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Vec3 ClientDirectionVector
        {
          get { return _ClientDirectionVector; }
          set { _ClientDirectionVector = value; OnPropertyChanged("ClientDirectionVector"); }
        }
        
        private float _GameStartTime = default(float);
        [ProtoBuf.ProtoMember(104, IsRequired = false, Name=@"GameStartTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float GameStartTime
        {
          get { return _GameStartTime; }
          set { _GameStartTime = value; OnPropertyChanged("GameStartTime"); }
        }
        
        private float _ServerLastestTime = default(float);
        [ProtoBuf.ProtoMember(105, IsRequired = false, Name=@"ServerLastestTime", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float ServerLastestTime
        {
          get { return _ServerLastestTime; }
          set { _ServerLastestTime = value; OnPropertyChanged("ServerLastestTime"); }
        }
        
        private uint _ColideTarget = default(uint);
        [ProtoBuf.ProtoMember(106, IsRequired = false, Name=@"ColideTarget", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint ColideTarget
        {
          get { return _ColideTarget; }
          set { _ColideTarget = value; OnPropertyChanged("ColideTarget"); }
        }
        
        private float _fNetworkLatency = default(float);
        [ProtoBuf.ProtoMember(110, IsRequired = false, Name=@"fNetworkLatency", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float fNetworkLatency
        {
          get { return _fNetworkLatency; }
          set { _fNetworkLatency = value; OnPropertyChanged("fNetworkLatency"); }
        }
        
        private CharacterState.StateID _statID = CharacterState.StateID.Move;
        /// <summary>
        /// Move is the DefaultValue, so only Stop and Collide are written for this tag, and a
        /// message without it yields Move.
        /// </summary>
        [ProtoBuf.ProtoMember(120, IsRequired = false, Name=@"statID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CharacterState.StateID.Move)]
        public CharacterState.StateID statID
        {
          get { return _statID; }
          set { _statID = value; OnPropertyChanged("statID"); }
        }
        
        private uint _passLevel = default(uint);
        [ProtoBuf.ProtoMember(121, IsRequired = false, Name=@"passLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint passLevel
        {
          get { return _passLevel; }
          set { _passLevel = value; OnPropertyChanged("passLevel"); }
        }
        
        private string _category = string.Empty;
        [ProtoBuf.ProtoMember(122, IsRequired = false, Name=@"category", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string category
        {
          get { return _category; }
          set { _category = value; OnPropertyChanged("category"); }
        }
        
        private ActionFailType _actionfailtype = ActionFailType.None;
        /// <summary>
        /// ActionFailType.None serves as both initializer and DefaultValue, so a state without a
        /// failure sends nothing for this tag.
        /// </summary>
        [ProtoBuf.ProtoMember(123, IsRequired = false, Name=@"actionfailtype", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(ActionFailType.None)]
        public ActionFailType actionfailtype
        {
          get { return _actionfailtype; }
          set { _actionfailtype = value; OnPropertyChanged("actionfailtype"); }
        }
        
        private bool _forcedTracing = default(bool);
        [ProtoBuf.ProtoMember(124, IsRequired = false, Name=@"forcedTracing", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool forcedTracing
        {
          get { return _forcedTracing; }
          set { _forcedTracing = value; OnPropertyChanged("forcedTracing"); }
        }
        
        /// <summary>
        /// Raised by every contract property setter with the property's own name. Copy and CopyFrom
        /// therefore raise it once per assigned property on the target, in Copy's order rather than
        /// tag order.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Virtual, so a derived class can observe every property change in one place, or suppress
        /// it by not calling the base method.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName) {
          // The handler is read into a local once, so a subscriber removed between the null check
          // and the call cannot leave a null delegate to invoke.
          var handler = PropertyChanged;
          if (null != handler) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Storage protobuf-net uses for fields it reads but this contract does not declare; it is
        /// allocated only when GetExtensionObject is called with createIfMissing true. Copy never
        /// touches it.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, reachable only through a ProtoBuf.IExtensible
        /// reference; the static helper creates the extension on demand and stores it back through
        /// the ref argument.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return  ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        /// <summary>
        /// Copies every contract property from one state into another through the setters. Value
        /// types, enums and strings are assigned directly, and each non-null Vec3 is replaced with
        /// the result of its Clone. Both arguments must be non-null, or the first access throws
        /// NullReferenceException.
        /// </summary>
        public static void Copy(CharacterState from, CharacterState to) {
          to.behaviour = from.behaviour;
          to.turn = from.turn;
          to.timeStamp = from.timeStamp;
          to.packetindex = from.packetindex;
          to.time = from.time;
          // A null Vec3 in the source skips the assignment. For example, if from.position is null
          // and to.position already holds a vector, to.position keeps that vector after this line.
          // Every Vec3 line below behaves the same way.
          if (from.position != null) to.position = from.position.Clone();
          if (from.targetPosition != null) to.targetPosition = from.targetPosition.Clone();
          if (from.velocity != null) to.velocity = from.velocity.Clone();
          if (from.targetVelocity != null) to.targetVelocity = from.targetVelocity.Clone();
          to.yaw = from.yaw;
          to.lookTarget = from.lookTarget;
          if (from.lookTargetPos != null) to.lookTargetPos = from.lookTargetPos.Clone();
          to.mecanim = from.mecanim;
          to.charanim = from.charanim;
          if (from.rootAnimScale != null) to.rootAnimScale = from.rootAnimScale.Clone();
          to.forceAnimPlay = from.forceAnimPlay;
          to.giveMeTheBall = from.giveMeTheBall;
          to.markTarget = from.markTarget;
          to.collision = from.collision;
          to.cancel = from.cancel;
          to.success = from.success;
          to.autoMove = from.autoMove;
          to.feverStyle = from.feverStyle;
          to.shootpercent = from.shootpercent;
          to.shootmarked = from.shootmarked;
          if (from.ballPos != null) to.ballPos = from.ballPos.Clone();
          if (from.ballVelocity != null) to.ballVelocity = from.ballVelocity.Clone();
          to.balltime = from.balltime;
          to.receiver = from.receiver;
          to.intercepter = from.intercepter;
          to.passType = from.passType;
          to.ballanimation = from.ballanimation;
          to.isLongPass = from.isLongPass;
          if (from.shootfutureposition != null) to.shootfutureposition = from.shootfutureposition.Clone();
          if (from.ServerStartPos != null) to.ServerStartPos = from.ServerStartPos.Clone();
          if (from.ServerDestPos != null) to.ServerDestPos = from.ServerDestPos.Clone();
          to.ServerMoveTime = from.ServerMoveTime;
          if (from.ClientDirectionVector != null) to.ClientDirectionVector = from.ClientDirectionVector.Clone();
          to.GameStartTime = from.GameStartTime;
          to.ServerLastestTime = from.ServerLastestTime;
          to.ColideTarget = from.ColideTarget;
          to.fNetworkLatency = from.fNetworkLatency;
          to.statID = from.statID;
          to.passLevel = from.passLevel;
          to.category = from.category;
          to.actionfailtype = from.actionfailtype;
          // actionmode and actiontype are copied after everything else, so listeners see their
          // change events last, even though their tags (14 and 15) are among the lowest.
          to.actionmode = from.actionmode;
          to.actiontype = from.actiontype;
          to.forcedTracing = from.forcedTracing;
        }
        
        /// <summary>
        /// Builds a fresh state and fills it. The new object has no subscribers yet, so the setter
        /// events go unheard, and any Vec3 that is null in the source stays null in the copy.
        /// </summary>
        public static CharacterState Copy(CharacterState from) {
          var copy = new CharacterState();
          Copy(from, copy);
          return copy;
        }
        
        /// <summary>
        /// Gives the same result as DeepClone when cloneUseHelperFunction is true, without reading
        /// the flag.
        /// </summary>
        public CharacterState Clone() { return Copy(this); }
        
        /// <summary>
        /// CopyTo and CopyFrom differ only in direction. When a state is passed to its own
        /// CopyFrom, each Vec3 is replaced by a clone of itself and every property raises its
        /// change event.
        /// </summary>
        public void CopyTo(CharacterState to) { Copy(this, to); }
        
        /// <summary>
        /// Overwrites this object, so its own PropertyChanged subscribers receive one event per
        /// copied property, including properties whose values did not change.
        /// </summary>
        public void CopyFrom(CharacterState from) { Copy(from, this); }
        
        /// <summary>Team numbers, as Character.team holds them.</summary>
        public static class Team
        {
            /// <summary>
            /// Plain int constants rather than an enum in the contract, so nothing here is
            /// serialized or tagged; only code that compares team numbers reads them.
            /// </summary>
            public const int Home = 0;
            public const int Away = 1;
        }

        /// <summary>
        /// Each ProtoEnum Value equals the C# value, so the number on the wire is the enum's own
        /// integer. None, Prepare and Start must keep 0, 1 and 2 for existing messages to decode
        /// the same way.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"ActionMode")]
        public enum ActionMode
        {
            
            [ProtoBuf.ProtoEnum(Name=@"None", Value=0)]
            None = 0,

            [ProtoBuf.ProtoEnum(Name=@"Prepare", Value=1)]
            Prepare = 1,
            
            [ProtoBuf.ProtoEnum(Name=@"Start", Value=2)]
            Start = 2
        }
        
        /// <summary>
        /// Values run from 0 to 14 without gaps. A new action needs the next unused number as both
        /// its enum value and its ProtoEnum Value, since protobuf-net maps members by these
        /// numbers.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"ActionType")]
        public enum ActionType
        {
            
            [ProtoBuf.ProtoEnum(Name=@"Default", Value=0)]
            Default = 0,
            
            [ProtoBuf.ProtoEnum(Name=@"Dunk", Value=1)]
            Dunk = 1,
            
            [ProtoBuf.ProtoEnum(Name=@"Jumpshot", Value=2)]
            Jumpshot = 2,
            
            [ProtoBuf.ProtoEnum(Name=@"Postupshot", Value=3)]
            Postupshot = 3,
            
            [ProtoBuf.ProtoEnum(Name=@"Layup", Value=4)]
            Layup = 4,
            
            [ProtoBuf.ProtoEnum(Name=@"Pass", Value=5)]
            Pass = 5,
            
            [ProtoBuf.ProtoEnum(Name=@"Dribble", Value=6)]
            Dribble = 6,
            
            [ProtoBuf.ProtoEnum(Name=@"CrowdControl", Value=7)]
            CrowdControl = 7,
            
            [ProtoBuf.ProtoEnum(Name=@"Block", Value=8)]
            Block = 8,
            
            [ProtoBuf.ProtoEnum(Name=@"Rebound", Value=9)]
            Rebound = 9,
            
            [ProtoBuf.ProtoEnum(Name=@"Intercept", Value=10)]
            Intercept = 10,
            
            [ProtoBuf.ProtoEnum(Name=@"Steal", Value=11)]
            Steal = 11,
            
            [ProtoBuf.ProtoEnum(Name=@"Defence", Value=12)]
            Defence = 12,
            
            [ProtoBuf.ProtoEnum(Name=@"Penetration", Value=13)]
            Penetration = 13,
            
            [ProtoBuf.ProtoEnum(Name=@"ChipOut", Value=14)]
            ChipOut = 14
        }
        
        /// <summary>
        /// Numbered from 1 with no 0 member, so default(StateID) names no state; this is why statID
        /// is initialized to Move instead of being left at the type's default.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"StateID")]
        public enum StateID
        {
            
            [ProtoBuf.ProtoEnum(Name=@"Move", Value=1)]
            Move = 1,
            
            [ProtoBuf.ProtoEnum(Name=@"Stop", Value=2)]
            Stop = 2,
            
            [ProtoBuf.ProtoEnum(Name=@"Collide", Value=3)]
            Collide = 3
        }

    }
    
}
