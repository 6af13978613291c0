/*
 * Global version string; the value DevelopmentBuild skips patching and launches directly.
 */
using UnityEngine;

namespace FB.Engine
{
	public static class CClientVersion
	{
		public static string g_VersionInfo = "1723";
	}
}
