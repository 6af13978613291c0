/*
 * Keeps the month card table in a static list. Load clears it and reads a UInt16 count of records,
 * Read decodes each one, and the lookups search the list by id or name, returning null when
 * nothing matches. Unlike the other tables here, each record starts with name and designName
 * before id. Each record also carries three separate RewardItem lists, each with its own count.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public class MonthCard
	{
		/// <summary>
		/// Stores the three reward lists as given, keeping the caller's references.
		/// </summary>
		public MonthCard(string name, string designName, int id, int price, int day, string daily_task_id, string android_app_id, string ios_app_id, string bg, string icon, string descriptionFirst, string descriptionPerDay, int left_day, List<RewardItem> game_first_reward, List<RewardItem> first_day_reward, List<RewardItem> per_day_reward)
		{
			this.name = name;
			this.designName = designName;
			this.id = id;
			this.price = price;
			this.day = day;
			this.daily_task_id = daily_task_id;
			this.android_app_id = android_app_id;
			this.ios_app_id = ios_app_id;
			this.bg = bg;
			this.icon = icon;
			this.descriptionFirst = descriptionFirst;
			this.descriptionPerDay = descriptionPerDay;
			this.left_day = left_day;
			this.game_first_reward = game_first_reward;
			this.first_day_reward = first_day_reward;
			this.per_day_reward = per_day_reward;
		}

		public string name { get; private set; }
		public string designName { get; private set; }
		public int id { get; private set; }
		public int price { get; private set; }
		public int day { get; private set; }
		public string daily_task_id { get; private set; }
		public string android_app_id { get; private set; }
		public string ios_app_id { get; private set; }
		public string bg { get; private set; }
		public string icon { get; private set; }
		public string descriptionFirst { get; private set; }
		public string descriptionPerDay { get; private set; }
		public int left_day { get; private set; }
		public List<RewardItem> game_first_reward { get; private set; }
		public List<RewardItem> first_day_reward { get; private set; }
		public List<RewardItem> per_day_reward { get; private set; }

		public static List<MonthCard> configs
		{
			get { return _configs; }
		}

		public static MonthCard GetConfigByID(int id)
		{
			return _configs.Find(_cfg => _cfg.id == id);
		}

		public static MonthCard GetConfigByName(string name)
		{
			return _configs.Find(_cfg => _cfg.name == name);
		}

		/// <summary>
		/// Clearing first means a reload replaces the table. If the stream ends early, a
		/// BinaryReader read throws EndOfStreamException, and the list keeps only the records read
		/// so far.
		/// </summary>
		internal static void Load(BinaryReader reader)
		{
			_configs.Clear();
			for (int _len = reader.ReadUInt16() - 1; _len >= 0; --_len)
				_configs.Add(Read(reader));
		}

		/// <summary>
		/// The field order is the binary layout. name and designName come before id here, so
		/// following another table's order would misread this file.
		/// </summary>
		internal static MonthCard Read(BinaryReader reader)
		{
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			int _id = reader.ReadInt32();
			int _price = reader.ReadInt32();
			int _day = reader.ReadInt32();
			// daily_task_id and the two app ids are length-prefixed strings, not Int32 values.
			string _daily_task_id = reader.ReadString();
			string _android_app_id = reader.ReadString();
			string _ios_app_id = reader.ReadString();
			string _bg = reader.ReadString();
			string _icon = reader.ReadString();
			string _descriptionFirst = reader.ReadString();
			string _descriptionPerDay = reader.ReadString();
			int _left_day = reader.ReadInt32();
			// Each of the three reward lists is a UInt16 count followed by that many RewardItem
			// records. They are read in the order game_first_reward, first_day_reward,
			// per_day_reward. A count of 0 yields an empty list, and a wrong count misaligns the
			// lists and records that follow.
			int _game_first_rewardLen = reader.ReadUInt16();
			List<RewardItem> _game_first_reward = new List<RewardItem>();
			for (int _i = 0; _i < _game_first_rewardLen; ++_i)
				_game_first_reward.Add(RewardItem.Read(reader));
			int _first_day_rewardLen = reader.ReadUInt16();
			List<RewardItem> _first_day_reward = new List<RewardItem>();
			for (int _i = 0; _i < _first_day_rewardLen; ++_i)
				_first_day_reward.Add(RewardItem.Read(reader));
			int _per_day_rewardLen = reader.ReadUInt16();
			List<RewardItem> _per_day_reward = new List<RewardItem>();
			for (int _i = 0; _i < _per_day_rewardLen; ++_i)
				_per_day_reward.Add(RewardItem.Read(reader));
			return new MonthCard(_name, _designName, _id, _price, _day, _daily_task_id, _android_app_id, _ios_app_id, _bg, _icon, _descriptionFirst, _descriptionPerDay, _left_day, _game_first_reward, _first_day_reward, _per_day_reward);
		}

		internal static void Unload()
		{
			_configs.Clear();
		}

		/// <summary>
		/// small and big are record ids 1 and 2 for GetConfigByID.
		/// </summary>
		public static class ID
		{
			public const int small = 1;
			public const int big = 2;
		}

		static List<MonthCard> _configs = new List<MonthCard>();
	}
}
