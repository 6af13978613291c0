using System.IO;
using System.Collections.Generic;


namespace Config {
	/// <summary>
	/// auto generated, DO NOT edit unless you know what you are doing
	/// </summary>
	public class Skill {
		public static class ID {
			public const int s203 = 203;
			public const int s401 = 401;
			public const int s202 = 202;
			public const int s103 = 103;
			public const int s205 = 205;
			public const int s701 = 701;
			public const int s301 = 301;
			public const int s105 = 105;
			public const int s207 = 207;
			public const int s211 = 211;
			public const int s46 = 46;
			public const int s209 = 209;
			public const int s48 = 48;
			public const int s212 = 212;
			public const int s308 = 308;
			public const int s307 = 307;
			public const int s704 = 704;
			public const int s210 = 210;
			public const int s201 = 201;
			public const int s702 = 702;
			public const int s703 = 703;
			public const int s302 = 302;
			public const int s102 = 102;
			public const int s603 = 603;
			public const int s505 = 505;
			public const int s18 = 18;
			public const int s304 = 304;
			public const int s20002 = 20002;
			public const int s20003 = 20003;
			public const int s20004 = 20004;
			public const int s20005 = 20005;
			public const int s217 = 217;
			public const int s10101 = 10101;
			public const int s10111 = 10111;
			public const int s10110 = 10110;
			public const int s10003 = 10003;
			public const int s10002 = 10002;
			public const int s10004 = 10004;
			public const int s10301 = 10301;
			public const int s10112 = 10112;
			public const int s10402 = 10402;
			public const int s10401 = 10401;
			public const int s10403 = 10403;
			public const int s10010 = 10010;
			public const int s10103 = 10103;
			public const int s10113 = 10113;
			public const int s10500 = 10500;
			public const int s10102 = 10102;
			public const int s10114 = 10114;
			public const int s10115 = 10115;
			public const int s10201 = 10201;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public bool isFeverSkill { get; private set; }
		public int coin { get; private set; }
		public int cash { get; private set; }
		public int skillpoint { get; private set; }

		public Skill(int id, string name, string designName, bool isFeverSkill, int coin, int cash, int skillpoint)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.isFeverSkill = isFeverSkill;
			this.coin = coin;
			this.cash = cash;
			this.skillpoint = skillpoint;
		}

		public static List<Skill> configs { get { return _configs; } }
		private static List<Skill> _configs = new List<Skill>();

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

		internal static Skill Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			bool _isFeverSkill = reader.ReadBoolean();
			int _coin = reader.ReadInt32();
			int _cash = reader.ReadInt32();
			int _skillpoint = reader.ReadInt32();

			return new Skill(_id, _name, _designName, _isFeverSkill, _coin, _cash, _skillpoint);
		}

		public static Skill GetConfigByID(int id)
		{
			return _configs.Find((Skill _cfg) => { return _cfg.id == id; });
		}

		public static Skill GetConfigByName(string name)
		{
			return _configs.Find((Skill _cfg) => { return _cfg.name == name; });
		}
	}
}
