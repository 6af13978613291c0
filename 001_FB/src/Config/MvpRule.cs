using System.IO;
using System.Collections.Generic;


namespace Config {
	/// <summary>
	/// auto generated, DO NOT edit unless you know what you are doing
	/// </summary>
	public class MvpRule {
		public static class ID {
			public const int c1 = 1;
			public const int c2 = 2;
			public const int c3 = 3;
			public const int c4 = 4;
			public const int c5 = 5;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public CharacterPosition position { get; private set; }
		public float score { get; private set; }
		public float threeScore { get; private set; }
		public float steal { get; private set; }
		public float block { get; private set; }
		public float rebound { get; private set; }
		public float assists { get; private set; }
		public float dribble { get; private set; }
		public float score_2v2 { get; private set; }
		public float threeScore_2v2 { get; private set; }
		public float steal_2v2 { get; private set; }
		public float block_2v2 { get; private set; }
		public float rebound_2v2 { get; private set; }
		public float assists_2v2 { get; private set; }
		public float dribble_2v2 { get; private set; }

		public MvpRule(int id, string name, string designName, CharacterPosition position, float score, float threeScore, float steal, float block, float rebound, float assists, float dribble, float score_2v2, float threeScore_2v2, float steal_2v2, float block_2v2, float rebound_2v2, float assists_2v2, float dribble_2v2)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.position = position;
			this.score = score;
			this.threeScore = threeScore;
			this.steal = steal;
			this.block = block;
			this.rebound = rebound;
			this.assists = assists;
			this.dribble = dribble;
			this.score_2v2 = score_2v2;
			this.threeScore_2v2 = threeScore_2v2;
			this.steal_2v2 = steal_2v2;
			this.block_2v2 = block_2v2;
			this.rebound_2v2 = rebound_2v2;
			this.assists_2v2 = assists_2v2;
			this.dribble_2v2 = dribble_2v2;
		}

		public static List<MvpRule> configs { get { return _configs; } }
		private static List<MvpRule> _configs = new List<MvpRule>();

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

		internal static MvpRule Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			CharacterPosition _position = (CharacterPosition)reader.ReadInt32();
			float _score = reader.ReadSingle();
			float _threeScore = reader.ReadSingle();
			float _steal = reader.ReadSingle();
			float _block = reader.ReadSingle();
			float _rebound = reader.ReadSingle();
			float _assists = reader.ReadSingle();
			float _dribble = reader.ReadSingle();
			float _score_2v2 = reader.ReadSingle();
			float _threeScore_2v2 = reader.ReadSingle();
			float _steal_2v2 = reader.ReadSingle();
			float _block_2v2 = reader.ReadSingle();
			float _rebound_2v2 = reader.ReadSingle();
			float _assists_2v2 = reader.ReadSingle();
			float _dribble_2v2 = reader.ReadSingle();

			return new MvpRule(_id, _name, _designName, _position, _score, _threeScore, _steal, _block, _rebound, _assists, _dribble, _score_2v2, _threeScore_2v2, _steal_2v2, _block_2v2, _rebound_2v2, _assists_2v2, _dribble_2v2);
		}

		public static MvpRule GetConfigByID(int id)
		{
			return _configs.Find((MvpRule _cfg) => { return _cfg.id == id; });
		}

		public static MvpRule GetConfigByName(string name)
		{
			return _configs.Find((MvpRule _cfg) => { return _cfg.name == name; });
		}
	}
}
