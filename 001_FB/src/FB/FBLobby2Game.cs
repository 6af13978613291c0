/*
 * Holds one match's setup and results in a lazily loaded static object and stores it as UTF-8 XML
 * in Unity's persistent data folder. The nested enums and message classes carry protobuf-net
 * contracts, so they can also travel as protobuf. The outer class has no contract, so its own
 * fields travel only in the XML. Instance calls Load once and falls back to a new object, so
 * callers never get null. Save rewrites the whole file each time. Both Save and Load log
 * exceptions and swallow them instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// What the lobby hands to the match and the match hands back: mode, stage, characters, network
/// room, replay and results. Save writes it to a file; Instance reads that file back the first
/// time it is asked for (a missing file gives a new, empty one).
/// </summary>
public class FBLobby2Game
{
  /// <summary>
  /// 0-15 are the values of FB.GameMode, which GameModeHelper casts this to and from; SINGLE,
  /// SINGLE_NORMAL and MULTI_4ON4 are only compared against.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"GameMode")]
  public enum GameMode
  {
    /// <summary>
    /// Each ProtoEnum repeats its member's name and number. Protobuf data stores the number and XML
    /// stores the name, so both must stay stable for old data to read back.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SINGLE_1ON1", Value=0)]
    SINGLE_1ON1 = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"SINGLE_2ON2", Value=1)]
    SINGLE_2ON2 = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"SINGLE_3ON3", Value=2)]
    SINGLE_3ON3 = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_1ON1", Value=3)]
    MULTI_1ON1 = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_2ON2", Value=4)]
    MULTI_2ON2 = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_2ON2_AI2", Value=5)]
    MULTI_2ON2_AI2 = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_3ON3_AI0", Value=6)]
    MULTI_3ON3_AI0 = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_3ON3_AI2", Value=7)]
    MULTI_3ON3_AI2 = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_3ON3_AI4", Value=8)]
    MULTI_3ON3_AI4 = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"ROSTER", Value=9)]
    ROSTER = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"FREE", Value=10)]
    FREE = 10,
    [global::ProtoBuf.ProtoEnum(Name=@"REPLAY", Value=11)]
    REPLAY = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"TRAINING", Value=12)]
    TRAINING = 12,
    [global::ProtoBuf.ProtoEnum(Name=@"TUTORIAL", Value=13)]
    TUTORIAL = 13,
    [global::ProtoBuf.ProtoEnum(Name=@"BASIC_TRAINING", Value=14)]
    BASIC_TRAINING = 14,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_3ON3_TEAMCONTROL", Value=15)]
    MULTI_3ON3_TEAMCONTROL = 15,
    /// <summary>
    /// Since FB.GameMode spans 0-15, casting 16, 17 or 18 to it gives a number that no member there
    /// names.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SINGLE", Value=16)]
    SINGLE = 16,
    [global::ProtoBuf.ProtoEnum(Name=@"SINGLE_NORMAL", Value=17)]
    SINGLE_NORMAL = 17,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_4ON4", Value=18)]
    MULTI_4ON4 = 18
  }
  /// <summary>
  /// Same names and values as FB.CharacterType; the slot editor lists it from 1.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CharacterType")]
  public enum CharacterType
  {
    /// <summary>
    /// There is no 0 member, yet an unset field of this type holds 0. XmlSerializer refuses to
    /// write a value with no name, so CharacterInfo.type must hold a named member before Save,
    /// which would only log the failure.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"USER_ORIGINAL", Value=1)]
    USER_ORIGINAL = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_REMOTE", Value=2)]
    USER_REMOTE = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"AI_ORIGINAL", Value=3)]
    AI_ORIGINAL = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"AI_REMOTE", Value=4)]
    AI_REMOTE = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"AI_TRAINING", Value=5)]
    AI_TRAINING = 5
  }
  /// <summary>
  /// None is 0, the value a field of this type holds until it is set.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"StoryGameMode")]
  public enum StoryGameMode
  {
    [global::ProtoBuf.ProtoEnum(Name=@"None", Value=0)]
    None = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"NORMAL", Value=1)]
    NORMAL = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"GAME_MODE_NODE", Value=2)]
    GAME_MODE_NODE = 2
  }
  /// <summary>
  /// None is 0, the default for an unset field. PG to C run from 1 to 5.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SelectPro")]
  public enum SelectPro
  {
    [global::ProtoBuf.ProtoEnum(Name=@"None", Value=0)]
    None = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"PG", Value=1)]
    PG = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"SG", Value=2)]
    SG = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"SF", Value=3)]
    SF = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"PF", Value=4)]
    PF = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"C", Value=5)]
    C = 5
  }
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StatData")]
  public partial class StatData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// XmlSerializer and protobuf-net both build objects through a public parameterless
    /// constructor. Because a second constructor exists, this one must be written out or it would
    /// not exist.
    /// </summary>
    public StatData() {}
    /// <summary>
    /// Sets all fourteen stats in field-number order. Every parameter is a float, so the compiler
    /// cannot catch two swapped arguments.
    /// </summary>
    public StatData(float dunknLayup, float near, float middle, float threepoint, float steal, float block, float rebound, float power, float dribble, float pass, float jump, float run, float feverGauge, float feverRecovery)
    {
      // The this prefix is needed because each parameter has the same name as its property.
      // Without it, the parameter would be assigned to itself and the stat would stay 0.
      this.dunknLayup = dunknLayup;
      this.near = near;
      this.middle = middle;
      this.threepoint = threepoint;
      this.steal = steal;
      this.block = block;
      this.rebound = rebound;
      this.power = power;
      this.dribble = dribble;
      this.pass = pass;
      this.jump = jump;
      this.run = run;
      this.feverGauge = feverGauge;
      this.feverRecovery = feverRecovery;
    }

    /// <summary>
    /// Each stat is a required fixed-size float, so it is written as four bytes plus its tag even
    /// when it is 0.
    /// </summary>
    private float _dunknLayup;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dunknLayup", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dunknLayup
    {
      get { return _dunknLayup; }
      set { _dunknLayup = value; }
    }
    private float _near;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"near", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float near
    {
      get { return _near; }
      set { _near = value; }
    }
    private float _middle;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"middle", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float middle
    {
      get { return _middle; }
      set { _middle = value; }
    }
    private float _threepoint;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"threepoint", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float threepoint
    {
      get { return _threepoint; }
      set { _threepoint = value; }
    }
    private float _steal;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"steal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float steal
    {
      get { return _steal; }
      set { _steal = value; }
    }
    private float _block;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"block", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float block
    {
      get { return _block; }
      set { _block = value; }
    }
    private float _rebound;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"rebound", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float rebound
    {
      get { return _rebound; }
      set { _rebound = value; }
    }
    private float _power;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float power
    {
      get { return _power; }
      set { _power = value; }
    }
    private float _dribble;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"dribble", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dribble
    {
      get { return _dribble; }
      set { _dribble = value; }
    }
    private float _pass;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"pass", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float pass
    {
      get { return _pass; }
      set { _pass = value; }
    }
    private float _jump;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"jump", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float jump
    {
      get { return _jump; }
      set { _jump = value; }
    }
    private float _run;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"run", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float run
    {
      get { return _run; }
      set { _run = value; }
    }
    private float _feverGauge;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"feverGauge", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float feverGauge
    {
      get { return _feverGauge; }
      set { _feverGauge = value; }
    }
    private float _feverRecovery;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"feverRecovery", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float feverRecovery
    {
      get { return _feverRecovery; }
      set { _feverRecovery = value; }
    }
    /// <summary>
    /// The extension store is a private field with no public property, so XmlSerializer skips it.
    /// Only protobuf round trips keep fields this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AIActionProb")]
  public partial class AIActionProb : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Twenty-six required floats are numbered 1 to 26 in declaration order. Any new field needs an
    /// unused number, and an existing field's number must not change.
    /// </summary>
    private float _screen;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"screen", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float screen
    {
      get { return _screen; }
      set { _screen = value; }
    }
    private float _steal;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"steal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float steal
    {
      get { return _steal; }
      set { _steal = value; }
    }
    private float _block;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"block", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float block
    {
      get { return _block; }
      set { _block = value; }
    }
    private float _threePoint;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"threePoint", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float threePoint
    {
      get { return _threePoint; }
      set { _threePoint = value; }
    }
    private float _shootFake;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"shootFake", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float shootFake
    {
      get { return _shootFake; }
      set { _shootFake = value; }
    }
    private float _boxout;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"boxout", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float boxout
    {
      get { return _boxout; }
      set { _boxout = value; }
    }
    private float _defFaceup;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"defFaceup", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float defFaceup
    {
      get { return _defFaceup; }
      set { _defFaceup = value; }
    }
    private float _defStance;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"defStance", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float defStance
    {
      get { return _defStance; }
      set { _defStance = value; }
    }
    private float _defPostSpin;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"defPostSpin", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float defPostSpin
    {
      get { return _defPostSpin; }
      set { _defPostSpin = value; }
    }
    private float _dodge;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"dodge", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dodge
    {
      get { return _dodge; }
      set { _dodge = value; }
    }
    private float _dribble;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"dribble", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dribble
    {
      get { return _dribble; }
      set { _dribble = value; }
    }
    private float _threeLineMoving;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"threeLineMoving", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float threeLineMoving
    {
      get { return _threeLineMoving; }
      set { _threeLineMoving = value; }
    }
    private float _mark;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"mark", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float mark
    {
      get { return _mark; }
      set { _mark = value; }
    }
    private float _rebound;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"rebound", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float rebound
    {
      get { return _rebound; }
      set { _rebound = value; }
    }
    private float _middleShoot;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"middleShoot", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float middleShoot
    {
      get { return _middleShoot; }
      set { _middleShoot = value; }
    }
    private float _insideShoot;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"insideShoot", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float insideShoot
    {
      get { return _insideShoot; }
      set { _insideShoot = value; }
    }
    private float _noMark;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"noMark", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float noMark
    {
      get { return _noMark; }
      set { _noMark = value; }
    }
    private float _helpTeam;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"helpTeam", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float helpTeam
    {
      get { return _helpTeam; }
      set { _helpTeam = value; }
    }
    private float _idle;
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"idle", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float idle
    {
      get { return _idle; }
      set { _idle = value; }
    }
    private float _insideDunk;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"insideDunk", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float insideDunk
    {
      get { return _insideDunk; }
      set { _insideDunk = value; }
    }
    private float _keepArea;
    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"keepArea", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float keepArea
    {
      get { return _keepArea; }
      set { _keepArea = value; }
    }
    private float _layup;
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"layup", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float layup
    {
      get { return _layup; }
      set { _layup = value; }
    }
    private float _pickup;
    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"pickup", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float pickup
    {
      get { return _pickup; }
      set { _pickup = value; }
    }
    private float _postup;
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"postup", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float postup
    {
      get { return _postup; }
      set { _postup = value; }
    }
    private float _passRequest;
    [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"passRequest", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float passRequest
    {
      get { return _passRequest; }
      set { _passRequest = value; }
    }
    private float _pass;
    [global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"pass", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float pass
    {
      get { return _pass; }
      set { _pass = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillDetailInfo")]
  public partial class SkillDetailInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both fields are required unsigned varints, so small ids and levels take a single byte after
    /// the tag.
    /// </summary>
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level
    {
      get { return _level; }
      set { _level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RuneDetailInfo")]
  public partial class RuneDetailInfo : global::ProtoBuf.IExtensible
  {
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// The type is an unsigned varint, while value below is a fixed four-byte float.
    /// </summary>
    private uint _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint type
    {
      get { return _type; }
      set { _type = value; }
    }
    private float _value;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float value
    {
      get { return _value; }
      set { _value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CharacterInfo")]
  public partial class CharacterInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The uid, characterid and model are separate required uints. Nothing in this class ties one
    /// to another.
    /// </summary>
    private uint _uid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    private uint _characterid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"characterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint characterid
    {
      get { return _characterid; }
      set { _characterid = value; }
    }
    private uint _model;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"model", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint model
    {
      get { return _model; }
      set { _model = value; }
    }
    private uint _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level
    {
      get { return _level; }
      set { _level = value; }
    }
    private uint _height;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"height", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint height
    {
      get { return _height; }
      set { _height = value; }
    }
    private string _nickName;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string nickName
    {
      get { return _nickName; }
      set { _nickName = value; }
    }
    /// <summary>
    /// This uses the CharacterType nested in FBLobby2Game, not FB.CharacterType, though both share
    /// names and numbers. Converting between them needs a cast.
    /// </summary>
    private FBLobby2Game.CharacterType _type;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public FBLobby2Game.CharacterType type
    {
      get { return _type; }
      set { _type = value; }
    }
    private uint _team;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint team
    {
      get { return _team; }
      set { _team = value; }
    }
    private uint _skin_index;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"skin_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skin_index
    {
      get { return _skin_index; }
      set { _skin_index = value; }
    }
    private uint _mentoid;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"mentoid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mentoid
    {
      get { return _mentoid; }
      set { _mentoid = value; }
    }
    /// <summary>
    /// The stat and aiProb properties have no initializer, so they are null on a new CharacterInfo
    /// until they are assigned. XmlSerializer leaves out a null element.
    /// </summary>
    private FBLobby2Game.StatData _stat;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"stat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public FBLobby2Game.StatData stat
    {
      get { return _stat; }
      set { _stat = value; }
    }
    private FBLobby2Game.AIActionProb _aiProb;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"aiProb", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public FBLobby2Game.AIActionProb aiProb
    {
      get { return _aiProb; }
      set { _aiProb = value; }
    }
    /// <summary>
    /// The five repeated fields start as empty lists, so a CharacterInfo that received no entries
    /// can still be iterated without a null check.
    /// </summary>
    private global::System.Collections.Generic.List<uint> _skills = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(13, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> skills
    {
      get { return _skills; }
      set { _skills = value; }
    }
    private global::System.Collections.Generic.List<FBLobby2Game.SkillDetailInfo> _skillinfos = new global::System.Collections.Generic.List<FBLobby2Game.SkillDetailInfo>();
    [global::ProtoBuf.ProtoMember(14, Name=@"skillinfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FBLobby2Game.SkillDetailInfo> skillinfos
    {
      get { return _skillinfos; }
      set { _skillinfos = value; }
    }
    private global::System.Collections.Generic.List<FBLobby2Game.RuneDetailInfo> _runes = new global::System.Collections.Generic.List<FBLobby2Game.RuneDetailInfo>();
    [global::ProtoBuf.ProtoMember(15, Name=@"runes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FBLobby2Game.RuneDetailInfo> runes
    {
      get { return _runes; }
      set { _runes = value; }
    }
    private global::System.Collections.Generic.List<uint> _feverStyles = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(16, Name=@"feverStyles", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> feverStyles
    {
      get { return _feverStyles; }
      set { _feverStyles = value; }
    }
    private global::System.Collections.Generic.List<uint> _passives = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(17, Name=@"passives", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> passives
    {
      get { return _passives; }
      set { _passives = value; }
    }
    private uint _player_rank;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"player_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint player_rank
    {
      get { return _player_rank; }
      set { _player_rank = value; }
    }
    private uint _team_trophy;
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"team_trophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint team_trophy
    {
      get { return _team_trophy; }
      set { _team_trophy = value; }
    }
    private uint _ace;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"ace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ace
    {
      get { return _ace; }
      set { _ace = value; }
    }
    private uint _stage;
    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint stage
    {
      get { return _stage; }
      set { _stage = value; }
    }
    private uint _connectlevel;
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"connectlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint connectlevel
    {
      get { return _connectlevel; }
      set { _connectlevel = value; }
    }
    private uint _hard;
    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"hard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hard
    {
      get { return _hard; }
      set { _hard = value; }
    }
    /// <summary>
    /// This is the one signed field in CharacterInfo. With TwosComplement, a negative value is
    /// written as a ten-byte varint.
    /// </summary>
    private int _ai_type;
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"ai_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ai_type
    {
      get { return _ai_type; }
      set { _ai_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerResult")]
  public partial class PlayerResult : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// All eighteen fields are required uints, so each is written even at 0 and none can hold a
    /// negative count.
    /// </summary>
    private uint _uid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    private uint _team;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint team
    {
      get { return _team; }
      set { _team = value; }
    }
    private uint _model;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"model", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint model
    {
      get { return _model; }
      set { _model = value; }
    }
    private uint _score;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint score
    {
      get { return _score; }
      set { _score = value; }
    }
    private uint _points;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint points
    {
      get { return _points; }
      set { _points = value; }
    }
    private uint _pointstry;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"pointstry", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pointstry
    {
      get { return _pointstry; }
      set { _pointstry = value; }
    }
    private uint _threepoints;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"threepoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint threepoints
    {
      get { return _threepoints; }
      set { _threepoints = value; }
    }
    private uint _threepointstry;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"threepointstry", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint threepointstry
    {
      get { return _threepointstry; }
      set { _threepointstry = value; }
    }
    private uint _rebound;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"rebound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint rebound
    {
      get { return _rebound; }
      set { _rebound = value; }
    }
    private uint _assist;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint assist
    {
      get { return _assist; }
      set { _assist = value; }
    }
    private uint _steal;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"steal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint steal
    {
      get { return _steal; }
      set { _steal = value; }
    }
    private uint _block;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"block", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint block
    {
      get { return _block; }
      set { _block = value; }
    }
    private uint _loose;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"loose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint loose
    {
      get { return _loose; }
      set { _loose = value; }
    }
    private uint _intercept;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"intercept", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint intercept
    {
      get { return _intercept; }
      set { _intercept = value; }
    }
    private uint _pass;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"pass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pass
    {
      get { return _pass; }
      set { _pass = value; }
    }
    private uint _dunk;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"dunk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dunk
    {
      get { return _dunk; }
      set { _dunk = value; }
    }
    private uint _dribble;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"dribble", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dribble
    {
      get { return _dribble; }
      set { _dribble = value; }
    }
    private uint _highlightTurn;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"highlightTurn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint highlightTurn
    {
      get { return _highlightTurn; }
      set { _highlightTurn = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// XmlSerializer writes this enum field by member name, for example SINGLE_3ON3 rather than 2.
  /// Renaming a member therefore breaks files already saved.
  /// </summary>
  public GameMode gameMode;
  /// <summary>
  /// Both lists start empty and are written as XML elements. Every item is a nested message class
  /// whose public properties XmlSerializer writes.
  /// </summary>
  public List<CharacterInfo> characters = new List<CharacterInfo>();
  public List<PlayerResult> playerResults = new List<PlayerResult>();
  public uint stage;
  public bool replay;
  public string replayFileName;
  /// <summary>
  /// These connection values are plain public fields with no protobuf contract. They reach the next
  /// run only through the XML file that Save writes.
  /// </summary>
  public string networkKey;
  public string ip;
  public uint port;
  public uint deepAI;
  public bool bgm;
  public uint homeScore;
  public uint awayScore;

  /// <summary>
  /// The path is rebuilt on each access from Application.persistentDataPath, which Unity allows
  /// only on the main thread. The first Instance access and every Save must therefore happen there.
  /// </summary>
  public static string path { get { return Path.Combine(Application.persistentDataPath, "FBLobby2Game.xml"); } }

  /// <summary>
  /// This cache is assigned only in the Instance getter and is never cleared. A file written after
  /// the first load is not read again during the same run.
  /// </summary>
  static FBLobby2Game instance;
  public static FBLobby2Game Instance
  {
    get
    {
      // A failed Load returns null, and the as cast with ?? turns that into a new, empty object.
      // That empty object is cached, so later calls do not retry the file.
      if (instance == null)
        instance = Load(typeof(FBLobby2Game), path) as FBLobby2Game ?? new FBLobby2Game();
      return instance;
    }
  }

  /// <summary>
  /// Writes this object, which need not be the cached Instance, over the file. The cache is left as
  /// it is.
  /// </summary>
  public void Save()
  {
    Save(path, typeof(FBLobby2Game), this);
  }

  /// <summary>
  /// Writes any object as XML with the serializer for the given type. FileMode.Create truncates an
  /// existing file before writing. Encoding.UTF8 adds a byte-order mark at the start.
  /// </summary>
  public static void Save(string path, Type type, object obj)
  {
    try
    {
      // Disposing the StreamWriter flushes it and closes the FileStream it wraps, so the file is
      // released even when serialization throws.
      using (var swf = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write), Encoding.UTF8))
      {
        // Each call builds a serializer for the type. Only public read-write properties and public
        // fields are written, so static members such as path and Instance are not.
        new XmlSerializer(type).Serialize(swf, obj);
      }
    }
    catch (Exception e)
    {
      // IO and serialization errors end here, so callers get no sign that the save failed beyond
      // the logged error.
      DumpException(e);
    }
  }

  /// <summary>
  /// The arguments are type then path, the reverse of Save's order. The result is an object that
  /// the caller must cast.
  /// </summary>
  public static object Load(Type type, string path)
  {
    try
    {
      // A missing file returns a new FBLobby2Game whatever type was asked for. Instance relies on
      // this to start a first run with empty data.
      if (!File.Exists(path))
        return new FBLobby2Game();
      // FileMode.Open without an access argument asks for read-write access. A file that cannot be
      // opened for writing therefore throws and ends as a logged null.
      using (FileStream fs = new FileStream(path, FileMode.Open))
      {
        // Malformed or mismatched XML makes Deserialize throw, which the catch below turns into
        // null.
        return new XmlSerializer(type).Deserialize(fs);
      }
    }
    catch (Exception ex)
    {
      // Logging before returning null keeps the cause visible, since Instance quietly replaces the
      // null with an empty object.
      DumpException(ex);
      return null;
    }
  }

  /// <summary>
  /// Logs one error per exception in the InnerException chain, outermost first. XmlSerializer wraps
  /// the underlying error in an InvalidOperationException, so the later entries usually name the
  /// actual cause.
  /// </summary>
  public static void DumpException(Exception ex)
  {
    // The loop ends when InnerException is null, so a null argument logs nothing.
    for (; ex != null; ex = ex.InnerException)
      Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
  }
}
