/*
 * Holds a table of training-level records, loaded from a binary stream into a static list and
 * looked up by id or by name. Load reads a UInt16 record count and then calls Read once per
 * record. Read decodes the scalar fields in a fixed order, then a UInt16-counted list of
 * TrainingLevelValue entries, each decoded by that type's own Read. The list is shared static
 * state: Load and Unload clear it in place, configs hands out that same list object, and both
 * lookups scan it linearly. Until Load has run, configs is empty and every lookup returns null.
 */
using System.Collections.Generic;
using System.IO;
namespace Config
{
    /// <summary>
    /// 训练等级
    /// </summary>
    public class TrainingLevel
    {
        /// <summary>
        /// Named record ids in which each tN equals N + 1, so t0 is 1 and t239 is 240. A constant
        /// only resolves through GetConfigByID if a loaded record carries that id.
        /// </summary>
        public static class ID
        {
            /// <summary>
            /// The numbering is offset by one, so code that turns a zero-based index into an id
            /// must add 1 (index 5 gives t5, which is 6).
            /// </summary>
            public const int t0 = 1;
            public const int t1 = 2;
            public const int t2 = 3;
            public const int t3 = 4;
            public const int t4 = 5;
            public const int t5 = 6;
            public const int t6 = 7;
            public const int t7 = 8;
            public const int t8 = 9;
            public const int t9 = 10;
            public const int t10 = 11;
            public const int t11 = 12;
            public const int t12 = 13;
            public const int t13 = 14;
            public const int t14 = 15;
            public const int t15 = 16;
            public const int t16 = 17;
            public const int t17 = 18;
            public const int t18 = 19;
            public const int t19 = 20;
            public const int t20 = 21;
            public const int t21 = 22;
            public const int t22 = 23;
            public const int t23 = 24;
            public const int t24 = 25;
            public const int t25 = 26;
            public const int t26 = 27;
            public const int t27 = 28;
            public const int t28 = 29;
            public const int t29 = 30;
            public const int t30 = 31;
            public const int t31 = 32;
            public const int t32 = 33;
            public const int t33 = 34;
            public const int t34 = 35;
            public const int t35 = 36;
            public const int t36 = 37;
            public const int t37 = 38;
            public const int t38 = 39;
            public const int t39 = 40;
            public const int t40 = 41;
            public const int t41 = 42;
            public const int t42 = 43;
            public const int t43 = 44;
            public const int t44 = 45;
            public const int t45 = 46;
            public const int t46 = 47;
            public const int t47 = 48;
            public const int t48 = 49;
            public const int t49 = 50;
            public const int t50 = 51;
            public const int t51 = 52;
            public const int t52 = 53;
            public const int t53 = 54;
            public const int t54 = 55;
            public const int t55 = 56;
            public const int t56 = 57;
            public const int t57 = 58;
            public const int t58 = 59;
            public const int t59 = 60;
            public const int t60 = 61;
            public const int t61 = 62;
            public const int t62 = 63;
            public const int t63 = 64;
            public const int t64 = 65;
            public const int t65 = 66;
            public const int t66 = 67;
            public const int t67 = 68;
            public const int t68 = 69;
            public const int t69 = 70;
            public const int t70 = 71;
            public const int t71 = 72;
            public const int t72 = 73;
            public const int t73 = 74;
            public const int t74 = 75;
            public const int t75 = 76;
            public const int t76 = 77;
            public const int t77 = 78;
            public const int t78 = 79;
            public const int t79 = 80;
            public const int t80 = 81;
            public const int t81 = 82;
            public const int t82 = 83;
            public const int t83 = 84;
            public const int t84 = 85;
            public const int t85 = 86;
            public const int t86 = 87;
            public const int t87 = 88;
            public const int t88 = 89;
            public const int t89 = 90;
            public const int t90 = 91;
            public const int t91 = 92;
            public const int t92 = 93;
            public const int t93 = 94;
            public const int t94 = 95;
            public const int t95 = 96;
            public const int t96 = 97;
            public const int t97 = 98;
            public const int t98 = 99;
            public const int t99 = 100;
            public const int t100 = 101;
            public const int t101 = 102;
            public const int t102 = 103;
            public const int t103 = 104;
            public const int t104 = 105;
            public const int t105 = 106;
            public const int t106 = 107;
            public const int t107 = 108;
            public const int t108 = 109;
            public const int t109 = 110;
            public const int t110 = 111;
            public const int t111 = 112;
            public const int t112 = 113;
            public const int t113 = 114;
            public const int t114 = 115;
            public const int t115 = 116;
            public const int t116 = 117;
            public const int t117 = 118;
            public const int t118 = 119;
            public const int t119 = 120;
            public const int t120 = 121;
            public const int t121 = 122;
            public const int t122 = 123;
            public const int t123 = 124;
            public const int t124 = 125;
            public const int t125 = 126;
            public const int t126 = 127;
            public const int t127 = 128;
            public const int t128 = 129;
            public const int t129 = 130;
            public const int t130 = 131;
            public const int t131 = 132;
            public const int t132 = 133;
            public const int t133 = 134;
            public const int t134 = 135;
            public const int t135 = 136;
            public const int t136 = 137;
            public const int t137 = 138;
            public const int t138 = 139;
            public const int t139 = 140;
            public const int t140 = 141;
            public const int t141 = 142;
            public const int t142 = 143;
            public const int t143 = 144;
            public const int t144 = 145;
            public const int t145 = 146;
            public const int t146 = 147;
            public const int t147 = 148;
            public const int t148 = 149;
            public const int t149 = 150;
            public const int t150 = 151;
            public const int t151 = 152;
            public const int t152 = 153;
            public const int t153 = 154;
            public const int t154 = 155;
            public const int t155 = 156;
            public const int t156 = 157;
            public const int t157 = 158;
            public const int t158 = 159;
            public const int t159 = 160;
            public const int t160 = 161;
            public const int t161 = 162;
            public const int t162 = 163;
            public const int t163 = 164;
            public const int t164 = 165;
            public const int t165 = 166;
            public const int t166 = 167;
            public const int t167 = 168;
            public const int t168 = 169;
            public const int t169 = 170;
            public const int t170 = 171;
            public const int t171 = 172;
            public const int t172 = 173;
            public const int t173 = 174;
            public const int t174 = 175;
            public const int t175 = 176;
            public const int t176 = 177;
            public const int t177 = 178;
            public const int t178 = 179;
            public const int t179 = 180;
            public const int t180 = 181;
            public const int t181 = 182;
            public const int t182 = 183;
            public const int t183 = 184;
            public const int t184 = 185;
            public const int t185 = 186;
            public const int t186 = 187;
            public const int t187 = 188;
            public const int t188 = 189;
            public const int t189 = 190;
            public const int t190 = 191;
            public const int t191 = 192;
            public const int t192 = 193;
            public const int t193 = 194;
            public const int t194 = 195;
            public const int t195 = 196;
            public const int t196 = 197;
            public const int t197 = 198;
            public const int t198 = 199;
            public const int t199 = 200;
            public const int t200 = 201;
            public const int t201 = 202;
            public const int t202 = 203;
            public const int t203 = 204;
            public const int t204 = 205;
            public const int t205 = 206;
            public const int t206 = 207;
            public const int t207 = 208;
            public const int t208 = 209;
            public const int t209 = 210;
            public const int t210 = 211;
            public const int t211 = 212;
            public const int t212 = 213;
            public const int t213 = 214;
            public const int t214 = 215;
            public const int t215 = 216;
            public const int t216 = 217;
            public const int t217 = 218;
            public const int t218 = 219;
            public const int t219 = 220;
            public const int t220 = 221;
            public const int t221 = 222;
            public const int t222 = 223;
            public const int t223 = 224;
            public const int t224 = 225;
            public const int t225 = 226;
            public const int t226 = 227;
            public const int t227 = 228;
            public const int t228 = 229;
            public const int t229 = 230;
            public const int t230 = 231;
            public const int t231 = 232;
            public const int t232 = 233;
            public const int t233 = 234;
            public const int t234 = 235;
            public const int t235 = 236;
            public const int t236 = 237;
            public const int t237 = 238;
            public const int t238 = 239;
            /// <summary>
            /// Records whose id is above 240 or below 1 still load and can be found by
            /// GetConfigByID; they just have no named constant here.
            /// </summary>
            public const int t239 = 240;
        }
        /// <summary>
        /// Backing list shared by every caller. The shown code only appends to it and clears it and
        /// never replaces it, so a reference taken from configs stays the live table across Load
        /// and Unload.
        /// </summary>
        private static List<TrainingLevel> _configs = new List<TrainingLevel>();
        /// <summary>
        /// Stores the arguments as given, with no validation. The values list is kept by reference,
        /// so later changes to the list passed in show through the values property.
        /// </summary>
        public TrainingLevel(
			int id,
			string name,
			string designName,
			int playerID,
			int typeList,
			List<TrainingLevelValue> values)
        {
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.playerID = playerID;
			this.typeList = typeList;
			this.values = values;
        }
        /// <summary>
        /// The setters are private, so outside code cannot reassign these after construction. The
        /// values list itself can still be changed through its own methods.
        /// </summary>
        public int id { get; private set; }
        public string name { get; private set; }
        public string designName { get; private set; }
        public int playerID { get; private set; }
        public int typeList { get; private set; }
        public List<TrainingLevelValue> values { get; private set; }

