/*
 * Tagged logger that writes to TypeDebugLog.txt under temporaryCachePath and flushes after every
 * line. Each line carries a running counter, the time of day, the call kind and its LogType. The
 * log, dbg, wrn and dbgFormat methods are removed unless ENABLE_TYPE_LOG is defined. Every entry
 * point also requires Define.IN_TYPE_DEBUG and Define.OUT_TYPE_DEBUG, and filters the message type
 * against the static lType.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public static class TypeDebug
{
	/// <summary>
	/// Each value is its own bit, so lType can combine categories with bitwise OR. None and All are
	/// also bits, but the filters test them by equality.
	/// </summary>
	public enum LogType
	{
		None = 1,
		All = 2,
		Exception = 4,
		PacketReceive = 8,
		PacketSend = 0x10,
		Skill = 0x20,
		Bundle = 0x40,
		Sound = 0x80,
		Animation = 0x100,
		FSM = 0x200,
		Input = 0x400,
		Camera = 0x800,
		Probability = 0x1000
	}

	/// <summary>
	/// Opened on the first Writeln. CreateText replaces any existing file, so each run starts a
	/// fresh log.
	/// </summary>
	private static System.IO.TextWriter s_logw = null;

	private static long s_logid = 0L;

	/// <summary>
	/// The default None blocks every call except err's Exception path.
	/// </summary>
	public static LogType lType = LogType.None;

	/// <summary>
	/// Captured when the class is initialized; Sec measures elapsed time from this point.
	/// </summary>
	private static long s_ts = DateTime.Now.ToFileTimeUtc();

	public static void Writeln(string s)
	{
		if (s_logw == null)
		{
			s_logw = System.IO.File.CreateText(Application.temporaryCachePath + "/TypeDebugLog.txt");
		}
		s_logw.WriteLine(s);
		s_logw.Flush();
	}

	public static void Close()
	{
		if (s_logw != null)
		{
			s_logw.Close();
		}
	}

	public static double Sec()
	{
		// File-time ticks are 100 ns, so multiplying by 1e-7 gives seconds. Example: 25,000,000
		// ticks gives 2.5.
		return (DateTime.Now.ToFileTimeUtc() - s_ts) * 1E-07f;
	}

	public static string Tolog(string c, LogType type, string s)
	{
		// The counter increases on every call. Example output: "[Num:3 t:14 m:5
		// s:9.42][LogType:dbg(Skill)][ text ]". Minutes and seconds are not zero-padded.
		string arg = $"Num:{++s_logid} t:{DateTime.Now.Hour} m:{DateTime.Now.Minute} s:{DateTime.Now.Second}.{DateTime.Now.Millisecond}";
		return $"[{arg}][LogType:{c}({type})][ {s} ]";
	}

	/// <summary>
	/// Items are joined with no separator, and nulls become "&lt;null&gt;". Example: {"hp=", 5,
	/// null} gives "hp=5&lt;null&gt;".
	/// </summary>
	public static string Tostring(object[] a)
	{
		string text = string.Empty;
		for (int i = 0; i < a.Length; i++)
		{
			object obj = a[i];
			text += ((obj != null) ? obj.ToString() : "<null>");
		}
		return text;
	}

	/// <summary>
	/// Each byte becomes two uppercase hex digits with a leading space. Example: {0x0A, 0xFF} gives
	/// " 0A FF".
	/// </summary>
	public static string Tostring(byte[] a)
	{
		string text = string.Empty;
		for (int i = 0; i < a.Length; i++)
		{
			byte b = a[i];
			text = text + " " + b.ToString("X2");
		}
		return text;
	}

	[Conditional("ENABLE_TYPE_LOG")]
	public static void log(LogType type, params object[] a)
	{
		// A line passes when lType is All, when lType holds every bit of type, or when lType is
		// exactly Exception, which lets every type through. Example: lType Skill|Sound passes
		// Skill but not Camera.
		if (FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG && lType != LogType.None && (lType == LogType.All || (lType & type) == type || lType == LogType.Exception))
		{
			string p = Tolog("log", type, Tostring(a));
			Writeln(p);
		}
	}

	[Conditional("ENABLE_TYPE_LOG")]
	public static void log(LogType type, byte[] a)
	{
		if (FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG && lType != LogType.None && (lType == LogType.All || (lType & type) == type || lType == LogType.Exception))
		{
			string p = Tolog("log", type, Tostring(a));
			Writeln(p);
		}
	}

	[Conditional("ENABLE_TYPE_LOG")]
	public static void dbgFormat(LogType type, string foramt, params object[] args)
	{
		if (FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG && lType != LogType.None && (lType == LogType.All || (lType & type) == type || lType == LogType.Exception))
		{
			string p = Tolog("dbgFormat", type, string.Format(foramt, args));
			Writeln(p);
		}
	}

	[Conditional("ENABLE_TYPE_LOG")]
	public static void dbg(LogType type, params object[] a)
	{
		if (FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG && lType != LogType.None && (lType == LogType.All || (lType & type) == type || lType == LogType.Exception))
		{
			string p = Tolog("dbg", type, Tostring(a));
			Writeln(p);
		}
	}

	[Conditional("ENABLE_TYPE_LOG")]
	public static void dbg(LogType type, byte[] a)
	{
		if (FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG && lType != LogType.None && (lType == LogType.All || (lType & type) == type || lType == LogType.Exception))
		{
			string p = Tolog("dbg", type, Tostring(a));
			Writeln(p);
		}
	}

	[Conditional("ENABLE_TYPE_LOG")]
	public static void wrn(LogType type, params object[] a)
	{
		if (FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG && lType != LogType.None && (lType == LogType.All || (lType & type) == type || lType == LogType.Exception))
		{
			string p = Tolog("wrn", type, Tostring(a));
			Writeln(p);
		}
	}

	[Conditional("ENABLE_TYPE_LOG")]
	public static void wrn(LogType type, byte[] a)
	{
		if (FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG && lType != LogType.None && (lType == LogType.All || (lType & type) == type || lType == LogType.Exception))
		{
			string p = Tolog("wrn", type, Tostring(a));
			Writeln(p);
		}
	}

	/// <summary>
	/// This method is not conditional, so it is always compiled. Unlike the others it skips the
	/// None check, and any type carrying the Exception bit passes whatever lType is.
	/// </summary>
	public static void err(LogType type, params object[] a)
	{
		if (FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG && (lType == LogType.All || (lType & type) == type || (type & LogType.Exception) == LogType.Exception))
		{
			string p = Tolog("err", type, Tostring(a));
			Writeln(p);
		}
		string tolog = Tolog("err", type, Tostring(a));
	}

	public static void err(LogType type, byte[] a)
	{
		if (FB.Define.IN_TYPE_DEBUG && FB.Define.OUT_TYPE_DEBUG && (lType == LogType.All || (lType & type) == type || (type & LogType.Exception) == LogType.Exception))
		{
			string p = Tolog("err", type, Tostring(a));
			Writeln(p);
		}
		string tolog = Tolog("err", type, Tostring(a));
	}
}
