using System.IO;
using System.Collections.Generic;


namespace Config {
	/// <summary>
	/// auto generated, DO NOT edit unless you know what you are doing
	/// </summary>
	public class TrainingBook {
		public static class ID {
			public const int l1 = 30101;
			public const int l2 = 30102;
			public const int l3 = 30103;
			public const int l4 = 30104;
			public const int l5 = 30111;
			public const int l6 = 30112;
			public const int l7 = 30113;
			public const int l8 = 30114;
			public const int l9 = 30121;
			public const int l10 = 30122;
			public const int l11 = 30123;
			public const int l12 = 30124;
			public const int l13 = 30131;
			public const int l14 = 30132;
			public const int l15 = 30133;
			public const int l16 = 30134;
			public const int l17 = 30141;
			public const int l18 = 30142;
			public const int l19 = 30143;
			public const int l20 = 30144;
			public const int l21 = 30151;
			public const int l22 = 30152;
			public const int l23 = 30153;
			public const int l24 = 30154;
			public const int l25 = 30201;
			public const int l26 = 30202;
			public const int l27 = 30203;
			public const int l28 = 30204;
			public const int l29 = 30211;
			public const int l30 = 30212;
			public const int l31 = 30213;
			public const int l32 = 30214;
			public const int l33 = 30221;
			public const int l34 = 30222;
			public const int l35 = 30223;
			public const int l36 = 30224;
			public const int l37 = 30231;
			public const int l38 = 30232;
			public const int l39 = 30233;
			public const int l40 = 30234;
			public const int l41 = 30241;
			public const int l42 = 30242;
			public const int l43 = 30243;
			public const int l44 = 30244;
			public const int l45 = 30251;
			public const int l46 = 30252;
			public const int l47 = 30253;
			public const int l48 = 30254;
			public const int l49 = 30301;
			public const int l50 = 30302;
			public const int l51 = 30303;
			public const int l52 = 30304;
			public const int l53 = 30311;
			public const int l54 = 30312;
			public const int l55 = 30313;
			public const int l56 = 30314;
			public const int l57 = 30321;
			public const int l58 = 30322;
			public const int l59 = 30323;
			public const int l60 = 30324;
			public const int l61 = 30331;
			public const int l62 = 30332;
			public const int l63 = 30333;
			public const int l64 = 30334;
			public const int l65 = 30341;
			public const int l66 = 30342;
			public const int l67 = 30343;
			public const int l68 = 30344;
			public const int l69 = 30351;
			public const int l70 = 30352;
			public const int l71 = 30353;
			public const int l72 = 30354;
			public const int l73 = 30401;
			public const int l74 = 30402;
			public const int l75 = 30403;
			public const int l76 = 30404;
			public const int l77 = 30411;
			public const int l78 = 30412;
			public const int l79 = 30413;
			public const int l80 = 30414;
			public const int l81 = 30421;
			public const int l82 = 30422;
			public const int l83 = 30423;
			public const int l84 = 30424;
			public const int l85 = 30431;
			public const int l86 = 30432;
			public const int l87 = 30433;
			public const int l88 = 30434;
			public const int l89 = 30441;
			public const int l90 = 30442;
			public const int l91 = 30443;
			public const int l92 = 30444;
			public const int l93 = 30451;
			public const int l94 = 30452;
			public const int l95 = 30453;
			public const int l96 = 30454;
			public const int l97 = 30501;
			public const int l98 = 30502;
			public const int l99 = 30503;
			public const int l100 = 30504;
			public const int l101 = 30511;
			public const int l102 = 30512;
			public const int l103 = 30513;
			public const int l104 = 30514;
			public const int l105 = 30521;
			public const int l106 = 30522;
			public const int l107 = 30523;
			public const int l108 = 30524;
			public const int l109 = 30531;
			public const int l110 = 30532;
			public const int l111 = 30533;
			public const int l112 = 30534;
			public const int l113 = 30541;
			public const int l114 = 30542;
			public const int l115 = 30543;
			public const int l116 = 30544;
			public const int l117 = 30551;
			public const int l118 = 30552;
			public const int l119 = 30553;
			public const int l120 = 30554;
			public const int l121 = 30601;
			public const int l122 = 30602;
			public const int l123 = 30603;
			public const int l124 = 30604;
			public const int l125 = 30611;
			public const int l126 = 30612;
			public const int l127 = 30613;
			public const int l128 = 30614;
			public const int l129 = 30621;
			public const int l130 = 30622;
			public const int l131 = 30623;
			public const int l132 = 30624;
			public const int l133 = 30631;
			public const int l134 = 30632;
			public const int l135 = 30633;
			public const int l136 = 30634;
			public const int l137 = 30641;
			public const int l138 = 30642;
			public const int l139 = 30643;
			public const int l140 = 30644;
			public const int l141 = 30651;
			public const int l142 = 30652;
			public const int l143 = 30653;
			public const int l144 = 30654;
			public const int l145 = 30701;
			public const int l146 = 30702;
			public const int l147 = 30703;
			public const int l148 = 30704;
			public const int l149 = 30711;
			public const int l150 = 30712;
			public const int l151 = 30713;
			public const int l152 = 30714;
			public const int l153 = 30721;
			public const int l154 = 30722;
			public const int l155 = 30723;
			public const int l156 = 30724;
			public const int l157 = 30731;
			public const int l158 = 30732;
			public const int l159 = 30733;
			public const int l160 = 30734;
			public const int l161 = 30741;
			public const int l162 = 30742;
			public const int l163 = 30743;
			public const int l164 = 30744;
			public const int l165 = 30751;
			public const int l166 = 30752;
			public const int l167 = 30753;
			public const int l168 = 30754;
			public const int l169 = 30801;
			public const int l170 = 30802;
			public const int l171 = 30803;
			public const int l172 = 30804;
			public const int l173 = 30811;
			public const int l174 = 30812;
			public const int l175 = 30813;
			public const int l176 = 30814;
			public const int l177 = 30821;
			public const int l178 = 30822;
			public const int l179 = 30823;
			public const int l180 = 30824;
			public const int l181 = 30831;
			public const int l182 = 30832;
			public const int l183 = 30833;
			public const int l184 = 30834;
			public const int l185 = 30841;
			public const int l186 = 30842;
			public const int l187 = 30843;
			public const int l188 = 30844;
			public const int l189 = 30851;
			public const int l190 = 30852;
			public const int l191 = 30853;
			public const int l192 = 30854;
			public const int l193 = 30901;
			public const int l194 = 30902;
			public const int l195 = 30903;
			public const int l196 = 30904;
			public const int l197 = 30911;
			public const int l198 = 30912;
			public const int l199 = 30913;
			public const int l200 = 30914;
			public const int l201 = 30921;
			public const int l202 = 30922;
			public const int l203 = 30923;
			public const int l204 = 30924;
			public const int l205 = 30931;
			public const int l206 = 30932;
			public const int l207 = 30933;
			public const int l208 = 30934;
			public const int l209 = 30941;
			public const int l210 = 30942;
			public const int l211 = 30943;
			public const int l212 = 30944;
			public const int l213 = 30951;
			public const int l214 = 30952;
			public const int l215 = 30953;
			public const int l216 = 30954;
			public const int l217 = 31001;
			public const int l218 = 31002;
			public const int l219 = 31003;
			public const int l220 = 31004;
			public const int l221 = 31011;
			public const int l222 = 31012;
			public const int l223 = 31013;
			public const int l224 = 31014;
			public const int l225 = 31021;
			public const int l226 = 31022;
			public const int l227 = 31023;
			public const int l228 = 31024;
			public const int l229 = 31031;
			public const int l230 = 31032;
			public const int l231 = 31033;
			public const int l232 = 31034;
			public const int l233 = 31041;
			public const int l234 = 31042;
			public const int l235 = 31043;
			public const int l236 = 31044;
			public const int l237 = 31051;
			public const int l238 = 31052;
			public const int l239 = 31053;
			public const int l240 = 31054;
			public const int l241 = 31101;
			public const int l242 = 31102;
			public const int l243 = 31103;
			public const int l244 = 31104;
			public const int l245 = 31111;
			public const int l246 = 31112;
			public const int l247 = 31113;
			public const int l248 = 31114;
			public const int l249 = 31121;
			public const int l250 = 31122;
			public const int l251 = 31123;
			public const int l252 = 31124;
			public const int l253 = 31131;
			public const int l254 = 31132;
			public const int l255 = 31133;
			public const int l256 = 31134;
			public const int l257 = 31141;
			public const int l258 = 31142;
			public const int l259 = 31143;
			public const int l260 = 31144;
			public const int l261 = 31151;
			public const int l262 = 31152;
			public const int l263 = 31153;
			public const int l264 = 31154;
			public const int l265 = 31201;
			public const int l266 = 31202;
			public const int l267 = 31203;
			public const int l268 = 31204;
			public const int l269 = 31211;
			public const int l270 = 31212;
			public const int l271 = 31213;
			public const int l272 = 31214;
			public const int l273 = 31221;
			public const int l274 = 31222;
			public const int l275 = 31223;
			public const int l276 = 31224;
			public const int l277 = 31231;
			public const int l278 = 31232;
			public const int l279 = 31233;
			public const int l280 = 31234;
			public const int l281 = 31241;
			public const int l282 = 31242;
			public const int l283 = 31243;
			public const int l284 = 31244;
			public const int l285 = 31251;
			public const int l286 = 31252;
			public const int l287 = 31253;
			public const int l288 = 31254;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public string desc { get; private set; }
		public int attr_type { get; private set; }
		public string position { get; private set; }
		public int player_id { get; private set; }
		public int train_exp { get; private set; }
		public int train_coin { get; private set; }

