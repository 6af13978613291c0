/*
 * Keeps the character experience table in a static list. Load reads a UInt16 count and then one
 * id, name, designName and exp record per entry. The lookups search that list by id or name and
 * return null when nothing matches.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public class CharacterExp
	{
		public CharacterExp(int id, string name, string designName, int exp)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.exp = exp;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public int exp { get; private set; }

		/// <summary>
		/// Returns the live shared list, not a copy.
		/// </summary>
		public static List<CharacterExp> configs
		{
			get { return _configs; }
		}

		public static CharacterExp GetConfigByID(int id)
		{
			return _configs.Find(_cfg => _cfg.id == id);
		}

		public static CharacterExp GetConfigByName(string name)
		{
			return _configs.Find(_cfg => _cfg.name == name);
		}

		/// <summary>
		/// Clears before reading, so a reload replaces the table instead of adding to it.
		/// </summary>
		internal static void Load(BinaryReader reader)
		{
			_configs.Clear();
			for (int _len = reader.ReadUInt16() - 1; _len >= 0; --_len)
				_configs.Add(Read(reader));
		}

		internal static CharacterExp Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			int _exp = reader.ReadInt32();
			return new CharacterExp(_id, _name, _designName, _exp);
		}

		internal static void Unload()
		{
			_configs.Clear();
		}

		/// <summary>
		/// l1 is record id 1, for use with GetConfigByID.
		/// </summary>
		public static class ID
		{
			public const int l1 = 1;
		}

		static List<CharacterExp> _configs = new List<CharacterExp>();
	}
}
