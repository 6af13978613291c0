using System.IO;
using System.Collections.Generic;


namespace Config {
	/// <summary>
	/// auto generated, DO NOT edit unless you know what you are doing
	/// </summary>
	public class Ranking {
		public static class ID {
			public const int name_1 = 1;
			public const int name_2 = 2;
			public const int name_3 = 3;
			public const int name_4 = 4;
			public const int name_5 = 5;
			public const int name_6 = 6;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public int stage { get; private set; }
		public int rank_list { get; private set; }
		public int phase { get; private set; }
		public string title { get; private set; }
		public string desc { get; private set; }
		public int icon { get; private set; }
		public int star { get; private set; }
		public int init_star { get; private set; }
		public int stay_win { get; private set; }
		public List<RewardItem> season_rewards { get; private set; }

		public Ranking(int id, string name, string designName, int stage, int rank_list, int phase, string title, string desc, int icon, int star, int init_star, int stay_win, List<RewardItem> season_rewards)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.stage = stage;
			this.rank_list = rank_list;
			this.phase = phase;
			this.title = title;
			this.desc = desc;
			this.icon = icon;
			this.star = star;
			this.init_star = init_star;
			this.stay_win = stay_win;
			this.season_rewards = season_rewards;
		}

		public static List<Ranking> configs { get { return _configs; } }
		private static List<Ranking> _configs = new List<Ranking>();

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

		internal static Ranking Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			int _stage = reader.ReadInt32();
			int _rank_list = reader.ReadInt32();
			int _phase = reader.ReadInt32();
			string _title = reader.ReadString();
			string _desc = reader.ReadString();
			int _icon = reader.ReadInt32();
			int _star = reader.ReadInt32();
			int _init_star = reader.ReadInt32();
			int _stay_win = reader.ReadInt32();
			int _season_rewards_length = reader.ReadUInt16();
			List<RewardItem> _season_rewards = new List<RewardItem>();
			for (var i = 0; i < _season_rewards_length; ++i) {
				_season_rewards.Add(RewardItem.Read(reader));
			}

			return new Ranking(_id, _name, _designName, _stage, _rank_list, _phase, _title, _desc, _icon, _star, _init_star, _stay_win, _season_rewards);
		}

		public static Ranking GetConfigByID(int id)
		{
			return _configs.Find((Ranking _cfg) => { return _cfg.id == id; });
		}

		public static Ranking GetConfigByName(string name)
		{
			return _configs.Find((Ranking _cfg) => { return _cfg.name == name; });
		}
	}
}