		public TrainingBook(int id, string name, string designName, string desc, int attr_type, string position, int player_id, int train_exp, int train_coin)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.desc = desc;
			this.attr_type = attr_type;
			this.position = position;
			this.player_id = player_id;
			this.train_exp = train_exp;
			this.train_coin = train_coin;
		}

		public static List<TrainingBook> configs { get { return _configs; } }
		private static List<TrainingBook> _configs = new List<TrainingBook>();

		internal static void Load(BinaryReader reader)
		{
			_configs.Clear();
			int length = reader.ReadUInt16();
			for (var i = length - 1; i >= 0; --i) {
				_configs.Add(Read(reader));
			}
		}

		internal static void Unload()
		{
			_configs.Clear();
		}

		internal static TrainingBook Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			string _desc = reader.ReadString();
			int _attr_type = reader.ReadInt32();
			string _position = reader.ReadString();
			int _player_id = reader.ReadInt32();
			int _train_exp = reader.ReadInt32();
			int _train_coin = reader.ReadInt32();

			return new TrainingBook(_id, _name, _designName, _desc, _attr_type, _position, _player_id, _train_exp, _train_coin);
		}

		public static TrainingBook GetConfigByID(int id)
		{
			return _configs.Find((TrainingBook _cfg) => { return _cfg.id == id; });
		}

		public static TrainingBook GetConfigByName(string name)
		{
			return _configs.Find((TrainingBook _cfg) => { return _cfg.name == name; });
		}
	}
}
