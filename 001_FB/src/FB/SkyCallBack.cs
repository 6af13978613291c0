namespace FB
{
  /// <summary>
  /// Sent by the server after the raw login, on channel 0 or 20000. The transports keep the last one in last.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkyCallBack")]
  public partial class SkyCallBack : global::ProtoBuf.IExtensible
  {
    private bool _skycallback;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skycallback", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool skycallback
    {
      get { return _skycallback; }
      set { _skycallback = value; }
    }
    public static SkyCallBack last;

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
