/*
 * Sends a turn counter together with a GameRemainTime float as a two-field protobuf-net message,
 * both fields required and so always serialised. Setters notify PropertyChanged listeners, and
 * Clone, CopyTo and CopyFrom delegate to the static Copy(from, to), which assigns both fields.
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
  [global::System.Serializable, ProtoContract(Name=@"GameRemainTimePacket")]
  public class GameRemainTimePacket : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if(PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public GameRemainTimePacket() {}
    
    private uint _turn;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint turn
    {
      get { return _turn; }
      set { _turn = value; OnPropertyChanged("turn"); }
    }
    private float _GameRemainTime;
    /// <summary>
    /// FixedSize stores the float as four little-endian bytes rather than a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"GameRemainTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float GameRemainTime
    {
      get { return _GameRemainTime; }
      set { _GameRemainTime = value; OnPropertyChanged("GameRemainTime"); }
    }
    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Does not carry over unknown-field extension data; a null from or to throws
    /// NullReferenceException.
    /// </summary>
    public static void Copy(GameRemainTimePacket from, GameRemainTimePacket to)
    {
        to.turn = from.turn;
        to.GameRemainTime = from.GameRemainTime;
    }
    public static GameRemainTimePacket Copy(GameRemainTimePacket from)
    {
        GameRemainTimePacket to = new GameRemainTimePacket();
        Copy(from, to);
        return to;
    }
    /// <summary>
    /// Returns a new instance; handlers attached to this object's PropertyChanged are not carried
    /// over.
    /// </summary>
    public GameRemainTimePacket Clone()
    {
        return Copy(this);
    }
    public void CopyTo(GameRemainTimePacket to)
    {
        Copy(this, to);
    }
    public void CopyFrom(GameRemainTimePacket from)
    {
        Copy(from, this);
    }

  }
  
}
