/*
 * Holds a table of records, each with an experience amount, a reward, several unlock fields and a
 * show flag, loaded from a binary stream into a static list and looked up by id or by name. Load
 * reads a UInt16 count and calls Read that many times. Read decodes the fields in a fixed order
 * and hands the reward to RewardItem.Read in the middle of the record. Configs, both lookups, Load
 * and Unload all share one static list.
 */
using System.Collections.Generic;
using System.IO;
namespace Config
{
    /// <summary>
    /// 玩家等
    /// </summary>
    public class UserExp
    {
        /// <summary>
        /// Named ids in which lN equals N, covering 1 through 40. Unlike the training-level ids,
        /// there is no offset.
        /// </summary>
        public static class ID
        {
            public const int l1 = 1;
            public const int l2 = 2;
            public const int l3 = 3;
            public const int l4 = 4;
            public const int l5 = 5;
            public const int l6 = 6;
            public const int l7 = 7;
            public const int l8 = 8;
            public const int l9 = 9;
            public const int l10 = 10;
            public const int l11 = 11;
            public const int l12 = 12;
            public const int l13 = 13;
            public const int l14 = 14;
            public const int l15 = 15;
            public const int l16 = 16;
            public const int l17 = 17;
            public const int l18 = 18;
            public const int l19 = 19;
            public const int l20 = 20;
            public const int l21 = 21;
            public const int l22 = 22;
            public const int l23 = 23;
            public const int l24 = 24;
            public const int l25 = 25;
            public const int l26 = 26;
            public const int l27 = 27;
            public const int l28 = 28;
            public const int l29 = 29;
            public const int l30 = 30;
            public const int l31 = 31;
            public const int l32 = 32;
            public const int l33 = 33;
            public const int l34 = 34;
            public const int l35 = 35;
            public const int l36 = 36;
            public const int l37 = 37;
            public const int l38 = 38;
            public const int l39 = 39;
            public const int l40 = 40;
        }
        /// <summary>
        /// Shared backing list that is only cleared and appended to, so the object returned by
        /// configs stays the live table.
        /// </summary>
        private static List<UserExp> _configs = new List<UserExp>();
        /// <summary>
        /// Stores the arguments unchanged; reward is kept by reference, and nothing checks that any
        /// of the values are consistent.
        /// </summary>
        public UserExp(
			int id,
			string name,
			string designName,
			int exp,
			RewardItem reward,
			string unlockedfunction,
			int unlockedcrestslot,
			int unlockedskillslot,
			string unlockedmentor,
			bool showornot)
        {
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.exp = exp;
			this.reward = reward;
			this.unlockedfunction = unlockedfunction;
			this.unlockedcrestslot = unlockedcrestslot;
			this.unlockedskillslot = unlockedskillslot;
			this.unlockedmentor = unlockedmentor;
			this.showornot = showornot;
        }
        public int id { get; private set; }
        public string name { get; private set; }
        public string designName { get; private set; }
        public int exp { get; private set; }
        public RewardItem reward { get; private set; }
        public string unlockedfunction { get; private set; }
        public int unlockedcrestslot { get; private set; }
        public int unlockedskillslot { get; private set; }
        public string unlockedmentor { get; private set; }
        public bool showornot { get; private set; }

        public static List<UserExp> configs
        {
            get { return _configs; }
        }

        /// <summary>
        /// Linear scan that returns the first record with a matching id in load order, or null if
        /// none matches.
        /// </summary>
        public static UserExp GetConfigByID(int id)
        {
            return _configs.Find(_cfg => _cfg.id == id);
        }
        /// <summary>
        /// Ordinal, case-sensitive match on name; the first match wins when names repeat.
        /// </summary>
        public static UserExp GetConfigByName(string name)
        {
            return _configs.Find(_cfg => _cfg.name == name);
        }
        internal static void Load(BinaryReader reader)
        {
            _configs.Clear();
            // A count of 0 makes i start at -1, so nothing is read; a count of 40 runs i from 39
            // down to 0, which is forty reads, appended in stream order.
            for (int i = reader.ReadUInt16() - 1; i >= 0; i--)
                _configs.Add(Read(reader));
        }
        internal static UserExp Read(BinaryReader reader)
        {
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			int _exp = reader.ReadInt32();
			// RewardItem.Read consumes its own bytes from the same reader. It has to stop exactly
			// where the unlockedfunction string begins, or this field and every later one are
			// misaligned.
			RewardItem _reward = RewardItem.Read(reader);
			string _unlockedfunction = reader.ReadString();
			// The slot counts are read as raw Int32s with no range check, so negative or very
			// large values pass through unchanged.
			int _unlockedcrestslot = reader.ReadInt32();
			int _unlockedskillslot = reader.ReadInt32();
			string _unlockedmentor = reader.ReadString();
			// ReadBoolean reads one byte and treats any nonzero byte as true. This is the last
			// field, so the next record begins right after it.
			bool _showornot = reader.ReadBoolean();
			return new UserExp(
					_id, 
					_name, 
					_designName, 
					_exp, 
					_reward, 
					_unlockedfunction, 
					_unlockedcrestslot, 
					_unlockedskillslot, 
					_unlockedmentor, 
					_showornot);
        }
        /// <summary>
        /// Clears the shared list in place; until Load runs again, configs is empty and every
        /// lookup returns null.
        /// </summary>
        internal static void Unload()
        {
            _configs.Clear();
        }
    }
}
