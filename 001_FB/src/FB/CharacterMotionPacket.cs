/*
 * Carries one character's hand change as a protobuf-net message. It holds the character ID, a turn
 * value, a yaw and which hand. All four fields are marked required, so each is written even when
 * it holds its default. The extension object keeps any fields this class does not declare through
 * a read and write.
 */
namespace FB
{
  /// <summary>
  /// Hand change of a dribbling character.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CharacterMotionPacket")]
  public partial class CharacterMotionPacket : global::ProtoBuf.IExtensible
  {
    private uint _charID;
    /// <summary>
    /// Field numbers, not names, identify values on the wire. Renumbering breaks data sent by peers
    /// that still use the old numbers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; }
    }
    private uint _turn;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint turn
    {
      get { return _turn; }
      set { _turn = value; }
    }
    private float _yaw;
    /// <summary>
    /// The yaw is always four bytes as a fixed-size float, while the two uint fields are varints
    /// whose length grows with the value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float yaw
    {
      get { return _yaw; }
      set { _yaw = value; }
    }
    private bool _righthand;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"righthand", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool righthand
    {
      get { return _righthand; }
      set { _righthand = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Creates the extension store only when createIfMissing is true. Every call shares the one
    /// field.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
