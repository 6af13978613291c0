/*
 * Protobuf-net message placing one character on the ground plane with a facing: four required
 * fields, the id as a varint and x, z and yaw as fixed 32-bit floats. No height field is carried.
 */
namespace FB
{
  /// <summary>
  /// Server-set position and yaw of a character, as in S2CSyncCharPos.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CSetCharacterPos")]
  public partial class S2CSetCharacterPos : global::ProtoBuf.IExtensible
  {
    private uint _charID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; }
    }
    private float _x;
    /// <summary>
    /// FixedSize writes each float as four bytes whatever its value, so a message with a small id
    /// is about 20 bytes with tags.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float x
    {
      get { return _x; }
      set { _x = value; }
    }
    private float _z;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float z
    {
      get { return _z; }
      set { _z = value; }
    }
    private float _yaw;
    /// <summary>
    /// Required like the others, so a yaw of 0 is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float yaw
    {
      get { return _yaw; }
      set { _yaw = value; }
    }
    /// <summary>
    /// Unknown fields read from the wire are kept here by protobuf-net and written again on
    /// serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
