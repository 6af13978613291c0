/*
 * Carries one character's ID and the indices of its cooldown entries to end, as a protobuf-net
 * message. The charID is required. The endIndex field is repeated, so an empty list writes nothing
 * and a reader gets an empty list.
 */
namespace FB
{
  /// <summary>
  /// Ends the listed cooldown entries of a character's skills.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CooldownNotice")]
  public partial class CooldownNotice : global::ProtoBuf.IExtensible
  {
    private uint _charID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; }
    }
    /// <summary>
    /// The list is created here so that a message without entries still yields an empty, non-null
    /// list. Each index is a signed int.
    /// </summary>
    private global::System.Collections.Generic.List<int> _endIndex = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"endIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> endIndex
    {
      get { return _endIndex; }
      set { _endIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
