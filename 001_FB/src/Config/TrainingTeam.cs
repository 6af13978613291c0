/*
 * Holds a table of training-team records in a static list, filled from a binary stream and
 * searched by id or name. Load reads a UInt16 count and calls Read once per record. Read decodes
 * id, name and designName, two enum fields stored as Int32, title and description, and then a
 * UInt16-counted list of TrainingPlayer entries. Load and Unload clear the same shared list that
 * configs returns.
 */
using System.Collections.Generic;
using System.IO;
namespace Config
{
    /// <summary>
    /// 训练模式
    /// </summary>
    public class TrainingTeam
    {
        /// <summary>
        /// Named ids in which teamN equals N, covering 1 through 8. A record with any other id
        /// still loads but has no constant.
        /// </summary>
        public static class ID
        {
            public const int team1 = 1;
            public const int team2 = 2;
            public const int team3 = 3;
            public const int team4 = 4;
            public const int team5 = 5;
            public const int team6 = 6;
            public const int team7 = 7;
            public const int team8 = 8;
        }
        private static List<TrainingTeam> _configs = new List<TrainingTeam>();
        public TrainingTeam(
			int id,
			string name,
			string designName,
			TrainingType trainingType,
			TrainingDifficulty difficulty,
			string title,
			string description,
			List<TrainingPlayer> players)
        {
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.trainingType = trainingType;
			this.difficulty = difficulty;
			this.title = title;
			this.description = description;
			this.players = players;
        }
        public int id { get; private set; }
        public string name { get; private set; }
        public string designName { get; private set; }
        public TrainingType trainingType { get; private set; }
        public TrainingDifficulty difficulty { get; private set; }
        public string title { get; private set; }
        public string description { get; private set; }
        public List<TrainingPlayer> players { get; private set; }

        public static List<TrainingTeam> configs
        {
            get { return _configs; }
        }

        /// <summary>
        /// Returns the first match in load order, or null when none matches or the table is not
        /// loaded.
        /// </summary>
        public static TrainingTeam GetConfigByID(int id)
        {
            return _configs.Find(_cfg => _cfg.id == id);
        }
        public static TrainingTeam GetConfigByName(string name)
        {
            return _configs.Find(_cfg => _cfg.name == name);
        }
        internal static void Load(BinaryReader reader)
        {
            _configs.Clear();
            // Widening the UInt16 to int keeps a count of 0 at -1, so the loop does nothing
            // instead of wrapping around.
            for (int i = reader.ReadUInt16() - 1; i >= 0; i--)
                _configs.Add(Read(reader));
        }
        internal static TrainingTeam Read(BinaryReader reader)
        {
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			// Casting an int to an enum does not check that the number is a defined member, so an
			// unknown stored value becomes an enum holding that raw number rather than raising an
			// error.
			TrainingType _trainingType = (TrainingType)reader.ReadInt32();
			TrainingDifficulty _difficulty = (TrainingDifficulty)reader.ReadInt32();
			string _title = reader.ReadString();
			string _description = reader.ReadString();
			// Players are stored inline in the record. A count of 0 yields an empty list, and each
			// TrainingPlayer.Read must consume its Int32 and string before the next player is
			// read.
			int _playersLength = reader.ReadUInt16();
			List<TrainingPlayer> _players = new List<TrainingPlayer>();
			for (int i = 0; i < _playersLength; i++)
			{
				_players.Add(TrainingPlayer.Read(reader));
			}
			return new TrainingTeam(
					_id, 
					_name, 
					_designName, 
					_trainingType, 
					_difficulty, 
					_title, 
					_description, 
					_players);
        }
        /// <summary>
        /// Empties the shared list in place, so lookups return null until the next Load.
        /// </summary>
        internal static void Unload()
        {
            _configs.Clear();
        }
    }
}
