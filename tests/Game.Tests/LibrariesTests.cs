/*
 * Checks two of the project's paths through outside libraries. The first is a hook field that Lua
 * sets to override a C# method while it is set. The second is the AI attribute reader fed with CSV
 * text.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using ENET;
using FB;
using UnityEngine;
using Xunit;

// The project's code that runs through the outside libraries: Lua hotfix hooks, CSV tables (native ENet: ProtocolTests).
[Collection("Unity")]
public class LibrariesTests
{
	[Fact]
	public void LuaHotfixHookReplacesTheMethodItIsSetOn()
	{
		AppFacade.Instance.StartUp();
		PredictPath path = new GameObject("path").AddComponent<PredictPath>();
		// While the static hook field holds a Lua function, the call returns that function's
		// result; setting it back to nil restores the C# body.
		LuaScriptMgr.Instance.lua.DoString("luanet.load_assembly('Assembly-CSharp'); PredictPath = luanet.import_type('PredictPath'); PredictPath.m_Hook_GetMaximumHeightTime = function(self) return 2.5 end");
		float hooked = path.GetMaximumHeightTime();
		LuaScriptMgr.Instance.lua.DoString("PredictPath.m_Hook_GetMaximumHeightTime = nil");
		Assert.Equal(2.5f, hooked);
		Assert.Equal(0f, path.GetMaximumHeightTime());
	}

	[Fact]
	public void AIAttributeRowsAreReadFromCsvText()
	{
		// A 28-column row: column 0 is the id 901, column 27 is 1, and every other column holds
		// its own index, so pass reads from column 26 and steal from column 2.
		string row = string.Join(",", Enumerable.Range(0, 28).Select(i => i == 0 ? "901" : i == 27 ? "1" : i.ToString()));
		AIAttributeCSVReader.instance.ReadAIAttributeData("id,screen\r\n" + row + "\r\n");
		AIAttributeData data = AIAttributeCSVReader.instance.GetAttributeListByID(901);
		Assert.Equal(26, data.pass);
		Assert.Equal(2, data.steal);
	}
}
