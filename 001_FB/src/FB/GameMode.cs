/*
 * Game modes as a protobuf-net enum, so each member travels as its integer value, which its
 * ProtoEnum Value repeats. Sixteen members run without gaps from 0 to 15, and SINGLE_1ON1, being
 * zero, is the C# default.
 */
using ProtoBuf;
namespace FB
{
    /// <summary>
    /// The Name strings repeat the C# names, but a peer decodes the number, so keep each Value
    /// equal to its member's number and never renumber an existing member.
    /// </summary>
    [ProtoContract(Name = @"GameMode")]
    public enum GameMode
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SINGLE_1ON1", Value = 0)]
        SINGLE_1ON1 = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"SINGLE_2ON2", Value = 1)]
        SINGLE_2ON2 = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"SINGLE_3ON3", Value = 2)]
        SINGLE_3ON3 = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"MULTI_1ON1", Value = 3)]
        MULTI_1ON1 = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"MULTI_2ON2", Value = 4)]
        MULTI_2ON2 = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"MULTI_2ON2_AI2", Value = 5)]
        MULTI_2ON2_AI2 = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"MULTI_3ON3_AI0", Value = 6)]
        MULTI_3ON3_AI0 = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"MULTI_3ON3_AI2", Value = 7)]
        MULTI_3ON3_AI2 = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"MULTI_3ON3_AI4", Value = 8)]
        MULTI_3ON3_AI4 = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"ROSTER", Value = 9)]
        ROSTER = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"FREE", Value = 10)]
        FREE = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"REPLAY", Value = 11)]
        REPLAY = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"TRAINING", Value = 12)]
        TRAINING = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"TUTORIAL", Value = 13)]
        TUTORIAL = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"BASIC_TRAINING", Value = 14)]
        BASIC_TRAINING = 14,
        /// <summary>
        /// A new mode would take 16, the next free number, with a matching ProtoEnum Value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"MULTI_3ON3_TEAMCONTROL", Value = 15)]
        MULTI_3ON3_TEAMCONTROL = 15
    }
}
