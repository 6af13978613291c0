/*
 * Protobuf-net message carrying one control flag for observers, written as a varint in field 1;
 * the nested enum gives the three flag values a receiver can tell apart.
 */
namespace FB
{
  /// <summary>
  /// Observer control flags.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ObCtrl")]
  public partial class ObCtrl : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"CtrlFlagType")]
    public enum CtrlFlagType
    {
      [global::ProtoBuf.ProtoEnum(Name=@"ObCacheBegin", Value=0)]
      ObCacheBegin = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"ObCacheEnd", Value=1)]
      ObCacheEnd = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"ObGameStarted", Value=2)]
      ObGameStarted = 2
    }

    private ObCtrl.CtrlFlagType _ctrlflag;
    /// <summary>
    /// IsRequired makes the serializer write field 1 even when it holds ObCacheBegin, whose value 0
    /// is also the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ctrlflag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ObCtrl.CtrlFlagType ctrlflag
    {
      get { return _ctrlflag; }
      set { _ctrlflag = value; }
    }
    /// <summary>
    /// Holds fields this class has no member for, handed to protobuf-net through
    /// GetExtensionObject, so they are kept and written out again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
