/*
 * A protobuf-net message with three required fields: the login result as field 1, a peer id as
 * field 2 and a character id as field 3.
 */
namespace FB
{
  /// <summary>
  /// Answer to LoginReq (channel 0). The transports keep the last one in last.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoginRes")]
  public partial class LoginRes : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The ProtoEnum values are the numbers sent on the wire, so renumbering one breaks messages
    /// exchanged with the other side.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ID")]
    public enum ID
    {
      [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
      SUCCESS = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"FAIL", Value=1)]
      FAIL = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS_GAME_RESUME", Value=2)]
      SUCCESS_GAME_RESUME = 2
    }

    private LoginRes.ID _result;
    /// <summary>
    /// IsRequired makes protobuf-net always write the field, even when it holds SUCCESS (0).
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public LoginRes.ID result
    {
      get { return _result; }
      set { _result = value; }
    }
    private uint _peerid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"peerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint peerid
    {
      get { return _peerid; }
      set { _peerid = value; }
    }
    private uint _charid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    /// <summary>
    /// last is static and has no ProtoMember, so it is never serialized and one value is shared by
    /// the whole process.
    /// </summary>
    public static LoginRes last;

    /// <summary>
    /// Keeps fields this class does not know; protobuf-net creates it only when asked with
    /// createIfMissing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
