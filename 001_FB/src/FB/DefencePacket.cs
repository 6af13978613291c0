/*
 * Describes a defensive action as a protobuf-net message: a behaviour, a turn counter, a target
 * position and yaw, a mecanimid, a targetUID, a velocity, and an optional ServerStartPosX/Z pair.
 * Every setter raises PropertyChanged with the member's name. Tags 1 to 4 and 6 to 10 are required
 * and always written; 11 and 12 are optional floats defaulting to 0. The static Copy(from, to)
 * moves all eleven values, and Clone, CopyTo and CopyFrom are thin wrappers over it.
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
  [global::System.Serializable, ProtoContract(Name=@"DefencePacket")]
  public class DefencePacket : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Fires for each assignment, including those made by Copy, so listeners see one call per field
    /// copied.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if(PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public DefencePacket() {}
    
    private CharacterBehaviour.ID _behaviour;
    /// <summary>
    /// Tag 1 stores the numeric value of the CharacterBehaviour.ID enum as a varint.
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
    private float _targetPosX;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"targetPosX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float targetPosX
    {
      get { return _targetPosX; }
      set { _targetPosX = value; OnPropertyChanged("targetPosX"); }
    }
    private float _targetPosZ;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"targetPosZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float targetPosZ
    {
      get { return _targetPosZ; }
      set { _targetPosZ = value; OnPropertyChanged("targetPosZ"); }
    }
    private float _yaw;
    /// <summary>
    /// Tag 6 follows tag 4, and number 5 is not used in this contract; tag numbers, not names or
    /// order, identify fields on the wire, so changing any of them breaks decoding with peers built
    /// on the current numbers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float yaw
    {
      get { return _yaw; }
      set { _yaw = value; OnPropertyChanged("yaw"); }
    }
    private uint _mecanimid;
    /// <summary>
    /// Unsigned varint: small ids take one byte, and values up to 2^32-1 take at most five.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"mecanimid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mecanimid
    {
      get { return _mecanimid; }
      set { _mecanimid = value; OnPropertyChanged("mecanimid"); }
    }
    private uint _targetUID;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"targetUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint targetUID
    {
      get { return _targetUID; }
      set { _targetUID = value; OnPropertyChanged("targetUID"); }
    }
    private float _VelocityX;
    /// <summary>
    /// VelocityX and VelocityZ are fixed 4-byte floats; no Y component is carried.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"VelocityX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float VelocityX
    {
      get { return _VelocityX; }
      set { _VelocityX = value; OnPropertyChanged("VelocityX"); }
    }
    private float _VelocityZ;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"VelocityZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float VelocityZ
    {
      get { return _VelocityZ; }
      set { _VelocityZ = value; OnPropertyChanged("VelocityZ"); }
    }
    private float _ServerStartPosX;
    /// <summary>
    /// Optional: a value of 0 may be omitted when writing, and an absent field leaves the property
    /// at 0, so a start position at the origin and no start position look the same to the reader.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ServerStartPosX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float ServerStartPosX
    {
      get { return _ServerStartPosX; }
      set { _ServerStartPosX = value; OnPropertyChanged("ServerStartPosX"); }
    }
    private float _ServerStartPosZ;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ServerStartPosZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float ServerStartPosZ
    {
      get { return _ServerStartPosZ; }
      set { _ServerStartPosZ = value; OnPropertyChanged("ServerStartPosZ"); }
    }
    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Copies in tag order through the setters, so subscribers on to receive eleven PropertyChanged
    /// calls; extension storage on to is left untouched, and a null argument throws
    /// NullReferenceException.
    /// </summary>
    public static void Copy(DefencePacket from, DefencePacket to)
    {
        to.behaviour = from.behaviour;
        to.turn = from.turn;
        to.targetPosX = from.targetPosX;
        to.targetPosZ = from.targetPosZ;
        to.yaw = from.yaw;
        to.mecanimid = from.mecanimid;
        to.targetUID = from.targetUID;
        to.VelocityX = from.VelocityX;
        to.VelocityZ = from.VelocityZ;
        to.ServerStartPosX = from.ServerStartPosX;
        to.ServerStartPosZ = from.ServerStartPosZ;
    }
    /// <summary>
    /// Builds a new packet and fills it through the two-argument overload; the new object starts
    /// with no PropertyChanged subscribers.
    /// </summary>
    public static DefencePacket Copy(DefencePacket from)
    {
        DefencePacket to = new DefencePacket();
        Copy(from, to);
        return to;
    }
    public DefencePacket Clone()
    {
        return Copy(this);
    }
    public void CopyTo(DefencePacket to)
    {
        Copy(this, to);
    }
    /// <summary>
    /// Overwrites every field of this instance with the values from from.
    /// </summary>
    public void CopyFrom(DefencePacket from)
    {
        Copy(from, this);
    }

  }
  
}
