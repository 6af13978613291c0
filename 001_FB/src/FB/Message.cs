using System;
using System.Collections.Generic;

namespace FB
{
    /// <summary>
    /// Channel numbers and the message id of each protobuf type. Fixed channels: 0 system, 10000
    /// GameState, 10100 host inbox, 11000 ball requests, 11100 BallState, 20000 SkyCallBack; a
    /// peer's own channel is 1000 + peerID; a character's channels carry its id in the low 28 bits
    /// with bit 28 (client side) or bit 29 (server side) set. A type's id is the PacketID whose
    /// name is the type name in capitals without underscores; the ids that carry another type are
    /// listed in shared.
    /// </summary>
    public static class Message
    {
        public static class Channel
        {
            const uint CLIENT_BIT = 0x10000000;
            const uint SERVER_BIT = 0x20000000;
            const uint CHARID_MASK = 0x0FFFFFFF;
            const uint GAME_CLIENT_BASE = 1000;

            public static uint peerID;
            public static uint hostID;

            /// <summary>
            /// This peer's own channel (pings come back on it).
            /// </summary>
            public static uint THIS_GAME_CLIENT { get { return GAME_CLIENT_BASE + peerID; } }

            public static uint CHARACTER_CLIENT(uint charID) { return CLIENT_BIT | charID; }
            public static uint CHARACTER_SERVER(uint charID) { return SERVER_BIT | charID; }
            public static bool IS_SERVER(uint channel) { return (channel & SERVER_BIT) != 0; }
            public static uint CHARACTER_CLIENT_TO_CHARID(uint channel) { return channel & CHARID_MASK; }
            public static uint CHARACTER_SERVER_TO_CHARID(uint channel) { return channel & CHARID_MASK; }
        }

        static readonly Dictionary<PacketID, string> shared = new Dictionary<PacketID, string>
        {
            { PacketID.ACTIONFAIL, "CharacterState" },
            { PacketID.CHARACTERSTATEBAK, "CharacterState" },
            { PacketID.ACTIONFAIL_PENDINGACTIONPACKET, "PendingActionPacket" },
            { PacketID.DEBUG_FEVERGAGEPACKET, "FeverGagePacket" },
        };
        static readonly Dictionary<string, PacketID> ids = new Dictionary<string, PacketID>();
        static readonly Dictionary<PacketID, Type> types = new Dictionary<PacketID, Type>();

        static string Key(string name)
        {
            return name.Replace("_", "").ToUpperInvariant();
        }

        static Message()
        {
            foreach (PacketID id in Enum.GetValues(typeof(PacketID)))
                ids[Key(id.ToString())] = id;
            foreach (Type type in typeof(Message).Assembly.GetTypes())
            {
                if (type.Namespace != "FB" || type.IsNested || !typeof(ProtoBuf.IExtensible).IsAssignableFrom(type))
                    continue;
                PacketID id;
                if (ids.TryGetValue(Key(type.Name), out id))
                    types[id] = type;
                foreach (KeyValuePair<PacketID, string> pair in shared)
                    if (pair.Value == type.Name)
                        types[pair.Key] = type;
            }
        }

        public static PacketID ToID<T>()
        {
            PacketID id;
            return ids.TryGetValue(Key(typeof(T).Name), out id) ? id : PacketID.UNKNOWN;
        }

        public static Type ToType(PacketID id)
        {
            Type type;
            return types.TryGetValue(id, out type) ? type : null;
        }
    }
}
