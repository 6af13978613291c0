using System.IO;
using System.Collections.Generic;


namespace Config {
	/// <summary>
	/// auto generated, DO NOT edit unless you know what you are doing
	/// </summary>
	public class Title {
		public static class ID {
			public const int title1 = 1;
			public const int title2 = 2;
			public const int title3 = 3;
			public const int title4 = 4;
			public const int title5 = 5;
			public const int title6 = 6;
			public const int title7 = 7;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public TitleGroupID groupID { get; private set; }
		public int location { get; private set; }
		public int obtainType { get; private set; }
		public int obtainCondition { get; private set; }
		public int limitTime { get; private set; }
		public string resourcePath { get; private set; }

		public Title(int id, string name, string designName, TitleGroupID groupID, int location, int obtainType, int obtainCondition, int limitTime, string resourcePath)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.groupID = groupID;
			this.location = location;
			this.obtainType = obtainType;
			this.obtainCondition = obtainCondition;
			this.limitTime = limitTime;
			this.resourcePath = resourcePath;
		}

		public static List<Title> configs { get { return _configs; } }
		private static List<Title> _configs = new List<Title>();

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

		internal static Title Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			TitleGroupID _groupID = (TitleGroupID)reader.ReadInt32();
			int _location = reader.ReadInt32();
			int _obtainType = reader.ReadInt32();
			int _obtainCondition = reader.ReadInt32();
			int _limitTime = reader.ReadInt32();
			string _resourcePath = reader.ReadString();

			return new Title(_id, _name, _designName, _groupID, _location, _obtainType, _obtainCondition, _limitTime, _resourcePath);
		}

		public static Title GetConfigByID(int id)
		{
			return _configs.Find((Title _cfg) => { return _cfg.id == id; });
		}

		public static Title GetConfigByName(string name)
		{
			return _configs.Find((Title _cfg) => { return _cfg.name == name; });
		}
	}
}
