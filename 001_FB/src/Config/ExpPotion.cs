/*
 * Keeps the experience potion table in a static list. Load clears it, reads a UInt16 count and
 * then that many records of id, name, designName, exp, minLevel and description. The two lookups
 * search the list linearly and return null when nothing matches.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public class ExpPotion
	{
		public ExpPotion(int id, string name, string designName, int exp, int minLevel, string description)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.exp = exp;
			this.minLevel = minLevel;
			this.description = description;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public int exp { get; private set; }
		public int minLevel { get; private set; }
		public string description { get; private set; }

		/// <summary>
		/// Returns the live shared list, so changes through it affect every lookup.
		/// </summary>
		public static List<ExpPotion> configs
		{
			get { return _configs; }
		}

		public static ExpPotion GetConfigByID(int id)
		{
			return _configs.Find(_cfg => _cfg.id == id);
		}

		public static ExpPotion GetConfigByName(string name)
		{
			return _configs.Find(_cfg => _cfg.name == name);
		}

		/// <summary>
		/// Clearing first makes a reload replace the table. A count of 0 leaves it empty.
		/// </summary>
		internal static void Load(BinaryReader reader)
		{
			_configs.Clear();
			for (int _len = reader.ReadUInt16() - 1; _len >= 0; --_len)
				_configs.Add(Read(reader));
		}

		/// <summary>
		/// The read order is the record layout. description comes last, after the exp and minLevel
		/// Int32 fields.
		/// </summary>
		internal static ExpPotion Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			int _exp = reader.ReadInt32();
			int _minLevel = reader.ReadInt32();
			string _description = reader.ReadString();
			return new ExpPotion(_id, _name, _designName, _exp, _minLevel, _description);
		}

		internal static void Unload()
		{
			_configs.Clear();
		}

		/// <summary>
		/// normal, big and super are record ids 1, 2 and 3 for GetConfigByID.
		/// </summary>
		public static class ID
		{
			public const int normal = 1;
			public const int big = 2;
			public const int super = 3;
		}

		static List<ExpPotion> _configs = new List<ExpPotion>();
	}
}
