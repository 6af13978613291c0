/*
 * Protobuf-net contract for the match state: each property wraps a private field bound to a fixed
 * field number, and those numbers, not the names, identify the values on the wire, so changing one
 * breaks exchange with peers built on the old numbering. Required members are written even at
 * default values; scores and participants are repeated and start as empty lists.
 */
namespace FB
{
  /// <summary>
  /// Match state the host sends on channel 10000: phase, turn, clocks, scores and attacking team (-1 before the first possession).
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameState")]
  public partial class GameState : global::ProtoBuf.IExtensible
  {
    private GameBehaviour.ID _behaviour;
    /// <summary>
    /// Sent as the enum's integer, so ID aliases such as None and Title all arrive as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"behaviour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public GameBehaviour.ID behaviour
    {
      get { return _behaviour; }
      set { _behaviour = value; }
    }
    private uint _turn;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint turn
    {
      get { return _turn; }
      set { _turn = value; }
    }
    private float _time;
    /// <summary>
    /// FixedSize writes the float as 4 raw bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float time
    {
      get { return _time; }
      set { _time = value; }
    }
    private global::System.Collections.Generic.List<int> _scores = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Not packed, so each score is written with its own tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"scores", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> scores
    {
      get { return _scores; }
      set { _scores = value; }
    }
    private int _attackTeam;
    /// <summary>
    /// Under TwosComplement a negative team such as -1 takes 10 bytes on the wire, while 0 or 1
    /// takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"attackTeam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attackTeam
    {
      get { return _attackTeam; }
      set { _attackTeam = value; }
    }
    private float _matchRemainTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"matchRemainTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float matchRemainTime
    {
      get { return _matchRemainTime; }
      set { _matchRemainTime = value; }
    }
    private float _attackRemainTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"attackRemainTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float attackRemainTime
    {
      get { return _attackRemainTime; }
      set { _attackRemainTime = value; }
    }
    private global::System.Collections.Generic.List<CharacterInfo> _participants = new global::System.Collections.Generic.List<CharacterInfo>();
    /// <summary>
    /// Each participant is written as a nested, length-prefixed CharacterInfo message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"participants", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CharacterInfo> participants
    {
      get { return _participants; }
      set { _participants = value; }
    }
    /// <summary>
    /// Holds fields this contract does not know, so they survive a read and rewrite;
    /// GetExtensionObject creates it only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
