// Stand-in for the LuaFramework template's Util and AppConst: paths, network state, md5, and calls into Lua.
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace LuaFramework
{
	public static class AppConst
	{
		/// <summary>Whether GameManager checks the update server for new files.</summary>
		public static bool UpdateMode = false;
		/// <summary>The update server; on this machine, 127.0.0.1.</summary>
		public static string WebUrl = "http://127.0.0.1:6688/";
		public const string AppName = "fbgame";
	}

	public static class Util
	{
		/// <summary>The writable data folder that resources are extracted and downloaded to.</summary>
		public static string DataPath
		{
			get { return Application.persistentDataPath + "/" + AppConst.AppName + "/"; }
		}

		/// <summary>The folder the game package ships its resources in.</summary>
		public static string AppContentPath()
		{
			return Application.streamingAssetsPath + "/";
		}

		/// <summary>Where the Lua scripts are read from.</summary>
		public static string LuaPath(string name)
		{
			return DataPath + "lua/" + name;
		}

		public static bool NetAvailable
		{
			get { return Application.internetReachability != NetworkReachability.NotReachable; }
		}

		public static bool IsWifi
		{
			get { return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		/// <summary>Seconds since 1970-01-01 UTC.</summary>
		public static long NowUniversalTimeTicks
		{
			get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		}

		public static string md5file(string file)
		{
			using (FileStream fs = File.OpenRead(file))
			using (MD5 md5 = MD5.Create())
				return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "").ToLowerInvariant();
		}

		/// <summary>Calls the Lua function module.func; null when the scripts do not define it.</summary>
		public static object[] CallMethod(string module, string func, params object[] args)
		{
			LuaScriptMgr mgr = LuaScriptMgr.Instance;
			return mgr == null ? null : mgr.CallLuaFunction(module + "." + func, args);
		}

		public static void ClearMemory()
		{
			GC.Collect();
			Resources.UnloadUnusedAssets();
			if (LuaScriptMgr.Instance != null)
				LuaScriptMgr.Instance.LuaGC();
		}
	}
}
