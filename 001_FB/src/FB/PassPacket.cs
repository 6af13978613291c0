/*
 * Describes a pass as a protobuf-net message: behaviour and turn, the mecanimid, charanimid and
 * ballanimationid values, success, isLongPass and nicepass flags, a Vec3 position, a receiver, a
 * passType and a yaw, plus four optional members: lookTarget, markTarget, intercepter and
 * InterCepterBehaviour. Tags 1 to 12 are required; 13 to 16 may be omitted when equal to their
 * defaults. Position is the one member Copy(from, to) checks for null before copying, and Clone,
 * CopyTo and CopyFrom all rely on that static method.
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
  [global::System.Serializable, ProtoContract(Name=@"PassPacket")]
  public class PassPacket : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Called from every setter, so copying or deserializing into an instance with subscribers
    /// raises one event per assigned member.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if(PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public PassPacket() {}
    
    private CharacterBehaviour.ID _behaviour;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"behaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterBehaviour.ID behaviour
    {
      get { return _behaviour; }
      set { _behaviour = value; OnPropertyChanged("behaviour"); }
    }
    private uint _turn;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint turn
    {
      get { return _turn; }
      set { _turn = value; OnPropertyChanged("turn"); }
    }
    private uint _mecanimid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mecanimid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mecanimid
    {
      get { return _mecanimid; }
      set { _mecanimid = value; OnPropertyChanged("mecanimid"); }
    }
    private uint _charanimid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"charanimid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charanimid
    {
      get { return _charanimid; }
      set { _charanimid = value; OnPropertyChanged("charanimid"); }
    }
    private bool _success;
    /// <summary>
    /// Bools use DataFormat.Default, which writes them as a one-byte varint 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; OnPropertyChanged("success"); }
    }
    private Vec3 _position;
    /// <summary>
    /// Tag 6 is a nested Vec3 message, written as a length-prefixed submessage rather than as
    /// separate floats.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vec3 position
    {
      get { return _position; }
      set { _position = value; OnPropertyChanged("position"); }
    }
    private uint _receiver;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"receiver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint receiver
    {
      get { return _receiver; }
      set { _receiver = value; OnPropertyChanged("receiver"); }
    }
    private BallBehaviour.PassType _passType;
    /// <summary>
    /// Stores the BallBehaviour.PassType enum's numeric value as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"passType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public BallBehaviour.PassType passType
    {
      get { return _passType; }
      set { _passType = value; OnPropertyChanged("passType"); }
    }
    private bool _isLongPass;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"isLongPass", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isLongPass
    {
      get { return _isLongPass; }
      set { _isLongPass = value; OnPropertyChanged("isLongPass"); }
    }
    private uint _ballanimationid;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"ballanimationid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ballanimationid
    {
      get { return _ballanimationid; }
      set { _ballanimationid = value; OnPropertyChanged("ballanimationid"); }
    }
    private bool _nicepass;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"nicepass", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool nicepass
    {
      get { return _nicepass; }
      set { _nicepass = value; OnPropertyChanged("nicepass"); }
    }
    private float _yaw;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float yaw
    {
      get { return _yaw; }
      set { _yaw = value; OnPropertyChanged("yaw"); }
    }
    private uint _lookTarget;
    /// <summary>
    /// Optional tags 13 to 15 default to 0: a zero id may be omitted on write, and an absent one
    /// reads back as 0, so 0 also stands for "not sent".
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"lookTarget", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint lookTarget
    {
      get { return _lookTarget; }
      set { _lookTarget = value; OnPropertyChanged("lookTarget"); }
    }
    private uint _markTarget;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"markTarget", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint markTarget
    {
      get { return _markTarget; }
      set { _markTarget = value; OnPropertyChanged("markTarget"); }
    }
    private uint _intercepter;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"intercepter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint intercepter
    {
      get { return _intercepter; }
      set { _intercepter = value; OnPropertyChanged("intercepter"); }
    }
    private CharacterBehaviour.ID _InterCepterBehaviour;
    /// <summary>
    /// Optional with default CharacterBehaviour.ID.None, so a None value may be left off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"InterCepterBehaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(CharacterBehaviour.ID.None)]
    public CharacterBehaviour.ID InterCepterBehaviour
    {
      get { return _InterCepterBehaviour; }
      set { _InterCepterBehaviour = value; OnPropertyChanged("InterCepterBehaviour"); }
    }
    private ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Exposes lazily created storage that protobuf-net uses for fields it cannot map onto this
    /// class.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Copies all sixteen members through the setters, except that position is skipped when the
    /// source has none; extension data is not copied, and a null argument throws
    /// NullReferenceException.
    /// </summary>
    public static void Copy(PassPacket from, PassPacket to)
    {
        to.behaviour = from.behaviour;
        to.turn = from.turn;
        to.mecanimid = from.mecanimid;
        to.charanimid = from.charanimid;
        to.success = from.success;
        // With a null source position, to keeps whatever position it already held rather than
        // being set to null; otherwise it receives the result of Vec3.Clone instead of the
        // source's reference.
        if(from.position != null)
        {
            to.position = from.position.Clone();
        }
        to.receiver = from.receiver;
        to.passType = from.passType;
        to.isLongPass = from.isLongPass;
        to.ballanimationid = from.ballanimationid;
        to.nicepass = from.nicepass;
        to.yaw = from.yaw;
        to.lookTarget = from.lookTarget;
        to.markTarget = from.markTarget;
        to.intercepter = from.intercepter;
        to.InterCepterBehaviour = from.InterCepterBehaviour;
    }
    /// <summary>
    /// Builds a fresh packet whose position stays unset when from.position is null.
    /// </summary>
    public static PassPacket Copy(PassPacket from)
    {
        PassPacket to = new PassPacket();
        Copy(from, to);
        return to;
    }
    /// <summary>
    /// Returns a new instance; PropertyChanged handlers on this packet are not carried over.
    /// </summary>
    public PassPacket Clone()
    {
        return Copy(this);
    }
    public void CopyTo(PassPacket to)
    {
        Copy(this, to);
    }
    /// <summary>
    /// Overwrites this packet's fields from from, but keeps the current position when from.position
    /// is null.
    /// </summary>
    public void CopyFrom(PassPacket from)
    {
        Copy(from, this);
    }

  }
  
}
