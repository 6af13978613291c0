/*
 * Pairs an option selector from the nested optionType enum with a required float value1 and an
 * optional int value2, in a protobuf-net message whose setters raise PropertyChanged. Nothing here
 * ties a given option to value1 or to value2. Copying works as in the sibling packets: the static
 * Copy(from, to) assigns each field, and Clone, CopyTo and CopyFrom delegate to it.
 */
using System;
using System.Net.Sockets;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
  [global::System.Serializable, ProtoContract(Name=@"Debug_GameOptionPacket")]
  public class Debug_GameOptionPacket : global::ProtoBuf.IExtensible, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        if(PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public Debug_GameOptionPacket() {}
    
    /// <summary>
    /// A new instance holds 0 here, which matches no optionType member because they run from 1 to
    /// 7.
    /// </summary>
    private Debug_GameOptionPacket.optionType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Debug_GameOptionPacket.optionType type
    {
      get { return _type; }
      set { _type = value; OnPropertyChanged("type"); }
    }
    private float _value1;
    /// <summary>
    /// Required: value1 is written on every serialization, even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value1", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float value1
    {
      get { return _value1; }
      set { _value1 = value; OnPropertyChanged("value1"); }
    }
    private int _value2;
    /// <summary>
    /// Optional tag 3 with DefaultValue 0: a zero value2 can be left off the wire, and a message
    /// without it reads back as 0, so absent and zero look the same to the reader.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"value2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int value2
    {
      get { return _value2; }
      set { _value2 = value; OnPropertyChanged("value2"); }
    }
    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Moves type, value1 and value2 through the setters, raising three PropertyChanged events on
    /// to; unknown-field extension data stays behind.
    /// </summary>
    public static void Copy(Debug_GameOptionPacket from, Debug_GameOptionPacket to)
    {
        to.type = from.type;
        to.value1 = from.value1;
        to.value2 = from.value2;
    }
    public static Debug_GameOptionPacket Copy(Debug_GameOptionPacket from)
    {
        Debug_GameOptionPacket to = new Debug_GameOptionPacket();
        Copy(from, to);
        return to;
    }
    public Debug_GameOptionPacket Clone()
    {
        return Copy(this);
    }
    public void CopyTo(Debug_GameOptionPacket to)
    {
        Copy(this, to);
    }
    public void CopyFrom(Debug_GameOptionPacket from)
    {
        Copy(from, this);
    }
    /// <summary>
    /// Peers decode the explicit numbers 1 to 7, so renumbering a member changes what they receive,
    /// while renaming only the C# identifier does not change the binary form.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"optionType")]
    public enum optionType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"AI_SwichingTime", Value=1)]
      AI_SwichingTime = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GameRemainTime", Value=2)]
      GameRemainTime = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GameAttackTime", Value=3)]
      GameAttackTime = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"FeverMaxGage", Value=4)]
      FeverMaxGage = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"MentoID", Value=5)]
      MentoID = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EffectGroupID", Value=6)]
      EffectGroupID = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EffectID", Value=7)]
      EffectID = 7
    }
  
  }
  
}