        /// <summary>
        /// Returns the internal list itself rather than a copy, so a caller that adds or removes
        /// items changes what the lookups see.
        /// </summary>
        public static List<TrainingLevel> configs
        {
            get { return _configs; }
        }

        /// <summary>
        /// List.Find scans in load order and returns the first match, or null if none matches or
        /// nothing is loaded. If two records both have id 5, the one earlier in the stream wins.
        /// </summary>
        public static TrainingLevel GetConfigByID(int id)
        {
            return _configs.Find(_cfg => _cfg.id == id);
        }
        /// <summary>
        /// Uses string ==, which is an ordinal, case-sensitive comparison: "Abc" does not match
        /// "abc". ReadString never yields null, so passing null finds nothing.
        /// </summary>
        public static TrainingLevel GetConfigByName(string name)
        {
            return _configs.Find(_cfg => _cfg.name == name);
        }
        /// <summary>
        /// Replaces the whole table with the records in the stream, keeping their stream order. The
        /// reader must be positioned at the record count.
        /// </summary>
        internal static void Load(BinaryReader reader)
        {
            // Clearing first makes a second Load replace the table rather than append to it. If a
            // Read fails partway, for example with an EndOfStreamException, the records read
            // before the failure stay in the list.
            _configs.Clear();
            // ReadUInt16 is widened to int before subtracting, so a count of 0 gives -1 and the
            // loop body never runs, with no wraparound. A count of 3 runs i = 2, 1, 0, which is
            // three reads. The count can be at most 65535.
            for (int i = reader.ReadUInt16() - 1; i >= 0; i--)
                _configs.Add(Read(reader));
        }
        /// <summary>
        /// Decodes one record. The order of the reads must match the layout the data was written in
        /// exactly; adding or reordering a field here without matching the data misaligns this
        /// record and every one after it.
        /// </summary>
        internal static TrainingLevel Read(BinaryReader reader)
        {
			int _id = reader.ReadInt32();
			// BinaryReader.ReadString reads a 7-bit-encoded length prefix followed by that many
			// encoded bytes, so a string is not a fixed-size field.
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			// playerID and typeList are stored as plain Int32 values; nothing here resolves them
			// against another table or checks their range.
			int _playerID = reader.ReadInt32();
			int _typeList = reader.ReadInt32();
			// Nested entry count, also a UInt16 and so capped at 65535. A count of 0 gives an
			// empty list, never null.
			int _valuesLength = reader.ReadUInt16();
			List<TrainingLevelValue> _values = new List<TrainingLevelValue>();
			for (int i = 0; i < _valuesLength; i++)
			{
				// Each entry consumes two Int32s, eight bytes, before the loop moves on; 3 entries
				// therefore take 24 bytes of the stream.
				_values.Add(TrainingLevelValue.Read(reader));
			}
			return new TrainingLevel(
					_id, 
					_name, 
					_designName, 
					_playerID, 
					_typeList, 
					_values);
        }
        /// <summary>
        /// Empties the shared list in place. Afterwards configs is empty and both lookups return
        /// null until Load runs again.
        /// </summary>
        internal static void Unload()
        {
            _configs.Clear();
        }
    }
}
