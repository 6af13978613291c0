using System.IO;


namespace Config {
	/// <summary>
	/// auto generated, DO NOT edit unless you know what you are doing
	/// </summary>
	public static class RankingStatic {
		public static int init_stage { get; private set; }
		public static int start_hour { get; private set; }
		public static int start_minute { get; private set; }
		public static int end_hour { get; private set; }
		public static int end_minute { get; private set; }
		public static int season_days { get; private set; }
		public static int open_players { get; private set; }
		public static int lose_star_stage { get; private set; }
		public static int can_lose_stage { get; private set; }

		internal static void Load(BinaryReader reader)
		{
			init_stage = reader.ReadInt32();
			start_hour = reader.ReadInt32();
			start_minute = reader.ReadInt32();
			end_hour = reader.ReadInt32();
			end_minute = reader.ReadInt32();
			season_days = reader.ReadInt32();
			open_players = reader.ReadInt32();
			lose_star_stage = reader.ReadInt32();
			can_lose_stage = reader.ReadInt32();
		}
	}
}
