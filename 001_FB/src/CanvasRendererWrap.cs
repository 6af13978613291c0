/*
 * Exposes UnityEngine.CanvasRenderer to Lua through LuaInterface. Register builds a table of
 * callable functions and a table of property accessors, then passes both to
 * LuaScriptMgr.RegisterLib under the name UnityEngine.CanvasRenderer. Each callback follows the
 * Lua C-function contract: it reads its arguments from the Lua stack at L starting at slot 1,
 * calls the matching CanvasRenderer member, pushes any result and returns the number of values it
 * pushed. Instance callbacks expect the renderer in slot 1, while the three vertex-stream
 * callbacks are static and take only lists. Wrong argument counts or overloads are reported to Lua
 * through luaL_error.
 */
using System;
using LuaInterface;

public class CanvasRendererWrap
{
	/// <summary>
	/// Cached Type object that GetClassType pushes to Lua.
	/// </summary>
	static Type classType = typeof(UnityEngine.CanvasRenderer);

	/// <summary>
	/// Every callback here is static and the class keeps no per-instance state, so nothing needs
	/// initializing.
	/// </summary>
	public CanvasRendererWrap()
	{

	}

	/// <summary>
	/// Must run for a Lua state before scripts use UnityEngine.CanvasRenderer in it. The
	/// Lua-visible names come from the strings below, not from the C# method names, as the New and
	/// __eq entries show.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry pairs a Lua name with its callback. New is the constructor entry, and __eq is
		// the Lua equality metamethod, so comparing two wrapped values with == in Lua runs Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetColor", SetColor),
			new LuaMethod("GetColor", GetColor),
			new LuaMethod("GetAlpha", GetAlpha),
			new LuaMethod("SetAlpha", SetAlpha),
			new LuaMethod("EnableRectClipping", EnableRectClipping),
			new LuaMethod("DisableRectClipping", DisableRectClipping),
			new LuaMethod("SetMaterial", SetMaterial),
			new LuaMethod("GetMaterial", GetMaterial),
			new LuaMethod("SetPopMaterial", SetPopMaterial),
			new LuaMethod("GetPopMaterial", GetPopMaterial),
			new LuaMethod("SetTexture", SetTexture),
			new LuaMethod("SetAlphaTexture", SetAlphaTexture),
			new LuaMethod("SetMesh", SetMesh),
			new LuaMethod("Clear", Clear),
			new LuaMethod("SplitUIVertexStreams", SplitUIVertexStreams),
			new LuaMethod("CreateUIVertexStream", CreateUIVertexStream),
			new LuaMethod("AddUIVertexStream", AddUIVertexStream),
			new LuaMethod("New", _CreateCanvasRenderer),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Property accessors as getter and setter pairs. A null setter means only a getter is
		// registered, which is the case for hasRectClipping, relativeDepth, absoluteDepth and
		// hasMoved.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("hasRectClipping", get_hasRectClipping, null),
			new LuaField("hasPopInstruction", get_hasPopInstruction, set_hasPopInstruction),
			new LuaField("materialCount", get_materialCount, set_materialCount),
			new LuaField("popMaterialCount", get_popMaterialCount, set_popMaterialCount),
			new LuaField("relativeDepth", get_relativeDepth, null),
			new LuaField("cull", get_cull, set_cull),
			new LuaField("absoluteDepth", get_absoluteDepth, null),
			new LuaField("hasMoved", get_hasMoved, null),
		};

		// UnityEngine.Component is given as the parent type, matching CanvasRenderer's base class
		// in Unity.
		LuaScriptMgr.RegisterLib(L, "UnityEngine.CanvasRenderer", typeof(UnityEngine.CanvasRenderer), regs, fields, typeof(UnityEngine.Component));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCanvasRenderer(IntPtr L)
	{
		// lua_gettop gives the number of arguments on the stack. Only the empty call New() is
		// accepted; New(x) or any other argument count raises the error below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			// Built with the plain constructor, so the new component is not attached to any
			// GameObject.
			UnityEngine.CanvasRenderer obj = new UnityEngine.CanvasRenderer();
			LuaScriptMgr.Push(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CanvasRenderer.New");
		}

		// luaL_error raises a Lua error and does not return normally. This return only satisfies
		// C#'s rule that every path returns a value.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the System.Type itself as the single result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	#region Register LuaField

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hasRectClipping(IntPtr L)
	{
		// Shared getter pattern: slot 1 holds the value being indexed, and the cast requires it to
		// be a CanvasRenderer or null. A null object means slot 1 is not a live renderer. The
		// message then depends on the raw Lua type: a table gets the unknown-member message, while
		// anything else, such as nil, is reported as indexing a nil value.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name hasRectClipping");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index hasRectClipping on a nil value");
			}
		}

		// Reached only with a non-null obj, because luaL_error above does not return. The bool
		// becomes one Lua boolean.
		LuaScriptMgr.Push(L, obj.hasRectClipping);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hasPopInstruction(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name hasPopInstruction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index hasPopInstruction on a nil value");
			}
		}

		// Same checks as the other getters; hasPopInstruction also has a setter further down.
		LuaScriptMgr.Push(L, obj.hasPopInstruction);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_materialCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name materialCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index materialCount on a nil value");
			}
		}

		// materialCount is an int and reaches Lua as a number. Assignments go through
		// set_materialCount.
		LuaScriptMgr.Push(L, obj.materialCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_popMaterialCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name popMaterialCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index popMaterialCount on a nil value");
			}
		}

		// Read side of popMaterialCount; set_popMaterialCount truncates values written from Lua.
		LuaScriptMgr.Push(L, obj.popMaterialCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_relativeDepth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name relativeDepth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index relativeDepth on a nil value");
			}
		}

		// relativeDepth is get-only from Lua, since Register gives it no setter.
		LuaScriptMgr.Push(L, obj.relativeDepth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cull(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cull");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cull on a nil value");
			}
		}

		// cull is pushed as a Lua boolean and can be written back through set_cull.
		LuaScriptMgr.Push(L, obj.cull);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_absoluteDepth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name absoluteDepth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index absoluteDepth on a nil value");
			}
		}

		// absoluteDepth, like relativeDepth, is registered without a setter.
		LuaScriptMgr.Push(L, obj.absoluteDepth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hasMoved(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name hasMoved");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index hasMoved on a nil value");
			}
		}

		// hasMoved is read-only from Lua; this getter is its only accessor.
		LuaScriptMgr.Push(L, obj.hasMoved);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hasPopInstruction(IntPtr L)
	{
		// Setters repeat the getter's null check on slot 1 before writing, so a nil or table
		// receiver fails with the same messages.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name hasPopInstruction");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index hasPopInstruction on a nil value");
			}
		}

		// The assigned value is read from slot 3; slot 2 is not read by any setter here.
		// GetBoolean converts it to a C# bool.
		obj.hasPopInstruction = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_materialCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name materialCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index materialCount on a nil value");
			}
		}

		// The Lua number is a double, and the int cast truncates toward zero: 2.9 becomes 2 and
		// -1.5 becomes -1.
		obj.materialCount = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_popMaterialCount(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name popMaterialCount");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index popMaterialCount on a nil value");
			}
		}

		// Same truncation as materialCount, so 3.7 assigned from Lua stores 3.
		obj.popMaterialCount = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cull(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cull");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cull on a nil value");
			}
		}

		// Slot 3 becomes the new cull flag through GetBoolean.
		obj.cull = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}
	#endregion

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetColor(IntPtr L)
	{
		// Requires exactly two stack values: the renderer, which a colon call such as
		// r:SetColor(c) supplies, and the color.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// The Color is read from slot 2 with the manager's color conversion.
		UnityEngine.Color arg0 = LuaScriptMgr.GetColor(L, 2);
		obj.SetColor(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetColor(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// The color comes back as a single pushed value.
		UnityEngine.Color o = obj.GetColor();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAlpha(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// Alpha is a float and is pushed as one Lua number.
		float o = obj.GetAlpha();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAlpha(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// Lua numbers are doubles, so the cast to float rounds to the nearest float; 0.1 is not
		// stored exactly.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetAlpha(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnableRectClipping(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// Rect is a struct, so the cast unboxes the object fetched from slot 2. The renderer
		// receives its own copy.
		UnityEngine.Rect arg0 = (UnityEngine.Rect)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.Rect));
		obj.EnableRectClipping(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DisableRectClipping(IntPtr L)
	{
		// Only the renderer is expected, with no other arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		obj.DisableRectClipping();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaterial(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Two three-argument overloads are told apart by CheckTypes over slots 1 to 3: first
		// Material plus Texture, then Material plus int. The first match wins, and any other count
		// or type combination falls through to the error.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.CanvasRenderer), typeof(UnityEngine.Material), typeof(UnityEngine.Texture)))
		{
			UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
			UnityEngine.Material arg0 = (UnityEngine.Material)LuaScriptMgr.GetLuaObject(L, 2);
			UnityEngine.Texture arg1 = (UnityEngine.Texture)LuaScriptMgr.GetLuaObject(L, 3);
			obj.SetMaterial(arg0, arg1);
			return 0;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(UnityEngine.CanvasRenderer), typeof(UnityEngine.Material), typeof(int)))
		{
			UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
			UnityEngine.Material arg0 = (UnityEngine.Material)LuaScriptMgr.GetLuaObject(L, 2);
			// CheckTypes has already accepted slot 3 as a number, so it is read with lua_tonumber
			// directly and truncated toward zero; 1.8 selects index 1.
			int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
			obj.SetMaterial(arg0, arg1);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CanvasRenderer.SetMaterial");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMaterial(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Dispatches on count alone: one argument calls GetMaterial() and two call
		// GetMaterial(index). Slot 2 is converted by GetNumber without a prior type check.
		if (count == 1)
		{
			UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
			UnityEngine.Material o = obj.GetMaterial();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else if (count == 2)
		{
			UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
			// The index is truncated like other int conversions here, so 0.9 becomes 0.
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			UnityEngine.Material o = obj.GetMaterial(arg0);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CanvasRenderer.GetMaterial");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPopMaterial(IntPtr L)
	{
		// Exactly three values: renderer, material and integer index.
		LuaScriptMgr.CheckArgsCount(L, 3);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// GetUnityObject is given the expected type Material for slot 2.
		UnityEngine.Material arg0 = (UnityEngine.Material)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Material));
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.SetPopMaterial(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPopMaterial(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// Slot 2 is the pop-material index, truncated to int.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Material o = obj.GetPopMaterial(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTexture(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// Slot 2 is fetched as a Texture.
		UnityEngine.Texture arg0 = (UnityEngine.Texture)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Texture));
		obj.SetTexture(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAlphaTexture(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// Same argument shape as SetTexture, for the alpha texture.
		UnityEngine.Texture arg0 = (UnityEngine.Texture)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Texture));
		obj.SetAlphaTexture(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMesh(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// Slot 2 is fetched as a Mesh and handed to the renderer.
		UnityEngine.Mesh arg0 = (UnityEngine.Mesh)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Mesh));
		obj.SetMesh(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.CanvasRenderer obj = (UnityEngine.CanvasRenderer)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CanvasRenderer");
		// Takes only the renderer and pushes nothing.
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SplitUIVertexStreams(IntPtr L)
	{
		// Static method, so no renderer is on the stack: all eight slots are lists, in the order
		// of the CanvasRenderer.SplitUIVertexStreams parameters.
		LuaScriptMgr.CheckArgsCount(L, 8);
		System.Collections.Generic.List<UnityEngine.UIVertex> arg0 = (System.Collections.Generic.List<UnityEngine.UIVertex>)LuaScriptMgr.GetNetObject(L, 1, typeof(System.Collections.Generic.List<UnityEngine.UIVertex>));
		System.Collections.Generic.List<UnityEngine.Vector3> arg1 = (System.Collections.Generic.List<UnityEngine.Vector3>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
		System.Collections.Generic.List<UnityEngine.Color32> arg2 = (System.Collections.Generic.List<UnityEngine.Color32>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.Color32>));
		System.Collections.Generic.List<UnityEngine.Vector2> arg3 = (System.Collections.Generic.List<UnityEngine.Vector2>)LuaScriptMgr.GetNetObject(L, 4, typeof(System.Collections.Generic.List<UnityEngine.Vector2>));
		System.Collections.Generic.List<UnityEngine.Vector2> arg4 = (System.Collections.Generic.List<UnityEngine.Vector2>)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Collections.Generic.List<UnityEngine.Vector2>));
		System.Collections.Generic.List<UnityEngine.Vector3> arg5 = (System.Collections.Generic.List<UnityEngine.Vector3>)LuaScriptMgr.GetNetObject(L, 6, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
		System.Collections.Generic.List<UnityEngine.Vector4> arg6 = (System.Collections.Generic.List<UnityEngine.Vector4>)LuaScriptMgr.GetNetObject(L, 7, typeof(System.Collections.Generic.List<UnityEngine.Vector4>));
		// typeof(List<int>) and List<System.Int32> name the same type, so the cast matches the
		// lookup.
		System.Collections.Generic.List<System.Int32> arg7 = (System.Collections.Generic.List<System.Int32>)LuaScriptMgr.GetNetObject(L, 8, typeof(System.Collections.Generic.List<int>));
		UnityEngine.CanvasRenderer.SplitUIVertexStreams(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateUIVertexStream(IntPtr L)
	{
		// Same eight list slots, in the same order, as SplitUIVertexStreams, but for
		// CreateUIVertexStream.
		LuaScriptMgr.CheckArgsCount(L, 8);
		System.Collections.Generic.List<UnityEngine.UIVertex> arg0 = (System.Collections.Generic.List<UnityEngine.UIVertex>)LuaScriptMgr.GetNetObject(L, 1, typeof(System.Collections.Generic.List<UnityEngine.UIVertex>));
		System.Collections.Generic.List<UnityEngine.Vector3> arg1 = (System.Collections.Generic.List<UnityEngine.Vector3>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
		System.Collections.Generic.List<UnityEngine.Color32> arg2 = (System.Collections.Generic.List<UnityEngine.Color32>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.Color32>));
		System.Collections.Generic.List<UnityEngine.Vector2> arg3 = (System.Collections.Generic.List<UnityEngine.Vector2>)LuaScriptMgr.GetNetObject(L, 4, typeof(System.Collections.Generic.List<UnityEngine.Vector2>));
		System.Collections.Generic.List<UnityEngine.Vector2> arg4 = (System.Collections.Generic.List<UnityEngine.Vector2>)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Collections.Generic.List<UnityEngine.Vector2>));
		System.Collections.Generic.List<UnityEngine.Vector3> arg5 = (System.Collections.Generic.List<UnityEngine.Vector3>)LuaScriptMgr.GetNetObject(L, 6, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
		System.Collections.Generic.List<UnityEngine.Vector4> arg6 = (System.Collections.Generic.List<UnityEngine.Vector4>)LuaScriptMgr.GetNetObject(L, 7, typeof(System.Collections.Generic.List<UnityEngine.Vector4>));
		System.Collections.Generic.List<System.Int32> arg7 = (System.Collections.Generic.List<System.Int32>)LuaScriptMgr.GetNetObject(L, 8, typeof(System.Collections.Generic.List<int>));
		UnityEngine.CanvasRenderer.CreateUIVertexStream(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddUIVertexStream(IntPtr L)
	{
		// Seven lists: this call takes no final List<int> slot, so passing eight arguments fails
		// the count check.
		LuaScriptMgr.CheckArgsCount(L, 7);
		System.Collections.Generic.List<UnityEngine.UIVertex> arg0 = (System.Collections.Generic.List<UnityEngine.UIVertex>)LuaScriptMgr.GetNetObject(L, 1, typeof(System.Collections.Generic.List<UnityEngine.UIVertex>));
		System.Collections.Generic.List<UnityEngine.Vector3> arg1 = (System.Collections.Generic.List<UnityEngine.Vector3>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
		System.Collections.Generic.List<UnityEngine.Color32> arg2 = (System.Collections.Generic.List<UnityEngine.Color32>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.Color32>));
		System.Collections.Generic.List<UnityEngine.Vector2> arg3 = (System.Collections.Generic.List<UnityEngine.Vector2>)LuaScriptMgr.GetNetObject(L, 4, typeof(System.Collections.Generic.List<UnityEngine.Vector2>));
		System.Collections.Generic.List<UnityEngine.Vector2> arg4 = (System.Collections.Generic.List<UnityEngine.Vector2>)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Collections.Generic.List<UnityEngine.Vector2>));
		System.Collections.Generic.List<UnityEngine.Vector3> arg5 = (System.Collections.Generic.List<UnityEngine.Vector3>)LuaScriptMgr.GetNetObject(L, 6, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
		System.Collections.Generic.List<UnityEngine.Vector4> arg6 = (System.Collections.Generic.List<UnityEngine.Vector4>)LuaScriptMgr.GetNetObject(L, 7, typeof(System.Collections.Generic.List<UnityEngine.Vector4>));
		UnityEngine.CanvasRenderer.AddUIVertexStream(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// as yields null when a slot does not hold a UnityEngine.Object, for example nil or a
		// plain Lua value.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// UnityEngine.Object's overloaded == is used here, so a destroyed object compares equal to
		// nil. Two non-Unity values both become null and also compare equal.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
