using System.IO;


namespace Config {
	/// <summary>
	/// auto generated, DO NOT edit unless you know what you are doing
	/// </summary>
	public class RewardItem {
		public RewardType type { get; private set; }
		public int key { get; private set; }
		public int param { get; private set; }
		public int value { get; private set; }

		public RewardItem(RewardType type, int key, int param, int value)
		{
			this.type = type;
			this.key = key;
			this.param = param;
			this.value = value;
		}

		internal static RewardItem Read(BinaryReader reader)
		{
			RewardType _type = (RewardType)reader.ReadInt32();
			int _key = reader.ReadInt32();
			int _param = reader.ReadInt32();
			int _value = reader.ReadInt32();

			return new RewardItem(_type, _key, _param, _value);
		}
	}
}
