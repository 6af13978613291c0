/*
 * Holds a turn counter, a behaviour and a StopPosX/StopPosZ pair as a four-field protobuf-net
 * message in which every member is required. Setters raise PropertyChanged, and Clone, CopyTo and
 * CopyFrom share the static Copy(from, to).
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
  [global::System.Serializable, ProtoContract(Name=@"StopPacket")]
  public class StopPacket : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if(PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public StopPacket() {}
    
    private uint _turn;
    /// <summary>
    /// Here turn is tag 1 and behaviour tag 2, the reverse of the other behaviour-bearing packets;
    /// the tag numbers, not the order in the class, decide the wire layout.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint turn
    {
      get { return _turn; }
      set { _turn = value; OnPropertyChanged("turn"); }
    }
    private CharacterBehaviour.ID _behaviour;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"behaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CharacterBehaviour.ID behaviour
    {
      get { return _behaviour; }
      set { _behaviour = value; OnPropertyChanged("behaviour"); }
    }
    private float _StopPosX;
    /// <summary>
    /// StopPosX and StopPosZ are fixed 4-byte floats, written even when 0 because they are
    /// required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"StopPosX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float StopPosX
    {
      get { return _StopPosX; }
      set { _StopPosX = value; OnPropertyChanged("StopPosX"); }
    }
    private float _StopPosZ;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"StopPosZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float StopPosZ
    {
      get { return _StopPosZ; }
      set { _StopPosZ = value; OnPropertyChanged("StopPosZ"); }
    }
    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Assigns turn, behaviour and both coordinates through the setters, raising four notifications
    /// on to; extension data stays on from.
    /// </summary>
    public static void Copy(StopPacket from, StopPacket to)
    {
        to.turn = from.turn;
        to.behaviour = from.behaviour;
        to.StopPosX = from.StopPosX;
        to.StopPosZ = from.StopPosZ;
    }
    public static StopPacket Copy(StopPacket from)
    {
        StopPacket to = new StopPacket();
        Copy(from, to);
        return to;
    }
    public StopPacket Clone()
    {
        return Copy(this);
    }
    /// <summary>
    /// Pushes this packet's four values into an existing instance, replacing everything it held.
    /// </summary>
    public void CopyTo(StopPacket to)
    {
        Copy(this, to);
    }
    public void CopyFrom(StopPacket from)
    {
        Copy(from, this);
    }

  }
  
}
