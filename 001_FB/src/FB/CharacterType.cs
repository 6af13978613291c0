namespace FB
{
  /// <summary>
  /// Who drives a character: the *_ORIGINAL and AI_TRAINING ones are simulated here, the *_REMOTE ones replayed from packets.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CharacterType")]
  public enum CharacterType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"USER_ORIGINAL", Value=1)]
    USER_ORIGINAL = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_REMOTE", Value=2)]
    USER_REMOTE = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"AI_ORIGINAL", Value=3)]
    AI_ORIGINAL = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"AI_REMOTE", Value=4)]
    AI_REMOTE = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"AI_TRAINING", Value=5)]
    AI_TRAINING = 5
  }
}
