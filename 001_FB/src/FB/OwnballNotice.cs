/*
 * Protobuf-net message with one required unsigned character id in field 1, naming the character
 * that now holds the ball.
 */
namespace FB
{
  /// <summary>
  /// Tells that a character owns the ball.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OwnballNotice")]
  public partial class OwnballNotice : global::ProtoBuf.IExtensible
  {
    private uint _charID;
    /// <summary>
    /// Required, so an id of 0 is still written; the varint takes one byte for ids below 128.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; }
    }
    /// <summary>
    /// Unknown fields read from the wire are stored here and written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
