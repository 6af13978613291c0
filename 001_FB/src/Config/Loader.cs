/*
 * Loads config tables on demand, in groups. Each Group maps to one or more Pair entries, and each
 * Pair names a .bytes asset plus the Load, Unload and link callbacks of a table class. LoadGroup
 * fetches each asset, decodes it in place with Decrypt, and feeds it to the table's Load through a
 * BinaryReader. Only after every file in the group is read does it run the link callbacks.
 * loadState, indexed by the enum's integer value, makes a repeat load or unload of the same group
 * do nothing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public static class Loader
	{
		/// <summary>
		/// These values index loadState, so they must stay numbered from 0 with no gaps.
		/// </summary>
		public enum Group
		{
			CharacterData,
			CharacterExp,
			ExpPotion,
			MvpRule,
			QuickMessage,
			Training,
			TrainingBook,
			TrainingLevel,
			UserExp,
		}

		/// <summary>
		/// Bundles one asset name with the callbacks of one table. unloader and linker may be null,
		/// and both passes skip a null.
		/// </summary>
		private class Pair
		{
			public Pair(string name, Action<BinaryReader> loader, Action unloader, Action linker)
			{
				this.name = name;
				this.loader = loader;
				this.unloader = unloader;
				this.linker = linker;
			}

			public string name { get; private set; }
			public Action<BinaryReader> loader { get; private set; }
			public Action unloader { get; private set; }
			public Action linker { get; private set; }
		}

		private static bool[] loadState;

		private static Dictionary<Group, Pair[]> groupLoaders;

		public static bool IsGroupLoaded(Group group)
		{
			return loadState[(int)group];
		}

		/// <summary>
		/// XORs each whole 4-byte word with a fixed 32-bit key and writes the result back into the
		/// same array, because the MemoryStream wraps data itself. The returned array is the input
		/// array. Trailing bytes past the last full word are left as they are, so 10 bytes give 2
		/// words at offsets 0 and 4, with bytes 8 and 9 unchanged.
		/// </summary>
		private static byte[] Decrypt(byte[] data)
		{
			int _len = data.Length >> 2;
			using (MemoryStream _ms = new MemoryStream(data))
			using (BinaryWriter _bw = new BinaryWriter(_ms))
				for (int _i = 0; _i < _len; ++_i)
					_bw.Write(BitConverter.ToUInt32(data, _i << 2) ^ 0x74f29f0bu);
			return data;
		}

		public static void LoadGroup(Group group)
		{
			if (loadState[(int)group])
				return;  // GROUP ALREADY LOADED

			// The flag is set before any file is read, so a second call returns at once.
			loadState[(int)group] = true;  // set state to loaded

			Pair[] _pairs = groupLoaders[group];
			foreach (var _pair in _pairs)
			{
				// Each table's file is found from its Pair name plus .bytes under the shared
				// configs folder.
				byte[] _content = Decrypt(AssetBundleLoader.LoadTextAsset("assets/fbshare/configs/binary/", _pair.name + ".bytes").bytes);
				using (MemoryStream _ms = new MemoryStream(_content))
				using (BinaryReader _br = new BinaryReader(_ms))
					_pair.loader(_br);
			}

			// link config
			foreach (var _pair in _pairs)
				if (_pair.linker != null)
					_pair.linker();
		}

		/// <summary>
		/// Clears the flag, then calls each non-null unloader in the group. A group that is not
		/// loaded is left alone.
		/// </summary>
		public static void UnloadGroup(Group group)
		{
			if (!loadState[(int)group])
				return;  // GROUP NOT LOADED

			loadState[(int)group] = false;  // set state to unloaded

			foreach (var _pair in groupLoaders[group])
				if (_pair.unloader != null)
					_pair.unloader();
		}

		/// <summary>
		/// Sizes loadState from the number of Group values. A new Group also needs its own entry
		/// here, or the dictionary lookup in LoadGroup and UnloadGroup throws KeyNotFoundException.
		/// </summary>
		static Loader()
		{
			// init loaders
			loadState = new bool[Enum.GetValues(typeof(Group)).Length];
			var _groupLoaders = new Dictionary<Group, Pair[]>();
			_groupLoaders.Add(Group.CharacterData, new[]
			{
				new Pair("CharacterData", CharacterData.Load, CharacterData.Unload, null),
			});
			_groupLoaders.Add(Group.CharacterExp, new[]
			{
				new Pair("CharacterExp", CharacterExp.Load, CharacterExp.Unload, null),
			});
			_groupLoaders.Add(Group.ExpPotion, new[]
			{
				new Pair("ExpPotion", ExpPotion.Load, ExpPotion.Unload, null),
			});
			_groupLoaders.Add(Group.MvpRule, new[]
			{
				new Pair("MvpRule", MvpRule.Load, MvpRule.Unload, null),
			});
			_groupLoaders.Add(Group.QuickMessage, new[]
			{
				new Pair("QuickMessage", QuickMessage.Load, QuickMessage.Unload, null),
			});
			// Group.Training reads the TrainingTeam file into the TrainingTeam table.
			_groupLoaders.Add(Group.Training, new[]
			{
				new Pair("TrainingTeam", TrainingTeam.Load, TrainingTeam.Unload, null),
			});
			_groupLoaders.Add(Group.TrainingBook, new[]
			{
				new Pair("TrainingBook", TrainingBook.Load, TrainingBook.Unload, null),
			});
			_groupLoaders.Add(Group.TrainingLevel, new[]
			{
				new Pair("TrainingLevel", TrainingLevel.Load, TrainingLevel.Unload, null),
			});
			_groupLoaders.Add(Group.UserExp, new[]
			{
				new Pair("UserExp", UserExp.Load, UserExp.Unload, null),
			});
			groupLoaders = _groupLoaders;
		}
	}
}
