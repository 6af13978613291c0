// Stand-in for the Unity engine: Debug, logging to standard output (and to Application.logMessageReceived).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's LogType also has Assert, right after Error, so Warning, Log and Exception here are
	/// each one lower than Unity's values.
	/// </summary>
	public enum LogType { Error, Warning, Log, Exception }

	public class Logger
	{
		public bool logEnabled { get; set; } = true;
	}

	public static class Debug
	{
		static readonly Logger s_Logger = new Logger();
		public static Logger logger { get { return s_Logger; } }

		internal static void Write(LogType type, object message, string stackTrace = "")
		{
			if (!s_Logger.logEnabled) return;
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : type + ": ";
			lock (s_Logger) Console.Out.WriteLine(prefix + text);
			Application.RaiseLog(text, stackTrace, type);
		}

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception, exception == null ? "" : exception.StackTrace); }
	}
}
