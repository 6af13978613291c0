/*
 * Carries a turn counter and a ball's X and Z coordinates as a protobuf-net message, and raises
 * PropertyChanged from every setter. All three members are marked required, so each is written on
 * every serialization. The static Copy(from, to) is the one place values are moved, and Clone,
 * CopyTo and CopyFrom all route through it.
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
  [global::System.Serializable, ProtoContract(Name=@"BallPos")]
  public class BallPos : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises the event with the member's name on every set, even when the new value equals the old
    /// one.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if(PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public BallPos() {}
    
    private uint _turn;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint turn
    {
      get { return _turn; }
      set { _turn = value; OnPropertyChanged("turn"); }
    }
    private float _BallPosX;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BallPosX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float BallPosX
    {
      get { return _BallPosX; }
      set { _BallPosX = value; OnPropertyChanged("BallPosX"); }
    }
    private float _BallPosZ;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"BallPosZ", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float BallPosZ
    {
      get { return _BallPosZ; }
      set { _BallPosZ = value; OnPropertyChanged("BallPosZ"); }
    }
    private ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Lets protobuf-net keep fields it does not recognise; storage is created lazily, only when
    /// createIfMissing is true.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Assigns through the setters, so to raises one PropertyChanged per field; the extension
    /// storage is not copied, and a null argument throws NullReferenceException.
    /// </summary>
    public static void Copy(BallPos from, BallPos to)
    {
        to.turn = from.turn;
        to.BallPosX = from.BallPosX;
        to.BallPosZ = from.BallPosZ;
    }
    public static BallPos Copy(BallPos from)
    {
        BallPos to = new BallPos();
        Copy(from, to);
        return to;
    }
    public BallPos Clone()
    {
        return Copy(this);
    }
    public void CopyTo(BallPos to)
    {
        Copy(this, to);
    }
    public void CopyFrom(BallPos from)
    {
        Copy(from, this);
    }

  }
  
}
