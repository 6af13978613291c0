/*
 * Protobuf-net message holding one character's counts: nine required unsigned fields numbered 1 to
 * 9, the character id then score, points, threepoints, rebound, assist, steal, block and loose,
 * each written as a varint. The field numbers, not the property order, fix the wire layout, so
 * renumbering a field breaks reading by the other side.
 */
namespace FB
{
  /// <summary>
  /// One character's server-counted statistics.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ScoreboardPacket")]
  public partial class ScoreboardPacket : global::ProtoBuf.IExtensible
  {
    private uint _charID;
    /// <summary>
    /// charID marks which character the row describes; the counts that follow are plain totals with
    /// no link to one another here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charID
    {
      get { return _charID; }
      set { _charID = value; }
    }
    private uint _score;
    /// <summary>
    /// Varints make small counts cheap: with every value below 128 each field takes one tag byte
    /// and one value byte, about 18 bytes per row.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint score
    {
      get { return _score; }
      set { _score = value; }
    }
    private uint _points;
    /// <summary>
    /// Required, so a zero count is still written rather than left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint points
    {
      get { return _points; }
      set { _points = value; }
    }
    private uint _threepoints;
    /// <summary>
    /// threepoints has its own field, apart from points; nothing in this class derives one from the
    /// other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"threepoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint threepoints
    {
      get { return _threepoints; }
      set { _threepoints = value; }
    }
    private uint _rebound;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rebound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint rebound
    {
      get { return _rebound; }
      set { _rebound = value; }
    }
    private uint _assist;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"assist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint assist
    {
      get { return _assist; }
      set { _assist = value; }
    }
    private uint _steal;
    /// <summary>
    /// Unsigned, so a count cannot be negative; 200 takes two varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"steal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint steal
    {
      get { return _steal; }
      set { _steal = value; }
    }
    private uint _block;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"block", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint block
    {
      get { return _block; }
      set { _block = value; }
    }
    private uint _loose;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"loose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint loose
    {
      get { return _loose; }
      set { _loose = value; }
    }
    /// <summary>
    /// Fields with numbers this class lacks are kept here by protobuf-net and written again when
    /// the row is serialized.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
