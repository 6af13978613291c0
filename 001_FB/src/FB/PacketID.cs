/*
 * Message type ids as a protobuf-net enum, where each member's number is what goes on the wire and
 * its ProtoEnum Value repeats that number. The numbers are not contiguous: they fall in runs from
 * 1 to 10, 100 to 144, 208 to 209 and 300 to 358, with further gaps inside the runs. UNKNOWN,
 * being zero, is the C# default for an id that was never set.
 */
using ProtoBuf;
namespace FB
{
    /// <summary>
    /// Both ends must agree on every number, so changing a member's value, or giving an existing
    /// number to a new member, would make a peer read a message as the wrong type; renaming a
    /// member alone leaves the numbers unchanged.
    /// </summary>
    [ProtoContract(Name = @"PacketID")]
    public enum PacketID
    {
        /// <summary>
        /// Zero belongs to no message other than UNKNOWN, so an uninitialised PacketID, or one read
        /// as 0, never equals any other member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UNKNOWN", Value = 0)]
        UNKNOWN = 0,
        /// <summary>
        /// Request and response each have their own id, one apart: 1 and 2 here, and 7 and 8 for
        /// CHARACTERSTATEREQ and CHARACTERSTATERES.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LOGINREQ", Value = 1)]
        LOGINREQ = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"LOGINRES", Value = 2)]
        LOGINRES = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"SUBSCRIBECHANNEL", Value = 3)]
        SUBSCRIBECHANNEL = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"LOGOUT", Value = 4)]
        LOGOUT = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"CHAT", Value = 5)]
        CHAT = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"OPTIMALHOST", Value = 6)]
        OPTIMALHOST = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"CHARACTERSTATEREQ", Value = 7)]
        CHARACTERSTATEREQ = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"CHARACTERSTATERES", Value = 8)]
        CHARACTERSTATERES = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"FREEZEUSER", Value = 9)]
        FREEZEUSER = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"RECOVERYCHARACTERSTATE", Value = 10)]
        RECOVERYCHARACTERSTATE = 10,
        /// <summary>
        /// After RECOVERYCHARACTERSTATE at 10 the numbering jumps to 100, leaving 11 to 99
        /// undefined; within this run 101, 102, 105, 107 and 110 to 119 are not members either.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PING", Value = 100)]
        PING = 100,
        /// <summary>
        /// CHARACTERSTATE at 103 is separate from CHARACTERSTATEREQ at 7, CHARACTERSTATERES at 8
        /// and CHARACTERSTATEBAK at 314, so a switch on the id sees four unrelated values despite
        /// the shared prefix.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CHARACTERSTATE", Value = 103)]
        CHARACTERSTATE = 103,
        [global::ProtoBuf.ProtoEnum(Name = @"BALLSTATE", Value = 104)]
        BALLSTATE = 104,
        [global::ProtoBuf.ProtoEnum(Name = @"OWNBALLREQ", Value = 106)]
        OWNBALLREQ = 106,
        [global::ProtoBuf.ProtoEnum(Name = @"SHOOTREQ", Value = 108)]
        SHOOTREQ = 108,
        [global::ProtoBuf.ProtoEnum(Name = @"SHOOTCANCELREQ", Value = 109)]
        SHOOTCANCELREQ = 109,
        [global::ProtoBuf.ProtoEnum(Name = @"PHYSICSBALLREQ", Value = 120)]
        PHYSICSBALLREQ = 120,
        [global::ProtoBuf.ProtoEnum(Name = @"CHARACTERCOLLISIONREQ", Value = 130)]
        CHARACTERCOLLISIONREQ = 130,
        [global::ProtoBuf.ProtoEnum(Name = @"GAMESTATE", Value = 140)]
        GAMESTATE = 140,
        [global::ProtoBuf.ProtoEnum(Name = @"BALLCLEARREQ", Value = 142)]
        BALLCLEARREQ = 142,
        [global::ProtoBuf.ProtoEnum(Name = @"PASSBALLREQ", Value = 143)]
        PASSBALLREQ = 143,
        [global::ProtoBuf.ProtoEnum(Name = @"PASSCANCELREQ", Value = 144)]
        PASSCANCELREQ = 144,
        /// <summary>
        /// LOADINGCOMPLETE and LOADINGSTATES are the only ids between 145 and 299.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LOADINGCOMPLETE", Value = 208)]
        LOADINGCOMPLETE = 208,
        [global::ProtoBuf.ProtoEnum(Name = @"LOADINGSTATES", Value = 209)]
        LOADINGSTATES = 209,
        /// <summary>
        /// From 300 the ids run up to 358 with only two holes, 302 to 309 and 323 to 324.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CHARACTERINFOS", Value = 300)]
        CHARACTERINFOS = 300,
        [global::ProtoBuf.ProtoEnum(Name = @"GAMERESETCMD", Value = 301)]
        GAMERESETCMD = 301,
        [global::ProtoBuf.ProtoEnum(Name = @"CHARACTERINFO", Value = 310)]
        CHARACTERINFO = 310,
        [global::ProtoBuf.ProtoEnum(Name = @"CHANGECHARACTERTYPE", Value = 311)]
        CHANGECHARACTERTYPE = 311,
        [global::ProtoBuf.ProtoEnum(Name = @"HEARTBEAT", Value = 312)]
        HEARTBEAT = 312,
        [global::ProtoBuf.ProtoEnum(Name = @"MATCHRESULTS", Value = 313)]
        MATCHRESULTS = 313,
        [global::ProtoBuf.ProtoEnum(Name = @"CHARACTERSTATEBAK", Value = 314)]
        CHARACTERSTATEBAK = 314,
        [global::ProtoBuf.ProtoEnum(Name = @"ACTIONFAIL", Value = 315)]
        ACTIONFAIL = 315,
        [global::ProtoBuf.ProtoEnum(Name = @"SETTINGPACKETINDEX", Value = 316)]
        SETTINGPACKETINDEX = 316,
        [global::ProtoBuf.ProtoEnum(Name = @"COLLISION", Value = 317)]
        COLLISION = 317,
        [global::ProtoBuf.ProtoEnum(Name = @"STOP", Value = 318)]
        STOP = 318,
        /// <summary>
        /// Debug ids, at 319, 333, 336, 344 and 352, share one numbering with the game messages, so
        /// their numbers cannot be given to other messages while these members remain.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"DEBUG_CALCU_LOG", Value = 319)]
        DEBUG_CALCU_LOG = 319,
        [global::ProtoBuf.ProtoEnum(Name = @"STEPBACK", Value = 320)]
        STEPBACK = 320,
        [global::ProtoBuf.ProtoEnum(Name = @"FALLBACK", Value = 321)]
        FALLBACK = 321,
        [global::ProtoBuf.ProtoEnum(Name = @"SKYCALLBACK", Value = 322)]
        SKYCALLBACK = 322,
        /// <summary>
        /// No member has 323 or 324, between SKYCALLBACK and MOVEPACKET; giving one of them to a
        /// new message needs both ends to agree that it is free.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"MOVEPACKET", Value = 325)]
        MOVEPACKET = 325,
        [global::ProtoBuf.ProtoEnum(Name = @"PASSPACKET", Value = 326)]
        PASSPACKET = 326,
        [global::ProtoBuf.ProtoEnum(Name = @"STOPPACKET", Value = 327)]
        STOPPACKET = 327,
        [global::ProtoBuf.ProtoEnum(Name = @"BALLPOS", Value = 328)]
        BALLPOS = 328,
        [global::ProtoBuf.ProtoEnum(Name = @"DEFENCEPACKET", Value = 329)]
        DEFENCEPACKET = 329,
        [global::ProtoBuf.ProtoEnum(Name = @"MOVESTEPBACK", Value = 330)]
        MOVESTEPBACK = 330,
        [global::ProtoBuf.ProtoEnum(Name = @"GAMEREMAINTIMEPACKET", Value = 331)]
        GAMEREMAINTIMEPACKET = 331,
        [global::ProtoBuf.ProtoEnum(Name = @"PENDINGACTIONPACKET", Value = 332)]
        PENDINGACTIONPACKET = 332,
        [global::ProtoBuf.ProtoEnum(Name = @"DEBUG_GAMEOPTIONPACKET", Value = 333)]
        DEBUG_GAMEOPTIONPACKET = 333,
        [global::ProtoBuf.ProtoEnum(Name = @"FEVERGAGEPACKET", Value = 334)]
        FEVERGAGEPACKET = 334,
        [global::ProtoBuf.ProtoEnum(Name = @"SHOOTSUCCESSPACKET", Value = 335)]
        SHOOTSUCCESSPACKET = 335,
        [global::ProtoBuf.ProtoEnum(Name = @"DEBUG_POSITIONPACKET", Value = 336)]
        DEBUG_POSITIONPACKET = 336,
        [global::ProtoBuf.ProtoEnum(Name = @"DRIVEINCOOLTIMEPACKET", Value = 337)]
        DRIVEINCOOLTIMEPACKET = 337,
        /// <summary>
        /// SERVERCHARPOS, S2CSYNCCHARPOS and C2SSYNCCHARPOSNEXT take the consecutive ids 338 to
        /// 340, and each is its own message type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SERVERCHARPOS", Value = 338)]
        SERVERCHARPOS = 338,
        [global::ProtoBuf.ProtoEnum(Name = @"S2CSYNCCHARPOS", Value = 339)]
        S2CSYNCCHARPOS = 339,
        [global::ProtoBuf.ProtoEnum(Name = @"C2SSYNCCHARPOSNEXT", Value = 340)]
        C2SSYNCCHARPOSNEXT = 340,
        [global::ProtoBuf.ProtoEnum(Name = @"SEND_FALLDOWN", Value = 341)]
        SEND_FALLDOWN = 341,
        [global::ProtoBuf.ProtoEnum(Name = @"MARK_CHECK", Value = 342)]
        MARK_CHECK = 342,
        [global::ProtoBuf.ProtoEnum(Name = @"MENTO_CHANGESTAT", Value = 343)]
        MENTO_CHANGESTAT = 343,
        [global::ProtoBuf.ProtoEnum(Name = @"DEBUG_MENTOPACKET", Value = 344)]
        DEBUG_MENTOPACKET = 344,
        [global::ProtoBuf.ProtoEnum(Name = @"C2SREQUESTCHARACTERINFO", Value = 345)]
        C2SREQUESTCHARACTERINFO = 345,
        [global::ProtoBuf.ProtoEnum(Name = @"C2SREADY2PLAY", Value = 346)]
        C2SREADY2PLAY = 346,
        [global::ProtoBuf.ProtoEnum(Name = @"S2CSETCHARACTERPOS", Value = 347)]
        S2CSETCHARACTERPOS = 347,
        [global::ProtoBuf.ProtoEnum(Name = @"SCOREBOARDPACKET", Value = 348)]
        SCOREBOARDPACKET = 348,
        [global::ProtoBuf.ProtoEnum(Name = @"MVPPACKET", Value = 349)]
        MVPPACKET = 349,
        [global::ProtoBuf.ProtoEnum(Name = @"MENTOR_ENABLEPACKET", Value = 350)]
        MENTOR_ENABLEPACKET = 350,
        [global::ProtoBuf.ProtoEnum(Name = @"CHARACTERMOTIONPACKET", Value = 351)]
        CHARACTERMOTIONPACKET = 351,
        [global::ProtoBuf.ProtoEnum(Name = @"DEBUG_FEVERGAGEPACKET", Value = 352)]
        DEBUG_FEVERGAGEPACKET = 352,
        /// <summary>
        /// ACTIONFAIL_PENDINGACTIONPACKET at 353 is its own id, separate from ACTIONFAIL at 315 and
        /// PENDINGACTIONPACKET at 332.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ACTIONFAIL_PENDINGACTIONPACKET", Value = 353)]
        ACTIONFAIL_PENDINGACTIONPACKET = 353,
        [global::ProtoBuf.ProtoEnum(Name = @"OBCTRL", Value = 354)]
        OBCTRL = 354,
        [global::ProtoBuf.ProtoEnum(Name = @"OBEXPOSENOTICE", Value = 355)]
        OBEXPOSENOTICE = 355,
        [global::ProtoBuf.ProtoEnum(Name = @"OWNBALLNOTICE", Value = 356)]
        OWNBALLNOTICE = 356,
        [global::ProtoBuf.ProtoEnum(Name = @"COOLDOWNNOTICE", Value = 357)]
        COOLDOWNNOTICE = 357,
        /// <summary>
        /// Mentor messages, skipped like heartbeats by the packet log. This is the highest id so
        /// far, so a new message type would take 359 or another number unused on both ends.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"MENTOR_MSG", Value = 358)]
        MENTOR_MSG = 358
    }
}
