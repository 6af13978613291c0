/*
 * Records a step-back move as a protobuf-net message: a behaviour and turn, two character ids
 * named postupcharID and stepbackcharID, a target position and yaw, a mecanimid, and an optional
 * ServerStartPosX/Z pair. Tags 1 to 8 are required and always written; 9 and 10 are optional with
 * a default of 0. Each setter raises PropertyChanged, and all copying goes through the static
 * Copy(from, to), which Clone, CopyTo and CopyFrom call.
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
  [global::System.Serializable, ProtoContract(Name=@"MoveStepBack")]
  public class MoveStepBack : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Runs once per assignment, even when the value is unchanged, so Copy produces one
    /// notification for each field.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if(PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public MoveStepBack() {}
    
    private CharacterBehaviour.ID _behaviour;
    /// <summary>
    /// Tag 1 is the CharacterBehaviour.ID enum's numeric value, encoded as a varint.
    /// </summary>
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
    private uint _postupcharID;
    /// <summary>
    /// Both character ids are plain uints with no checks; 0 or two equal ids are written like any
    /// other values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"postupcharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint postupcharID
    {
      get { return _postupcharID; }
      set { _postupcharID = value; OnPropertyChanged("postupcharID"); }
    }
    private uint _stepbackcharID;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"stepbackcharID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint stepbackcharID
    {
      get { return _stepbackcharID; }
      set { _stepbackcharID = value; OnPropertyChanged("stepbackcharID"); }
    }
    private float _targetPosX;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"targetPosX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float targetPosX
    {
      get { return _targetPosX; }
      set { _targetPosX = value; OnPropertyChanged("targetPosX"); }
    }
    private float _targetPosZ;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"targetPosZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float targetPosZ
    {
      get { return _targetPosZ; }
      set { _targetPosZ = value; OnPropertyChanged("targetPosZ"); }
    }
    private float _yaw;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float yaw
    {
      get { return _yaw; }
      set { _yaw = value; OnPropertyChanged("yaw"); }
    }
    private uint _mecanimid;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"mecanimid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mecanimid
    {
      get { return _mecanimid; }
      set { _mecanimid = value; OnPropertyChanged("mecanimid"); }
    }
    private float _ServerStartPosX;
    /// <summary>
    /// Optional: a 0 may be left off the wire, and a missing field reads back as 0, so the reader
    /// cannot tell an origin start position from none.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ServerStartPosX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float ServerStartPosX
    {
      get { return _ServerStartPosX; }
      set { _ServerStartPosX = value; OnPropertyChanged("ServerStartPosX"); }
    }
    private float _ServerStartPosZ;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"ServerStartPosZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float ServerStartPosZ
    {
      get { return _ServerStartPosZ; }
      set { _ServerStartPosZ = value; OnPropertyChanged("ServerStartPosZ"); }
    }
    private ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Gives protobuf-net a place for unrecognised fields; storage is only allocated when
    /// createIfMissing is true.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Assigns all ten members through the setters in tag order; the extension object is not
    /// copied, and a null argument throws NullReferenceException.
    /// </summary>
    public static void Copy(MoveStepBack from, MoveStepBack to)
    {
        to.behaviour = from.behaviour;
        to.turn = from.turn;
        to.postupcharID = from.postupcharID;
        to.stepbackcharID = from.stepbackcharID;
        to.targetPosX = from.targetPosX;
        to.targetPosZ = from.targetPosZ;
        to.yaw = from.yaw;
        to.mecanimid = from.mecanimid;
        to.ServerStartPosX = from.ServerStartPosX;
        to.ServerStartPosZ = from.ServerStartPosZ;
    }
    public static MoveStepBack Copy(MoveStepBack from)
    {
        MoveStepBack to = new MoveStepBack();
        Copy(from, to);
        return to;
    }
    /// <summary>
    /// The copy is a new object with no PropertyChanged subscribers; handlers on this instance stay
    /// here.
    /// </summary>
    public MoveStepBack Clone()
    {
        return Copy(this);
    }
    public void CopyTo(MoveStepBack to)
    {
        Copy(this, to);
    }
    /// <summary>
    /// Replaces each of this packet's ten fields with the values from from, raising a notification
    /// for each.
    /// </summary>
    public void CopyFrom(MoveStepBack from)
    {
        Copy(from, this);
    }

  }
  
}
