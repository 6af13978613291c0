using System.IO;
using System.Collections.Generic;


namespace Config {
	/// <summary>
	/// auto generated, DO NOT edit unless you know what you are doing
	/// </summary>
	public class QuickMessage {
		public static class ID {
			public const int msg1 = 1;
			public const int msg2 = 2;
			public const int msg3 = 3;
			public const int msg4 = 4;
			public const int msg5 = 5;
			public const int msg6 = 6;
			public const int msg7 = 7;
			public const int msg8 = 8;
			public const int msg9 = 9;
			public const int msg10 = 10;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public string content { get; private set; }

		public QuickMessage(int id, string name, string designName, string content)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.content = content;
		}

		public static List<QuickMessage> configs { get { return _configs; } }
		private static List<QuickMessage> _configs = new List<QuickMessage>();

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

		internal static QuickMessage Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			string _content = reader.ReadString();

			return new QuickMessage(_id, _name, _designName, _content);
		}

		public static QuickMessage GetConfigByID(int id)
		{
			return _configs.Find((QuickMessage _cfg) => { return _cfg.id == id; });
		}

		public static QuickMessage GetConfigByName(string name)
		{
			return _configs.Find((QuickMessage _cfg) => { return _cfg.name == name; });
		}
	}
}
