/*
 * Holds one id/name entry from a training team's player list; Read decodes an Int32 id and then a
 * length-prefixed string, the order TrainingTeam.Read relies on.
 */
using System.IO;

namespace Config
{
    /// <summary>
    /// 训练队员
    /// </summary>
    public class TrainingPlayer
    {
        public TrainingPlayer(
			int id,
			string name)
        {
			this.id = id;
			this.name = name;
        }
        public int id { get; private set; }
        public string name { get; private set; }

        internal static TrainingPlayer Read(BinaryReader reader)
        {
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			return new TrainingPlayer(
					_id, 
					_name);
        }
    }
}
