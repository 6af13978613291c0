namespace FB
{
  /// <summary>
  /// An action event handed to the current character behaviour.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FBAction")]
  public partial class FBAction : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
