/*
 * Defines protobuf-net message contracts for a networked game, each class a plain data holder
 * whose properties map to numbered protobuf fields. The wire format depends on the tag numbers and
 * data formats in the ProtoMember attributes, not on the property names. Every property setter
 * stores its value and then raises INotifyPropertyChanged, so listeners see each write, including
 * the writes made by the copy helpers. Each class has the same copy family: a static Copy(from,
 * to) does the work, and Copy(from), Clone, CopyTo and CopyFrom all route through it. Nested
 * message members (CharacterState, Vec3, CharacterInfo) are deep-copied through their own Clone,
 * while numbers, enums, booleans and strings are assigned directly.
 */
namespace FB
{
  using global::System;
  using global::ProtoBuf;
  using global::System.Collections.Generic;
  /// <summary>
  /// Pairs a character id with a nested CharacterState message; Copy clones the state so that copy
  /// and source do not share one object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RecoveryCharacterState")]
  public class RecoveryCharacterState : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Backing field. Every public property in this file follows this pattern: a private field,
    /// plus a property whose setter raises PropertyChanged after the store, even when the new value
    /// equals the old one.
    /// </summary>
    private uint _charId;
      /// <summary>
      /// Tag 1 with IsRequired makes protobuf-net write the field even when it is 0. TwosComplement
      /// encodes the uint as a plain varint, so 300 takes two bytes. Renumbering a tag breaks
      /// compatibility with any peer that uses the old number, while Name only labels the field in
      /// a generated schema.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charId
    {
      get { return _charId; }
      set { _charId = value; OnPropertyChanged("charId"); }
    }
    private CharacterState _state;
      /// <summary>
      /// DataFormat.Default on a message-typed member writes it as a length-delimited nested
      /// message.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CharacterState state
    {
      get { return _state; }
      set { _state = value; OnPropertyChanged("state"); }
    }

/// <summary>
/// Raised once per setter call with the property name. With no subscribers, a write costs only the
/// null check below.
/// </summary>
public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Virtual, so a subclass can observe every notification. It passes the literal property-name
    /// string, so renaming a property without also changing its string leaves listeners keyed to
    /// the old name.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    /// <summary>
    /// Holds fields that protobuf-net reads but that match no ProtoMember here, so they can
    /// round-trip. It stays null until the library asks with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation, reachable only through the interface. The shared
    /// Extensible helper creates the store on demand when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// Both arguments must be non-null; a null from throws NullReferenceException at the first
      /// read. The extension object is not copied, and each assignment fires PropertyChanged on the
      /// target.
      /// </summary>
      public static void Copy(RecoveryCharacterState from, RecoveryCharacterState to) {
      to.charId = from.charId;
      // The state is cloned so that later edits to one object do not show in the other. When
      // from.state is null, the target keeps whatever state it already had rather than being
      // cleared to null.
      if(from.state != null) to.state = from.state.Clone();
    }
    /// <summary>
    /// Fills a fresh instance, so when the source's state is null, the null guard in the
    /// two-argument Copy leaves the new object's state null.
    /// </summary>
    public static RecoveryCharacterState Copy(RecoveryCharacterState from) {
      RecoveryCharacterState newObject = new RecoveryCharacterState();
      Copy(from, newObject);
      return newObject;
    }
    /// <summary>
    /// Clone, CopyTo and CopyFrom are thin wrappers; changing what gets copied means editing only
    /// the two-argument Copy.
    /// </summary>
    public RecoveryCharacterState Clone() {
      return Copy(this);
    }
    /// <summary>
    /// CopyTo writes this object's values into the argument; CopyFrom does the reverse and
    /// overwrites this object.
    /// </summary>
    public void CopyTo(RecoveryCharacterState to) { Copy(this, to); }
    public void CopyFrom(RecoveryCharacterState from) { Copy(from, this); }

  }

  /// <summary>
  /// Carries two required uints and two optional floats. Only the floats use DefaultValue, so a
  /// float equal to 0 is left out of the encoded message and reads back as 0 from the field
  /// initializer.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ping")]
  public class Ping : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Required varint: an id of 0 is still written because of IsRequired.
    /// </summary>
    private uint _peerID;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"peerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint peerID
    {
      get { return _peerID; }
      set { _peerID = value; OnPropertyChanged("peerID"); }
    }
    private uint _index;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint index
    {
      get { return _index; }
      set { _index = value; OnPropertyChanged("index"); }
    }
    /// <summary>
    /// Initialized to default(float) to match the DefaultValue attribute below. protobuf-net uses
    /// that attribute to skip writing 0, so the initializer and the attribute must agree, or a
    /// decoded message could differ from the one encoded.
    /// </summary>
    private float _serverTime = default(float);
      /// <summary>
      /// FixedSize writes the float as four little-endian bytes. Protobuf floats always use this
      /// encoding, so the setting documents the layout rather than changing it.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"serverTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(float))]
    public float serverTime
    {
      get { return _serverTime; }
      set { _serverTime = value; OnPropertyChanged("serverTime"); }
    }
    private float _latency = default(float);
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"latency", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(float))]
    public float latency
    {
      get { return _latency; }
      set { _latency = value; OnPropertyChanged("latency"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// All four members are value types, so plain assignment copies them fully; there is no
      /// nested message to clone.
      /// </summary>
      public static void Copy(Ping from, Ping to) {
      to.peerID = from.peerID;
      to.index = from.index;
      to.serverTime = from.serverTime;
      to.latency = from.latency;
    }
    /// <summary>
    /// For a source whose latency is 0.5, this returns a new Ping with latency 0.5 and no
    /// PropertyChanged subscribers, since handlers belong to each instance and are not copied.
    /// </summary>
    public static Ping Copy(Ping from) {
      Ping newObject = new Ping();
      Copy(from, newObject);
      return newObject;
    }
    public Ping Clone() {
      return Copy(this);
    }
    public void CopyTo(Ping to) { Copy(this, to); }
    public void CopyFrom(Ping from) { Copy(from, this); }

  }

  /// <summary>
  /// Holds a required index and an optional float. The member name Time is capitalized in both the
  /// property and the proto Name, so the schema field is Time as well.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HeartBeat")]
  public class HeartBeat : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private uint _index;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint index
    {
      get { return _index; }
      set { _index = value; OnPropertyChanged("index"); }
    }
    /// <summary>
    /// Follows the same omit-when-zero rule as the Ping floats: a Time of 0 is not written.
    /// </summary>
    private float _Time = default(float);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(float))]
    public float Time
    {
      get { return _Time; }
      set { _Time = value; OnPropertyChanged("Time"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// Two scalar assignments make the copy complete, apart from the extension object.
      /// </summary>
      public static void Copy(HeartBeat from, HeartBeat to) {
      to.index = from.index;
      to.Time = from.Time;
    }
    public static HeartBeat Copy(HeartBeat from) {
      HeartBeat newObject = new HeartBeat();
      Copy(from, newObject);
      return newObject;
    }
    public HeartBeat Clone() {
      return Copy(this);
    }
    public void CopyTo(HeartBeat to) { Copy(this, to); }
    public void CopyFrom(HeartBeat from) { Copy(from, this); }

  }

  /// <summary>
  /// Three required fields, one of them an enum nested in CharacterBehaviour.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OwnBallReq")]
  public class OwnBallReq : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private uint _charID;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; OnPropertyChanged("charID"); }
    }
    private float _time;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float time
    {
      get { return _time; }
      set { _time = value; OnPropertyChanged("time"); }
    }
    /// <summary>
    /// Encoded as a varint of the enum's numeric value, so renumbering or reordering the enum's
    /// members changes what peers decode.
    /// </summary>
    private CharacterBehaviour.ID _charBehaviour;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charBehaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterBehaviour.ID charBehaviour
    {
      get { return _charBehaviour; }
      set { _charBehaviour = value; OnPropertyChanged("charBehaviour"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// Enum and float values are assigned directly; no cloning is needed.
      /// </summary>
      public static void Copy(OwnBallReq from, OwnBallReq to) {
      to.charID = from.charID;
      to.time = from.time;
      to.charBehaviour = from.charBehaviour;
    }
    public static OwnBallReq Copy(OwnBallReq from) {
      OwnBallReq newObject = new OwnBallReq();
      Copy(from, newObject);
      return newObject;
    }
    public OwnBallReq Clone() {
      return Copy(this);
    }
    public void CopyTo(OwnBallReq to) { Copy(this, to); }
    public void CopyFrom(OwnBallReq from) { Copy(from, this); }

  }

  /// <summary>
  /// The widest message here: twelve required members, tagged 1 through 12 in declaration order,
  /// mixing scalars, two enums, a string and a nested Vec3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ShootReq")]
  public class ShootReq : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private uint _charID;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; OnPropertyChanged("charID"); }
    }
    private CharacterBehaviour.ID _characterBehaviour;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"characterBehaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterBehaviour.ID characterBehaviour
    {
      get { return _characterBehaviour; }
      set { _characterBehaviour = value; OnPropertyChanged("characterBehaviour"); }
    }
    private BallBehaviour.Type _type;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public BallBehaviour.Type type
    {
      get { return _type; }
      set { _type = value; OnPropertyChanged("type"); }
    }
    private float _time;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float time
    {
      get { return _time; }
      set { _time = value; OnPropertyChanged("time"); }
    }
    /// <summary>
    /// Strings are written as length-prefixed UTF-8 bytes.
    /// </summary>
    private string _animation;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"animation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string animation
    {
      get { return _animation; }
      set { _animation = value; OnPropertyChanged("animation"); }
    }
    /// <summary>
    /// A required bool is written as a one-byte varint even when false.
    /// </summary>
    private bool _threePoint;
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"threePoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool threePoint
    {
      get { return _threePoint; }
      set { _threePoint = value; OnPropertyChanged("threePoint"); }
    }
    /// <summary>
    /// Nested Vec3 message. Unlike the scalars it is a reference, so Copy clones it instead of
    /// sharing it.
    /// </summary>
    private Vec3 _position;
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vec3 position
    {
      get { return _position; }
      set { _position = value; OnPropertyChanged("position"); }
    }
    private bool _goalIn;
      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"goalIn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool goalIn
    {
      get { return _goalIn; }
      set { _goalIn = value; OnPropertyChanged("goalIn"); }
    }
    private bool _marked;
      [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"marked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool marked
    {
      get { return _marked; }
      set { _marked = value; OnPropertyChanged("marked"); }
    }
    private float _loseballTime;
      [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"loseballTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float loseballTime
    {
      get { return _loseballTime; }
      set { _loseballTime = value; OnPropertyChanged("loseballTime"); }
    }
    private float _cancelTime;
      [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"cancelTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float cancelTime
    {
      get { return _cancelTime; }
      set { _cancelTime = value; OnPropertyChanged("cancelTime"); }
    }
    private uint _passiveSkillId;
      [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"passiveSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint passiveSkillId
    {
      get { return _passiveSkillId; }
      set { _passiveSkillId = value; OnPropertyChanged("passiveSkillId"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// Copies in tag order. Every member except position is a value or an immutable string, so
      /// direct assignment gives the target an independent value, and only position needs a clone.
      /// </summary>
      public static void Copy(ShootReq from, ShootReq to) {
      to.charID = from.charID;
      to.characterBehaviour = from.characterBehaviour;
      to.type = from.type;
      to.time = from.time;
      // The string reference is shared; because strings are immutable, a change on one side cannot
      // show on the other.
      to.animation = from.animation;
      to.threePoint = from.threePoint;
      // A null source position keeps the target's existing position. So a Copy onto a reused
      // object that already has a position leaves that position, while a fresh object from
      // Copy(from) keeps null.
      if(from.position != null) to.position = from.position.Clone();
      to.goalIn = from.goalIn;
      to.marked = from.marked;
      to.loseballTime = from.loseballTime;
      to.cancelTime = from.cancelTime;
      to.passiveSkillId = from.passiveSkillId;
    }
    public static ShootReq Copy(ShootReq from) {
      ShootReq newObject = new ShootReq();
      Copy(from, newObject);
      return newObject;
    }
    public ShootReq Clone() {
      return Copy(this);
    }
    public void CopyTo(ShootReq to) { Copy(this, to); }
    public void CopyFrom(ShootReq from) { Copy(from, this); }

  }

  /// <summary>
  /// Carries only the character id, so its copy family reduces to a single assignment.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ShootCancelReq")]
  public class ShootCancelReq : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private uint _charID;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; OnPropertyChanged("charID"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      public static void Copy(ShootCancelReq from, ShootCancelReq to) {
      to.charID = from.charID;
    }
    public static ShootCancelReq Copy(ShootCancelReq from) {
      ShootCancelReq newObject = new ShootCancelReq();
      Copy(from, newObject);
      return newObject;
    }
    public ShootCancelReq Clone() {
      return Copy(this);
    }
    public void CopyTo(ShootCancelReq to) { Copy(this, to); }
    public void CopyFrom(ShootCancelReq from) { Copy(from, this); }

  }

  /// <summary>
  /// Same single-field shape as ShootCancelReq, under its own contract name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ShootSuccessPacket")]
  public class ShootSuccessPacket : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private uint _charID;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; OnPropertyChanged("charID"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      public static void Copy(ShootSuccessPacket from, ShootSuccessPacket to) {
      to.charID = from.charID;
    }
    public static ShootSuccessPacket Copy(ShootSuccessPacket from) {
      ShootSuccessPacket newObject = new ShootSuccessPacket();
      Copy(from, newObject);
      return newObject;
    }
    public ShootSuccessPacket Clone() {
      return Copy(this);
    }
    public void CopyTo(ShootSuccessPacket to) { Copy(this, to); }
    public void CopyFrom(ShootSuccessPacket from) { Copy(from, this); }

  }

  /// <summary>
  /// Eight required members: two nested Vec3 values for position and velocity, and two floats, time
  /// and balltime, kept separately.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PhysicsBallReq")]
  public class PhysicsBallReq : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private uint _charID;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; OnPropertyChanged("charID"); }
    }
    private CharacterBehaviour.ID _charBehaviour;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charBehaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterBehaviour.ID charBehaviour
    {
      get { return _charBehaviour; }
      set { _charBehaviour = value; OnPropertyChanged("charBehaviour"); }
    }
    private float _time;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float time
    {
      get { return _time; }
      set { _time = value; OnPropertyChanged("time"); }
    }
    private Vec3 _position;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vec3 position
    {
      get { return _position; }
      set { _position = value; OnPropertyChanged("position"); }
    }
    private Vec3 _velocity;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"velocity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vec3 velocity
    {
      get { return _velocity; }
      set { _velocity = value; OnPropertyChanged("velocity"); }
    }
    private float _balltime;
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"balltime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float balltime
    {
      get { return _balltime; }
      set { _balltime = value; OnPropertyChanged("balltime"); }
    }
    private string _charanim;
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"charanim", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string charanim
    {
      get { return _charanim; }
      set { _charanim = value; OnPropertyChanged("charanim"); }
    }
    private BallBehaviour.Type _ballBehaviourType;
      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ballBehaviourType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public BallBehaviour.Type ballBehaviourType
    {
      get { return _ballBehaviourType; }
      set { _ballBehaviourType = value; OnPropertyChanged("ballBehaviourType"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// Position and velocity are each cloned only when non-null. For a source with a null
      /// velocity and a target that already holds one, the target keeps its old velocity while
      /// every other member is overwritten.
      /// </summary>
      public static void Copy(PhysicsBallReq from, PhysicsBallReq to) {
      to.charID = from.charID;
      to.charBehaviour = from.charBehaviour;
      to.time = from.time;
      if(from.position != null) to.position = from.position.Clone();
      if(from.velocity != null) to.velocity = from.velocity.Clone();
      to.balltime = from.balltime;
      // charanim is a string reference, shared as in ShootReq.
      to.charanim = from.charanim;
      to.ballBehaviourType = from.ballBehaviourType;
    }
    public static PhysicsBallReq Copy(PhysicsBallReq from) {
      PhysicsBallReq newObject = new PhysicsBallReq();
      Copy(from, newObject);
      return newObject;
    }
    public PhysicsBallReq Clone() {
      return Copy(this);
    }
    public void CopyTo(PhysicsBallReq to) { Copy(this, to); }
    public void CopyFrom(PhysicsBallReq from) { Copy(from, this); }

  }

  /// <summary>
  /// Five required members; result is the only member in this file declared as a signed int.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CharacterCollisionReq")]
  public class CharacterCollisionReq : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private uint _charID;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; OnPropertyChanged("charID"); }
    }
    /// <summary>
    /// TwosComplement encodes a signed int as a plain varint: 1 takes one byte, while -1 is
    /// sign-extended to 64 bits and takes ten.
    /// </summary>
    private int _result;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; OnPropertyChanged("result"); }
    }
    private float _time;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float time
    {
      get { return _time; }
      set { _time = value; OnPropertyChanged("time"); }
    }
    private Vec3 _position;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vec3 position
    {
      get { return _position; }
      set { _position = value; OnPropertyChanged("position"); }
    }
    /// <summary>
    /// Required float, written fixed-size like the other floats.
    /// </summary>
    private float _yaw;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float yaw
    {
      get { return _yaw; }
      set { _yaw = value; OnPropertyChanged("yaw"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// Only position needs a clone; result, time and yaw are values.
      /// </summary>
      public static void Copy(CharacterCollisionReq from, CharacterCollisionReq to) {
      to.charID = from.charID;
      to.result = from.result;
      to.time = from.time;
      if(from.position != null) to.position = from.position.Clone();
      to.yaw = from.yaw;
    }
    public static CharacterCollisionReq Copy(CharacterCollisionReq from) {
      CharacterCollisionReq newObject = new CharacterCollisionReq();
      Copy(from, newObject);
      return newObject;
    }
    public CharacterCollisionReq Clone() {
      return Copy(this);
    }
    public void CopyTo(CharacterCollisionReq to) { Copy(this, to); }
    public void CopyFrom(CharacterCollisionReq from) { Copy(from, this); }

  }

  /// <summary>
  /// Wraps a repeated list of CharacterInfo messages. It has no settable members, so it never
  /// raises PropertyChanged itself, and changes to the list are not reported.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CharacterInfos")]
  public class CharacterInfos : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Readonly and created eagerly, so charInfos is never null and the list instance never
    /// changes; callers and the copy helpers work by mutating it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CharacterInfo> _charInfos = new global::System.Collections.Generic.List<CharacterInfo>();
      /// <summary>
      /// No IsRequired: an empty list writes nothing, and each element is written as its own nested
      /// message under tag 1.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"charInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CharacterInfo> charInfos
    {
      // Getter only, so protobuf-net fills the existing list rather than assigning a new one.
      // Decoding into an instance that already holds items appends to them.
      get { return _charInfos; }
    }

/// <summary>
/// Declared to satisfy the interface, although nothing in this class calls OnPropertyChanged.
/// </summary>
public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// Clears the target's list, then fills it. A target that already holds 2 items ends with 3
      /// after copying a source of 3. Copying an object onto itself changes nothing. A null element
      /// throws NullReferenceException at Clone.
      /// </summary>
      public static void Copy(CharacterInfos from, CharacterInfos to) {
      // Without this guard, copying onto itself would clear the shared list before the loop reads
      // it, so the count would be 0 and every item would be lost. The guard also makes Copy(null,
      // null) return quietly, while a null on only one side throws.
      if (ReferenceEquals(from, to)) return;
      to.charInfos.Clear();
      // Each element is cloned, so the two lists hold distinct CharacterInfo objects. The loop
      // reads its bound from the source list, which the loop itself never changes.
      for(int i = 0; i < from.charInfos.Count; ++i)
        to.charInfos.Add(from.charInfos[i].Clone());
    }
    /// <summary>
    /// A fresh target starts with an empty list, so Clear does nothing and the result holds exactly
    /// one clone per source element.
    /// </summary>
    public static CharacterInfos Copy(CharacterInfos from) {
      CharacterInfos newObject = new CharacterInfos();
      Copy(from, newObject);
      return newObject;
    }
    public CharacterInfos Clone() {
      return Copy(this);
    }
    public void CopyTo(CharacterInfos to) { Copy(this, to); }
    public void CopyFrom(CharacterInfos from) { Copy(from, this); }

  }

  /// <summary>
  /// Pairs a uint effect id with a float value, both required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"runeInfo")]
  public class runeInfo : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private uint _effect_id;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"effect_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint effect_id
    {
      get { return _effect_id; }
      set { _effect_id = value; OnPropertyChanged("effect_id"); }
    }
    private float _value;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float value
    {
      // Inside the setter, value is the implicit setter parameter, not the property, so this line
      // stores the incoming number; reading the property here would need this.value.
      get { return _value; }
      set { _value = value; OnPropertyChanged("value"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// Both members are values, so a two-line copy is complete.
      /// </summary>
      public static void Copy(runeInfo from, runeInfo to) {
      to.effect_id = from.effect_id;
      to.value = from.value;
    }
    public static runeInfo Copy(runeInfo from) {
      runeInfo newObject = new runeInfo();
      Copy(from, newObject);
      return newObject;
    }
    public runeInfo Clone() {
      return Copy(this);
    }
    public void CopyTo(runeInfo to) { Copy(this, to); }
    public void CopyFrom(runeInfo from) { Copy(from, this); }

  }

  /// <summary>
  /// Pairs two required uints, id and level.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillInfo")]
  public class SkillInfo : global::ProtoBuf.IExtensible, global::System.ComponentModel.INotifyPropertyChanged
  {
    private uint _id;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; OnPropertyChanged("id"); }
    }
    private uint _level;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level
    {
      get { return _level; }
      set { _level = value; OnPropertyChanged("level"); }
    }

public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) 
    {
        if(PropertyChanged != null) 
        {
            PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      /// <summary>
      /// Plain value copy; there is no nested member to clone.
      /// </summary>
      public static void Copy(SkillInfo from, SkillInfo to) {
      to.id = from.id;
      to.level = from.level;
    }
    public static SkillInfo Copy(SkillInfo from) {
      SkillInfo newObject = new SkillInfo();
      Copy(from, newObject);
      return newObject;
    }
    public SkillInfo Clone() {
      return Copy(this);
    }
    /// <summary>
    /// As in every class here, CopyTo and CopyFrom differ only in which side is this; mixing them
    /// up overwrites the wrong object.
    /// </summary>
    public void CopyTo(SkillInfo to) { Copy(this, to); }
    public void CopyFrom(SkillInfo from) { Copy(from, this); }

  }

}
