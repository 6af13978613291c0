/*
 * Carries one chat or emotion message: a character id, a value from the nested Emotion enum and an
 * optional team flag, mapped to protobuf fields 1 to 3 by protobuf-net. Each setter stores the
 * value and then raises PropertyChanged with the property's name, so bound observers see every
 * assignment. The Copy overloads, Clone, CopyTo and CopyFrom all funnel into Copy(from, to), which
 * assigns the three fields through their setters. Extension data from deserialization stays on the
 * instance it was read into.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace FB
{
    [Serializable, ProtoContract(Name=@"Chat")]
    public class Chat : IExtensible, INotifyPropertyChanged
	{
        /// <summary>
        /// Values run from 0 to 49 and from 100 to 149, leaving 50 to 99 unassigned. The ProtoEnum
        /// Value on each member matches its C# value, so the number on the wire is the same one the
        /// code sees.
        /// </summary>
        [ProtoContract(Name=@"Emotion")]
        public enum Emotion
        {
            /// <summary>
            /// Zero is the enum's default, so a new Chat's emotion is GOODJOB until it is set.
            /// </summary>
            [ProtoEnum(Name=@"GOODJOB", Value=0)] GOODJOB = 0,
            [ProtoEnum(Name=@"SORRY", Value=1)] SORRY = 1,
            [ProtoEnum(Name=@"NICEPASS", Value=2)] NICEPASS = 2,
            [ProtoEnum(Name=@"CHAT03", Value=3)] CHAT03 = 3,
            [ProtoEnum(Name=@"CHAT04", Value=4)] CHAT04 = 4,
            [ProtoEnum(Name=@"CHAT05", Value=5)] CHAT05 = 5,
            [ProtoEnum(Name=@"CHAT06", Value=6)] CHAT06 = 6,
            [ProtoEnum(Name=@"CHAT07", Value=7)] CHAT07 = 7,
            [ProtoEnum(Name=@"CHAT08", Value=8)] CHAT08 = 8,
            [ProtoEnum(Name=@"CHAT09", Value=9)] CHAT09 = 9,
            [ProtoEnum(Name=@"CHAT10", Value=10)] CHAT10 = 10,
            [ProtoEnum(Name=@"CHAT11", Value=11)] CHAT11 = 11,
            [ProtoEnum(Name=@"CHAT12", Value=12)] CHAT12 = 12,
            [ProtoEnum(Name=@"CHAT13", Value=13)] CHAT13 = 13,
            [ProtoEnum(Name=@"CHAT14", Value=14)] CHAT14 = 14,
            [ProtoEnum(Name=@"CHAT15", Value=15)] CHAT15 = 15,
            [ProtoEnum(Name=@"CHAT16", Value=16)] CHAT16 = 16,
            [ProtoEnum(Name=@"CHAT17", Value=17)] CHAT17 = 17,
            [ProtoEnum(Name=@"CHAT18", Value=18)] CHAT18 = 18,
            [ProtoEnum(Name=@"CHAT19", Value=19)] CHAT19 = 19,
            [ProtoEnum(Name=@"CHAT20", Value=20)] CHAT20 = 20,
            [ProtoEnum(Name=@"CHAT21", Value=21)] CHAT21 = 21,
            [ProtoEnum(Name=@"CHAT22", Value=22)] CHAT22 = 22,
            [ProtoEnum(Name=@"CHAT23", Value=23)] CHAT23 = 23,
            [ProtoEnum(Name=@"CHAT24", Value=24)] CHAT24 = 24,
            [ProtoEnum(Name=@"CHAT25", Value=25)] CHAT25 = 25,
            [ProtoEnum(Name=@"CHAT26", Value=26)] CHAT26 = 26,
            [ProtoEnum(Name=@"CHAT27", Value=27)] CHAT27 = 27,
            [ProtoEnum(Name=@"CHAT28", Value=28)] CHAT28 = 28,
            [ProtoEnum(Name=@"CHAT29", Value=29)] CHAT29 = 29,
            [ProtoEnum(Name=@"CHAT30", Value=30)] CHAT30 = 30,
            [ProtoEnum(Name=@"CHAT31", Value=31)] CHAT31 = 31,
            [ProtoEnum(Name=@"CHAT32", Value=32)] CHAT32 = 32,
            [ProtoEnum(Name=@"CHAT33", Value=33)] CHAT33 = 33,
            [ProtoEnum(Name=@"CHAT34", Value=34)] CHAT34 = 34,
            [ProtoEnum(Name=@"CHAT35", Value=35)] CHAT35 = 35,
            [ProtoEnum(Name=@"CHAT36", Value=36)] CHAT36 = 36,
            [ProtoEnum(Name=@"CHAT37", Value=37)] CHAT37 = 37,
            [ProtoEnum(Name=@"CHAT38", Value=38)] CHAT38 = 38,
            [ProtoEnum(Name=@"CHAT39", Value=39)] CHAT39 = 39,
            [ProtoEnum(Name=@"CHAT40", Value=40)] CHAT40 = 40,
            [ProtoEnum(Name=@"CHAT41", Value=41)] CHAT41 = 41,
            [ProtoEnum(Name=@"CHAT42", Value=42)] CHAT42 = 42,
            [ProtoEnum(Name=@"CHAT43", Value=43)] CHAT43 = 43,
            [ProtoEnum(Name=@"CHAT44", Value=44)] CHAT44 = 44,
            [ProtoEnum(Name=@"CHAT45", Value=45)] CHAT45 = 45,
            [ProtoEnum(Name=@"CHAT46", Value=46)] CHAT46 = 46,
            [ProtoEnum(Name=@"CHAT47", Value=47)] CHAT47 = 47,
            [ProtoEnum(Name=@"CHAT48", Value=48)] CHAT48 = 48,
            [ProtoEnum(Name=@"CHAT49", Value=49)] CHAT49 = 49,
            /// <summary>
            /// The second block starts at 100, not at 50, so a number from 50 to 99 in this field
            /// matches no member.
            /// </summary>
            [ProtoEnum(Name=@"EMOTICON00", Value=100)] EMOTICON00 = 100,
            [ProtoEnum(Name=@"EMOTICON01", Value=101)] EMOTICON01 = 101,
            [ProtoEnum(Name=@"EMOTICON02", Value=102)] EMOTICON02 = 102,
            [ProtoEnum(Name=@"EMOTICON03", Value=103)] EMOTICON03 = 103,
            [ProtoEnum(Name=@"EMOTICON04", Value=104)] EMOTICON04 = 104,
            [ProtoEnum(Name=@"EMOTICON05", Value=105)] EMOTICON05 = 105,
            [ProtoEnum(Name=@"EMOTICON06", Value=106)] EMOTICON06 = 106,
            [ProtoEnum(Name=@"EMOTICON07", Value=107)] EMOTICON07 = 107,
            [ProtoEnum(Name=@"EMOTICON08", Value=108)] EMOTICON08 = 108,
            [ProtoEnum(Name=@"EMOTICON09", Value=109)] EMOTICON09 = 109,
            [ProtoEnum(Name=@"EMOTICON10", Value=110)] EMOTICON10 = 110,
            [ProtoEnum(Name=@"EMOTICON11", Value=111)] EMOTICON11 = 111,
            [ProtoEnum(Name=@"EMOTICON12", Value=112)] EMOTICON12 = 112,
            [ProtoEnum(Name=@"EMOTICON13", Value=113)] EMOTICON13 = 113,
            [ProtoEnum(Name=@"EMOTICON14", Value=114)] EMOTICON14 = 114,
            [ProtoEnum(Name=@"EMOTICON15", Value=115)] EMOTICON15 = 115,
            [ProtoEnum(Name=@"EMOTICON16", Value=116)] EMOTICON16 = 116,
            [ProtoEnum(Name=@"EMOTICON17", Value=117)] EMOTICON17 = 117,
            [ProtoEnum(Name=@"EMOTICON18", Value=118)] EMOTICON18 = 118,
            [ProtoEnum(Name=@"EMOTICON19", Value=119)] EMOTICON19 = 119,
            [ProtoEnum(Name=@"EMOTICON20", Value=120)] EMOTICON20 = 120,
            [ProtoEnum(Name=@"EMOTICON21", Value=121)] EMOTICON21 = 121,
            [ProtoEnum(Name=@"EMOTICON22", Value=122)] EMOTICON22 = 122,
            [ProtoEnum(Name=@"EMOTICON23", Value=123)] EMOTICON23 = 123,
            [ProtoEnum(Name=@"EMOTICON24", Value=124)] EMOTICON24 = 124,
            [ProtoEnum(Name=@"EMOTICON25", Value=125)] EMOTICON25 = 125,
            [ProtoEnum(Name=@"EMOTICON26", Value=126)] EMOTICON26 = 126,
            [ProtoEnum(Name=@"EMOTICON27", Value=127)] EMOTICON27 = 127,
            /// <summary>
            /// From here on the values reach 128 and above, so as varints they take two bytes on
            /// the wire instead of one. For example, EMOTICON28 (128) is sent as 0x80 0x01.
            /// </summary>
            [ProtoEnum(Name=@"EMOTICON28", Value=128)] EMOTICON28 = 128,
            [ProtoEnum(Name=@"EMOTICON29", Value=129)] EMOTICON29 = 129,
            [ProtoEnum(Name=@"EMOTICON30", Value=130)] EMOTICON30 = 130,
            [ProtoEnum(Name=@"EMOTICON31", Value=131)] EMOTICON31 = 131,
            [ProtoEnum(Name=@"EMOTICON32", Value=132)] EMOTICON32 = 132,
            [ProtoEnum(Name=@"EMOTICON33", Value=133)] EMOTICON33 = 133,
            [ProtoEnum(Name=@"EMOTICON34", Value=134)] EMOTICON34 = 134,
            [ProtoEnum(Name=@"EMOTICON35", Value=135)] EMOTICON35 = 135,
            [ProtoEnum(Name=@"EMOTICON36", Value=136)] EMOTICON36 = 136,
            [ProtoEnum(Name=@"EMOTICON37", Value=137)] EMOTICON37 = 137,
            [ProtoEnum(Name=@"EMOTICON38", Value=138)] EMOTICON38 = 138,
            [ProtoEnum(Name=@"EMOTICON39", Value=139)] EMOTICON39 = 139,
            [ProtoEnum(Name=@"EMOTICON40", Value=140)] EMOTICON40 = 140,
            [ProtoEnum(Name=@"EMOTICON41", Value=141)] EMOTICON41 = 141,
            [ProtoEnum(Name=@"EMOTICON42", Value=142)] EMOTICON42 = 142,
            [ProtoEnum(Name=@"EMOTICON43", Value=143)] EMOTICON43 = 143,
            [ProtoEnum(Name=@"EMOTICON44", Value=144)] EMOTICON44 = 144,
            [ProtoEnum(Name=@"EMOTICON45", Value=145)] EMOTICON45 = 145,
            [ProtoEnum(Name=@"EMOTICON46", Value=146)] EMOTICON46 = 146,
            [ProtoEnum(Name=@"EMOTICON47", Value=147)] EMOTICON47 = 147,
            /// <summary>
            /// FEVER_ENABLE and FEVER_DISABLE sit at 148 and 149, right after EMOTICON47, inside
            /// the same 100 to 149 block.
            /// </summary>
            [ProtoEnum(Name=@"FEVER_ENABLE", Value=148)] FEVER_ENABLE = 148,
            [ProtoEnum(Name=@"FEVER_DISABLE", Value=149)] FEVER_DISABLE = 149
        }

        /// <summary>
        /// Backing field for charId; being a uint, its range is 0 to 4294967295 and it cannot hold
        /// a negative id.
        /// </summary>
        private uint _charId;
        [ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = DataFormat.TwosComplement)]
        public uint charId
        {
            get { return _charId; }
            set { _charId = value;
                OnPropertyChanged("charId");
            }
        }

        private Chat.Emotion _emotion;
        /// <summary>
        /// Required field 2; the enum is written as its integer value in varint form, so SORRY is
        /// sent as key 0x10 followed by 0x01.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"emotion", DataFormat = DataFormat.TwosComplement)]
        public Chat.Emotion emotion
        {
            get { return _emotion; }
            set { _emotion = value;
                OnPropertyChanged("emotion");
            }
        }

        private bool _toSameTeam;
        /// <summary>
        /// Optional field 3 with default false. protobuf-net leaves it out of the output when it is
        /// false and yields false when it is absent, so only true costs bytes (0x18 0x01).
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"toSameTeam", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool toSameTeam
        {
            get { return _toSameTeam; }
            set { _toSameTeam = value;
                OnPropertyChanged("toSameTeam");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise it passes this as the sender along
        /// with the property name unchanged.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Implementation of IExtensible
        private IExtension extensionObject;
        /// <summary>
        /// Creates the extension store only when createIfMissing is true. The serializer uses it to
        /// keep unknown fields so they are written back out.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        #endregion

        /// <summary>
        /// Copies the three declared fields one by one through their setters, so `to` raises three
        /// PropertyChanged events in the order charId, emotion, toSameTeam. `to` keeps its own
        /// extension data and subscribers.
        /// </summary>
        public static void Copy(Chat from, Chat to)
        {
            to.charId = from.charId;
            to.emotion = from.emotion;
            to.toSameTeam = from.toSameTeam;
        }
        /// <summary>
        /// Builds a fresh Chat and fills it via Copy(from, to); a null `from` throws
        /// NullReferenceException when its first field is read.
        /// </summary>
        public static Chat Copy(Chat from)
        {
            Chat to = new Chat();
            Copy(from, to);
            return to;
        }
        /// <summary>
        /// Same as Copy(this). Every copied field is a value type, so the clone shares nothing
        /// mutable with this instance.
        /// </summary>
        public Chat Clone()
        {
            return Copy(this);
        }
        /// <summary>
        /// CopyTo and CopyFrom both delegate to Copy(from, to), differing only in which side this
        /// instance is on.
        /// </summary>
        public void CopyTo(Chat to) { Copy(this, to); }
        public void CopyFrom(Chat from) { Copy(from, this); }
    }
}// namespace FB
