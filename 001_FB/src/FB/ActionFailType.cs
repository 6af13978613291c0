namespace FB
{
  /// <summary>
  /// Why the server refused an action.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ActionFailType")]
  public enum ActionFailType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"None", Value=0)]
    None = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"Pass_NotOwned", Value=1)]
    Pass_NotOwned = 1
  }
}
