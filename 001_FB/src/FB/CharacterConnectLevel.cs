namespace FB
{
  /// <summary>
  /// How a peer takes part; 2 is an observer.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CharacterConnectLevel")]
  public enum CharacterConnectLevel
  {
    [global::ProtoBuf.ProtoEnum(Name=@"None", Value=0)]
    None = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"Observer", Value=2)]
    Observer = 2
  }
}
