/*
 * Holds the character table read from a binary config stream. Load clears a shared static list and
 * fills it with one record per entry, each decoded field by field in Read. GetConfigByID and
 * GetConfigByName then search that list. Every property has a private setter, so a record does not
 * change after it is built. LinkConfig, run after Load, fills the QC static properties with
 * records looked up by the same numbers the ID constants hold. Unload empties the list but leaves
 * the QC properties holding the records they were last given.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public class CharacterData
	{
		/// <summary>
		/// Stores each argument as given, with no checks. initSkillID keeps the caller's list
		/// reference, so the record and the caller share one list.
		/// </summary>
		public CharacterData(int id, string name, string designName, string ch_name, int sortOrder, string nickName, string feature, string prefab, string animator, string position, float height, float layup, float dunk, float layInShot, float perimeterShot, float threePointShot, float steal, float block, float rebound, float body, float dribble, float pass, float jump, float speed, float spirit, int owned, int coin, int cash, string feverSkillName, int feverSkillID, int control, int location, CharacterActivityType activityType, List<int> initSkillID, int sex)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.ch_name = ch_name;
			this.sortOrder = sortOrder;
			this.nickName = nickName;
			this.feature = feature;
			this.prefab = prefab;
			this.animator = animator;
			this.position = position;
			this.height = height;
			this.layup = layup;
			this.dunk = dunk;
			this.layInShot = layInShot;
			this.perimeterShot = perimeterShot;
			this.threePointShot = threePointShot;
			this.steal = steal;
			this.block = block;
			this.rebound = rebound;
			this.body = body;
			this.dribble = dribble;
			this.pass = pass;
			this.jump = jump;
			this.speed = speed;
			this.spirit = spirit;
			this.owned = owned;
			this.coin = coin;
			this.cash = cash;
			this.feverSkillName = feverSkillName;
			this.feverSkillID = feverSkillID;
			this.control = control;
			this.location = location;
			this.activityType = activityType;
			this.initSkillID = initSkillID;
			this.sex = sex;
		}

		/// <summary>
		/// This is the key that GetConfigByID and the ID constants use. Nothing here makes it
		/// unique, so with duplicates the lookup returns the first one loaded.
		/// </summary>
		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public string ch_name { get; private set; }
		public int sortOrder { get; private set; }
		public string nickName { get; private set; }
		public string feature { get; private set; }
		public string prefab { get; private set; }
		public string animator { get; private set; }
		public string position { get; private set; }
		public float height { get; private set; }
		public float layup { get; private set; }
		public float dunk { get; private set; }
		public float layInShot { get; private set; }
		public float perimeterShot { get; private set; }
		public float threePointShot { get; private set; }
		public float steal { get; private set; }
		public float block { get; private set; }
		public float rebound { get; private set; }
		public float body { get; private set; }
		public float dribble { get; private set; }
		public float pass { get; private set; }
		public float jump { get; private set; }
		public float speed { get; private set; }
		public float spirit { get; private set; }
		public int owned { get; private set; }
		public int coin { get; private set; }
		public int cash { get; private set; }
		public string feverSkillName { get; private set; }
		public int feverSkillID { get; private set; }
		public int control { get; private set; }
		public int location { get; private set; }
		/// <summary>
		/// Read fills this with a plain int cast, so it can hold a number that no
		/// CharacterActivityType member names.
		/// </summary>
		public CharacterActivityType activityType { get; private set; }
		/// <summary>
		/// Read always creates this list. It is empty when the stored count is zero and is never
		/// null after Read.
		/// </summary>
		public List<int> initSkillID { get; private set; }
		public int sex { get; private set; }

		/// <summary>
		/// Returns the shared list itself, so adding or removing through it changes what every
		/// lookup sees until the next Load or Unload.
		/// </summary>
		public static List<CharacterData> configs
		{
			get { return _configs; }
		}

		/// <summary>
		/// Linear search with List.Find. It returns the first record whose id matches, or null when
		/// none does, as before Load has run or after Unload.
		/// </summary>
		public static CharacterData GetConfigByID(int id)
		{
			return _configs.Find(_cfg => _cfg.id == id);
		}

		/// <summary>
		/// Works like GetConfigByID but matches name with C# string equality, which is exact and
		/// case-sensitive.
		/// </summary>
		public static CharacterData GetConfigByName(string name)
		{
			return _configs.Find(_cfg => _cfg.name == name);
		}

		/// <summary>
		/// The stream starts with a UInt16 record count, followed by that many records back to
		/// back. Clearing first makes a second Load replace the table instead of appending to it.
		/// </summary>
		internal static void Load(BinaryReader reader)
		{
			_configs.Clear();
			// Counts down from count - 1 to 0, so a count of 3 calls Read three times and a count
			// of 0 calls it none. Records are still added in stream order.
			for (int _len = reader.ReadUInt16() - 1; _len >= 0; --_len)
				_configs.Add(Read(reader));
		}

		/// <summary>
		/// Decodes one record from the reader's current position. The read order is the binary
		/// layout, so it must match the data field for field. A field read out of turn shifts every
		/// later field and record.
		/// </summary>
		internal static CharacterData Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			string _chName = reader.ReadString();
			int _sortOrder = reader.ReadInt32();
			string _nickName = reader.ReadString();
			string _feature = reader.ReadString();
			string _prefab = reader.ReadString();
			string _animator = reader.ReadString();
			string _position = reader.ReadString();
			float _height = reader.ReadSingle();
			float _layup = reader.ReadSingle();
			float _dunk = reader.ReadSingle();
			float _layInShot = reader.ReadSingle();
			float _perimeterShot = reader.ReadSingle();
			float _threePointShot = reader.ReadSingle();
			float _steal = reader.ReadSingle();
			float _block = reader.ReadSingle();
			float _rebound = reader.ReadSingle();
			float _body = reader.ReadSingle();
			float _dribble = reader.ReadSingle();
			float _pass = reader.ReadSingle();
			float _jump = reader.ReadSingle();
			float _speed = reader.ReadSingle();
			float _spirit = reader.ReadSingle();
			int _owned = reader.ReadInt32();
			int _coin = reader.ReadInt32();
			int _cash = reader.ReadInt32();
			string _feverSkillName = reader.ReadString();
			int _feverSkillID = reader.ReadInt32();
			int _control = reader.ReadInt32();
			int _location = reader.ReadInt32();
			// Any Int32 converts to the enum here, with no range check.
			CharacterActivityType _activityType = (CharacterActivityType)reader.ReadInt32();
			// initSkillID is a UInt16 count followed by that many Int32 values, so a count of 2
			// consumes 2 + 8 bytes before sex is read.
			int _initSkillIDLen = reader.ReadUInt16();
			List<int> _initSkillID = new List<int>();
			for (int _i = 0; _i < _initSkillIDLen; ++_i)
				_initSkillID.Add(reader.ReadInt32());
			int _sex = reader.ReadInt32();
			return new CharacterData(_id, _name, _designName, _chName, _sortOrder, _nickName, _feature, _prefab, _animator, _position, _height, _layup, _dunk, _layInShot, _perimeterShot, _threePointShot, _steal, _block, _rebound, _body, _dribble, _pass, _jump, _speed, _spirit, _owned, _coin, _cash, _feverSkillName, _feverSkillID, _control, _location, _activityType, _initSkillID, _sex);
		}

		/// <summary>
		/// Calls LinkConfigInstance once for each loaded record. With an empty list nothing is
		/// assigned, and every QC property keeps its previous value.
		/// </summary>
		internal static void LinkConfig()
		{
			foreach (var _cfg in _configs)
				_cfg.LinkConfigInstance();
		}

		/// <summary>
		/// Sets each QC property by looking up its record by id. An id missing from the loaded
		/// table leaves that property null. The numbers mirror the ID constants, so a change to one
		/// must be made in the other. This method reads none of this instance's fields, so each
		/// call assigns the same results.
		/// </summary>
		internal void LinkConfigInstance()
		{
			CharacterData.QC.Jean = CharacterData.GetConfigByID(2);
			CharacterData.QC.Json = CharacterData.GetConfigByID(4);
			CharacterData.QC.Alex = CharacterData.GetConfigByID(5);
			CharacterData.QC.Willie = CharacterData.GetConfigByID(8);
			CharacterData.QC.Mary = CharacterData.GetConfigByID(11);
			CharacterData.QC.Jessie = CharacterData.GetConfigByID(12);
			CharacterData.QC.Neil = CharacterData.GetConfigByID(13);
			CharacterData.QC.Victor = CharacterData.GetConfigByID(14);
			CharacterData.QC.Chris = CharacterData.GetConfigByID(17);
			CharacterData.QC.Yang_Ming = CharacterData.GetConfigByID(18);
			CharacterData.QC.Ella = CharacterData.GetConfigByID(21);
			CharacterData.QC.Lehman = CharacterData.GetConfigByID(23);
			CharacterData.QC.Armando = CharacterData.GetConfigByID(25);
			CharacterData.QC.Bliane = CharacterData.GetConfigByID(27);
			CharacterData.QC.Shiny = CharacterData.GetConfigByID(28);
			CharacterData.QC.ouyangfeifei = CharacterData.GetConfigByID(29);
			CharacterData.QC.yuesefu = CharacterData.GetConfigByID(30);
			CharacterData.QC.kobi = CharacterData.GetConfigByID(33);
			CharacterData.QC.BARDIMO = CharacterData.GetConfigByID(34);
			CharacterData.QC.REELING = CharacterData.GetConfigByID(35);
			CharacterData.QC.Tina = CharacterData.GetConfigByID(36);
			CharacterData.QC.Yilina = CharacterData.GetConfigByID(37);
			CharacterData.QC.ERIC = CharacterData.GetConfigByID(38);
			CharacterData.QC.SILVA = CharacterData.GetConfigByID(16);
			CharacterData.QC.R18 = CharacterData.GetConfigByID(39);
			CharacterData.QC.Shield = CharacterData.GetConfigByID(40);
			CharacterData.QC.Hao = CharacterData.GetConfigByID(41);
			CharacterData.QC.PUPU = CharacterData.GetConfigByID(42);
		}

		/// <summary>
		/// Empties the table, so lookups return null afterwards. QC properties are not reset here.
		/// </summary>
		internal static void Unload()
		{
			_configs.Clear();
		}

		/// <summary>
		/// Record ids as compile-time constants for GetConfigByID. They are not checked against the
		/// loaded data.
		/// </summary>
		public static class ID
		{
			public const int Jean = 2;
			public const int Json = 4;
			public const int Alex = 5;
			public const int Willie = 8;
			public const int Mary = 11;
			public const int Jessie = 12;
			public const int Neil = 13;
			public const int Victor = 14;
			public const int Chris = 17;
			public const int Yang_Ming = 18;
			public const int Ella = 21;
			public const int Lehman = 23;
			public const int Armando = 25;
			public const int Bliane = 27;
			public const int Shiny = 28;
			public const int ouyangfeifei = 29;
			public const int yuesefu = 30;
			public const int kobi = 33;
			public const int BARDIMO = 34;
			public const int REELING = 35;
			public const int Tina = 36;
			public const int Yilina = 37;
			public const int ERIC = 38;
			public const int SILVA = 16;
			public const int R18 = 39;
			public const int Shield = 40;
			public const int Hao = 41;
			public const int PUPU = 42;
		}

		/// <summary>
		/// Direct references to particular records. They are null until LinkConfigInstance has run
		/// after a Load. The setters are internal, so only this assembly can reassign them.
		/// </summary>
		public static class QC
		{
			public static CharacterData Jean { get; internal set; }

			public static CharacterData Json { get; internal set; }

			public static CharacterData Alex { get; internal set; }

			public static CharacterData Willie { get; internal set; }

			public static CharacterData Mary { get; internal set; }

			public static CharacterData Jessie { get; internal set; }

			public static CharacterData Neil { get; internal set; }

			public static CharacterData Victor { get; internal set; }

			public static CharacterData Chris { get; internal set; }

			public static CharacterData Yang_Ming { get; internal set; }

			public static CharacterData Ella { get; internal set; }

			public static CharacterData Lehman { get; internal set; }

			public static CharacterData Armando { get; internal set; }

			public static CharacterData Bliane { get; internal set; }

			public static CharacterData Shiny { get; internal set; }

			public static CharacterData ouyangfeifei { get; internal set; }

			public static CharacterData yuesefu { get; internal set; }

			public static CharacterData kobi { get; internal set; }

			public static CharacterData BARDIMO { get; internal set; }

			public static CharacterData REELING { get; internal set; }

			public static CharacterData Tina { get; internal set; }

			public static CharacterData Yilina { get; internal set; }

			public static CharacterData ERIC { get; internal set; }
			public static CharacterData SILVA { get; internal set; }
			public static CharacterData R18 { get; internal set; }
			public static CharacterData Shield { get; internal set; }
			public static CharacterData Hao { get; internal set; }
			public static CharacterData PUPU { get; internal set; }
		}

		/// <summary>
		/// Shared by every lookup and by Load and Unload. No lock guards it here.
		/// </summary>
		static List<CharacterData> _configs = new List<CharacterData>();
	}
}
