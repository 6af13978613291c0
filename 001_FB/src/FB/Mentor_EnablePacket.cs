/*
 * A protobuf-net message with two required fields: the character's id as field 1 and whether its
 * mentor is on as field 2.
 */
namespace FB
{
  /// <summary>
  /// Turns a character's mentor on or off.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Mentor_EnablePacket")]
  public partial class Mentor_EnablePacket : global::ProtoBuf.IExtensible
  {
    private uint _charID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; }
    }
    private bool _enabled;
    /// <summary>
    /// DataFormat.Default writes the bool as a varint 0 or 1; because it is required, false is
    /// still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"enabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool enabled
    {
      get { return _enabled; }
      set { _enabled = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
