// Stand-in for the uLua/cstolua LuaInterface runtime: LuaState (one Lua VM, run by KeraLua), the
// luanet bridge (load_assembly, import_type) and the ObjectTranslator that moves values between C# and
// Lua. C# objects reach Lua as userdata whose fields, properties and methods are found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using KeraLua;

namespace LuaInterface
{
	public class LuaState : IDisposable
	{
		internal readonly Lua lua;
		public readonly ObjectTranslator translator;

		public LuaState()
		{
			lua = new Lua { Encoding = Encoding.UTF8 };
			translator = new ObjectTranslator(this);
		}

		public IntPtr L { get { return lua.Handle; } }

		/// <summary>Runs a chunk and returns what it returns.</summary>
		public object[] DoString(string chunk, string chunkName = "chunk")
		{
			if (lua.LoadString(chunk, chunkName) != LuaStatus.OK)
				throw Error();
			return Run();
		}

		public object[] DoFile(string fileName)
		{
			if (lua.LoadFile(fileName) != LuaStatus.OK)
				throw Error();
			return Run();
		}

		object[] Run()
		{
			int oldTop = lua.GetTop() - 1;
			if (lua.PCall(0, -1, 0) != LuaStatus.OK)
				throw Error();
			return translator.PopValues(lua, oldTop);
		}

		internal LuaScriptException Error()
		{
			string message = lua.ToString(-1, false);
			lua.Pop(1);
			return new LuaScriptException(message);
		}

		/// <summary>A global, or a field of nested tables by a dotted path ("a.b.c").</summary>
		public object this[string fullPath]
		{
			get
			{
				int top = lua.GetTop();
				PushPath(fullPath);
				object o = translator.GetObject(lua, -1);
				lua.SetTop(top);
				return o;
			}
			set
			{
				int top = lua.GetTop();
				int dot = fullPath.LastIndexOf('.');
				if (dot < 0)
				{
					translator.Push(lua, value);
					lua.SetGlobal(fullPath);
				}
				else
				{
					PushPath(fullPath.Substring(0, dot));
					translator.Push(lua, value);
					lua.SetField(-2, fullPath.Substring(dot + 1));
				}
				lua.SetTop(top);
			}
		}

		void PushPath(string fullPath)
		{
			string[] names = fullPath.Split('.');
			lua.GetGlobal(names[0]);
			for (int i = 1; i < names.Length; i++)
			{
				if (lua.Type(-1) != LuaType.Table && lua.Type(-1) != LuaType.UserData)
				{
					lua.Pop(1);
					lua.PushNil();
					return;
				}
				lua.GetField(-1, names[i]);
				lua.Remove(-2);
			}
		}

		public LuaFunction GetFunction(string fullPath)
		{
			return this[fullPath] as LuaFunction;
		}

		public LuaTable GetTable(string fullPath)
		{
			return this[fullPath] as LuaTable;
		}

		public void Dispose()
		{
			lua.Dispose();
		}
	}

	/// <summary>A value kept in Lua's registry and reached from C#.</summary>
	public abstract class LuaBase : IDisposable
	{
		protected internal int reference;
		protected internal LuaState interpreter;

		public void push(IntPtr L)
		{
			Lua.FromIntPtr(L).RawGetInteger(LuaRegistry.Index, reference);
		}

		public virtual void Dispose()
		{
			if (reference != 0 && interpreter != null)
				interpreter.lua.Unref(LuaRegistry.Index, reference);
			reference = 0;
		}

		public override bool Equals(object o)
		{
			LuaBase other = o as LuaBase;
			if (other == null || other.interpreter != interpreter) return false;
			Lua l = interpreter.lua;
			push(l.Handle);
			other.push(l.Handle);
			bool same = l.RawEqual(-1, -2);
			l.Pop(2);
			return same;
		}

		public override int GetHashCode()
		{
			return reference;
		}
	}

	public class LuaFunction : LuaBase
	{
		public LuaFunction(int reference, LuaState interpreter)
		{
			this.reference = reference;
			this.interpreter = interpreter;
		}

		/// <summary>Calls the function; its results come back as an array (numbers as double).</summary>
		public object[] Call(params object[] args)
		{
			Lua l = interpreter.lua;
			int oldTop = l.GetTop();
			push(l.Handle);
			if (args != null)
				foreach (object arg in args)
					interpreter.translator.Push(l, arg);
			if (l.PCall(args == null ? 0 : args.Length, -1, 0) != LuaStatus.OK)
				throw interpreter.Error();
			return interpreter.translator.PopValues(l, oldTop);
		}

		public object[] Call<T1>(T1 a1) { return Call(new object[] { a1 }); }
		public object[] Call<T1, T2>(T1 a1, T2 a2) { return Call(new object[] { a1, a2 }); }
		public object[] Call<T1, T2, T3>(T1 a1, T2 a2, T3 a3) { return Call(new object[] { a1, a2, a3 }); }
		public object[] Call<T1, T2, T3, T4>(T1 a1, T2 a2, T3 a3, T4 a4) { return Call(new object[] { a1, a2, a3, a4 }); }

		/// <summary>Starts a call in steps: pushes the error handler and the function; the
		/// arguments are pushed next. Returns the stack top to give PCall, PopValues and EndPCall.</summary>
		public int BeginPCall()
		{
			Lua l = interpreter.lua;
			int oldTop = l.GetTop();
			LuaScriptMgr.PushTraceBack(l.Handle);
			push(l.Handle);
			return oldTop;
		}

		public void PCall(int oldTop, int args)
		{
			if (interpreter.lua.PCall(args, -1, oldTop + 1) != LuaStatus.OK)
			{
				LuaScriptException e = interpreter.Error();
				interpreter.lua.SetTop(oldTop);
				throw e;
			}
		}

		/// <summary>The results of the call, above the error handler.</summary>
		public object[] PopValues(int oldTop)
		{
			return interpreter.translator.PopValues(interpreter.lua, oldTop + 1);
		}

		public void EndPCall(int oldTop)
		{
			interpreter.lua.SetTop(oldTop);
		}
	}

	public class LuaTable : LuaBase
	{
		public LuaTable(int reference, LuaState interpreter)
		{
			this.reference = reference;
			this.interpreter = interpreter;
		}

		public object this[string field]
		{
			get { return Get(field); }
			set { Set(field, value); }
		}

		public object this[int index]
		{
			get { return Get(index); }
		}


		/// <summary>The length of the array part (Lua's # operator, without metamethods).</summary>
		public int Count
		{
			get
			{
				Lua l = interpreter.lua;
				push(l.Handle);
				int n = l.RawLen(-1);
				l.Pop(1);
				return n;
			}
		}

		public object rawget(object key)
		{
			return Get(key, true);
		}

		object Get(object key, bool raw = false)
		{
			Lua l = interpreter.lua;
			push(l.Handle);
			interpreter.translator.Push(l, key);
			if (raw) l.RawGet(-2);
			else l.GetTable(-2);
			object o = interpreter.translator.GetObject(l, -1);
			l.Pop(2);
			return o;
		}

		public void Set(object key, object value)
		{
			Lua l = interpreter.lua;
			push(l.Handle);
			interpreter.translator.Push(l, key);
			interpreter.translator.Push(l, value);
			l.SetTable(-3);
			l.Pop(1);
		}
	}

	/// <summary>Moves values between C# and Lua and exposes C# objects and types to Lua.</summary>
	public class ObjectTranslator
	{
		const string ObjectMeta = "luaNet_objects", ClassMeta = "luaNet_class";
		static readonly Dictionary<IntPtr, ObjectTranslator> states = new Dictionary<IntPtr, ObjectTranslator>();
		// Kept here so the delegates handed to native code stay alive.
		static readonly KeraLua.LuaFunction objIndex = ObjIndex, objNewIndex = ObjNewIndex, classIndex = ClassIndex,
			classNewIndex = ClassNewIndex, classCall = ClassCall, gc = Gc, eq = Eq, toString = ToStringMeta,
			callMethod = CallMethod, importType = ImportType, loadAssembly = LoadAssembly, print = Print;
		static readonly Dictionary<LuaCSFunction, KeraLua.LuaFunction> csFunctions = new Dictionary<LuaCSFunction, KeraLua.LuaFunction>();

		readonly LuaState interpreter;
		readonly Dictionary<int, object> objects = new Dictionary<int, object>();
		int nextObj = 1;

		public ObjectTranslator(LuaState interpreter)
		{
			this.interpreter = interpreter;
			Lua l = interpreter.lua;
			states[l.Handle] = this;
			l.OpenLibs();
			l.NewMetaTable(ObjectMeta);
			SetMeta(l, "__index", objIndex);
			SetMeta(l, "__newindex", objNewIndex);
			SetMeta(l, "__gc", gc);
			SetMeta(l, "__eq", eq);
			SetMeta(l, "__tostring", toString);
			l.Pop(1);
			l.NewMetaTable(ClassMeta);
			SetMeta(l, "__index", classIndex);
			SetMeta(l, "__newindex", classNewIndex);
			SetMeta(l, "__call", classCall);
			SetMeta(l, "__gc", gc);
			SetMeta(l, "__tostring", toString);
			l.Pop(1);
			l.NewTable();
			SetMeta(l, "import_type", importType);
			SetMeta(l, "load_assembly", loadAssembly);
			l.SetGlobal("luanet");
			l.Register("print", print);
		}

		static void SetMeta(Lua l, string name, KeraLua.LuaFunction f)
		{
			l.PushCFunction(f);
			l.SetField(-2, name);
		}

		public static ObjectTranslator FromState(IntPtr L)
		{
			return states[Lua.FromIntPtr(L).MainThread.Handle];
		}

		internal static KeraLua.LuaFunction ToNative(LuaCSFunction f)
		{
			KeraLua.LuaFunction n;
			if (!csFunctions.TryGetValue(f, out n))
				csFunctions[f] = n = new KeraLua.LuaFunction(f);
			return n;
		}

		public LuaTable getTable(IntPtr L, int index)
		{
			return GetObject(Lua.FromIntPtr(L), index) as LuaTable;
		}

		internal object[] PopValues(Lua l, int oldTop)
		{
			int top = l.GetTop();
			// When the call leaves nothing on the stack, this gives an empty array, whereas
			// LuaInterface's popValues gives null in that case, so DoString and Call here never
			// return null.
			object[] values = new object[top - oldTop];
			for (int i = oldTop + 1; i <= top; i++)
				values[i - oldTop - 1] = GetObject(l, i);
			l.SetTop(oldTop);
			return values;
		}

		/// <summary>The C# value of a Lua value: numbers are double, tables LuaTable, functions LuaFunction.</summary>
		internal object GetObject(Lua l, int index)
		{
			switch (l.Type(index))
			{
				case LuaType.Boolean: return l.ToBoolean(index);
				case LuaType.Number: return l.ToNumber(index);
				case LuaType.String: return l.ToString(index, false);
				case LuaType.Table:
					l.PushCopy(index);
					return new LuaTable(l.Ref(LuaRegistry.Index), interpreter);
				case LuaType.Function:
					l.PushCopy(index);
					return new LuaFunction(l.Ref(LuaRegistry.Index), interpreter);
				case LuaType.UserData: return UserObject(l, index);
				default: return null;
			}
		}

		object UserObject(Lua l, int index)
		{
			IntPtr p = l.ToUserData(index);
			object o;
			return p != IntPtr.Zero && objects.TryGetValue(System.Runtime.InteropServices.Marshal.ReadInt32(p), out o) ? o : null;
		}

		public void Push(Lua l, object o)
		{
			if (o == null) l.PushNil();
			else if (o is bool) l.PushBoolean((bool)o);
			else if (o is string) l.PushString((string)o);
			else if (o is Enum) PushUserData(l, o, ObjectMeta);
			else if (o is IConvertible && o.GetType().IsPrimitive) l.PushNumber(Convert.ToDouble(o));
			else if (o is LuaBase) ((LuaBase)o).push(l.Handle);
			else if (o is LuaCSFunction) l.PushCFunction(ToNative((LuaCSFunction)o));
			else if (o is Type) PushUserData(l, o, ClassMeta);
			else PushUserData(l, o, ObjectMeta);
		}

		void PushUserData(Lua l, object o, string meta)
		{
			int id = nextObj++;
			objects[id] = o;
			System.Runtime.InteropServices.Marshal.WriteInt32(l.NewUserData(4), id);
			l.GetMetaTable(meta);
			l.SetMetaTable(-2);
		}

		/// <summary>The Lua value at index as the C# type t; null when it cannot be one.</summary>
		internal object GetAsType(Lua l, int index, Type t, out bool ok)
		{
			ok = true;
			LuaType lt = l.Type(index);
			if (lt == LuaType.Nil || lt == LuaType.None)
			{
				ok = !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
				return null;
			}
			Type u = Nullable.GetUnderlyingType(t) ?? t;
			if (lt == LuaType.Number && (u.IsPrimitive || u.IsEnum || u == typeof(decimal)) && u != typeof(bool))
				return u.IsEnum ? Enum.ToObject(u, (long)l.ToNumber(index)) : Convert.ChangeType(l.ToNumber(index), u);
			if (u == typeof(string) && (lt == LuaType.String || lt == LuaType.Number))
				return l.ToString(index, false);
			object o = GetObject(l, index);
			if (u.IsInstanceOfType(o))
				return o;
			if (o is Enum && (u.IsPrimitive || u.IsEnum))
				return u.IsEnum ? Enum.ToObject(u, o) : Convert.ChangeType(o, u);
			if (o is LuaFunction && typeof(Delegate).IsAssignableFrom(u))
				return LuaDelegate(u, (LuaFunction)o);
			ok = false;
			return null;
		}

		static Delegate LuaDelegate(Type t, LuaFunction f)
		{
			MethodInfo invoke = t.GetMethod("Invoke");
			var ps = invoke.GetParameters().Select(p => System.Linq.Expressions.Expression.Parameter(p.ParameterType, p.Name)).ToArray();
			var args = System.Linq.Expressions.Expression.NewArrayInit(typeof(object), ps.Select(p => System.Linq.Expressions.Expression.Convert(p, typeof(object))));
			System.Linq.Expressions.Expression call = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(f), typeof(LuaFunction).GetMethod("Call", new[] { typeof(object[]) }), args);
			if (invoke.ReturnType != typeof(void))
				call = System.Linq.Expressions.Expression.Convert(System.Linq.Expressions.Expression.ArrayIndex(call, System.Linq.Expressions.Expression.Constant(0)), invoke.ReturnType);
			return System.Linq.Expressions.Expression.Lambda(t, call, ps).Compile();
		}

		static ObjectTranslator Of(IntPtr L) { return FromState(L); }

		static int Fail(Lua l, string message)
		{
			l.PushString(message);
			return l.Error();
		}

		const BindingFlags Instance = BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
		const BindingFlags Static = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
		// A class's hotfix hooks (static LuaFunction m_Hook_X / m_Fix_X) are private, and scripts set them.
		const BindingFlags StaticField = Static | BindingFlags.NonPublic;

		/// <summary>Pushes a member's value, or a function calling the methods of that name.</summary>
		int GetMember(Lua l, object target, Type t, string name, BindingFlags flags)
		{
			FieldInfo f = t.GetField(name, target == null ? StaticField : flags);
			if (f != null) { Push(l, f.GetValue(target)); return 1; }
			PropertyInfo p = t.GetProperty(name, flags);
			if (p != null && p.GetIndexParameters().Length == 0) { Push(l, p.GetValue(target)); return 1; }
			if (t.GetMethods(flags).Any(m => m.Name == name))
			{
				l.PushString(name);
				l.PushCopy(1);
				l.PushBoolean(target == null);
				l.PushCClosure(callMethod, 3);
				return 1;
			}
			if (target == null)
			{
				Type nested = t.GetNestedType(name);
				if (nested != null) { Push(l, nested); return 1; }
			}
			l.PushNil();
			return 1;
		}

		int SetMember(Lua l, object target, Type t, string name, BindingFlags flags)
		{
			bool ok;
			FieldInfo f = t.GetField(name, target == null ? StaticField : flags);
			PropertyInfo p = f == null ? t.GetProperty(name, flags) : null;
			if (f == null && (p == null || !p.CanWrite))
				return Fail(l, "no field or property '" + name + "' to set on " + t.FullName);
			object v = GetAsType(l, 3, f != null ? f.FieldType : p.PropertyType, out ok);
			if (!ok)
				return Fail(l, "wrong type for '" + name + "' of " + t.FullName);
			if (f != null) f.SetValue(target, v);
			else p.SetValue(target, v);
			return 0;
		}

		static int ObjIndex(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			ObjectTranslator tr = Of(L);
			object o = tr.UserObject(l, 1);
			if (o == null) return Fail(l, "attempt to index a released object");
			if (l.Type(2) == LuaType.Number)
			{
				IList list = o as IList;
				int i = (int)l.ToNumber(2);
				if (list == null || i < 0 || i >= list.Count) { l.PushNil(); return 1; }
				tr.Push(l, list[i]);
				return 1;
			}
			return tr.GetMember(l, o, o.GetType(), l.ToString(2, false), Instance | BindingFlags.Static);
		}

		static int ObjNewIndex(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			ObjectTranslator tr = Of(L);
			object o = tr.UserObject(l, 1);
			return tr.SetMember(l, o, o.GetType(), l.ToString(2, false), Instance);
		}

		static int ClassIndex(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			ObjectTranslator tr = Of(L);
			return tr.GetMember(l, null, (Type)tr.UserObject(l, 1), l.ToString(2, false), Static);
		}

		static int ClassNewIndex(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			ObjectTranslator tr = Of(L);
			return tr.SetMember(l, null, (Type)tr.UserObject(l, 1), l.ToString(2, false), Static);
		}

		/// <summary>Calling a class builds an instance with the constructor that fits the arguments.</summary>
		static int ClassCall(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			ObjectTranslator tr = Of(L);
			Type t = (Type)tr.UserObject(l, 1);
			object[] args;
			foreach (ConstructorInfo c in t.GetConstructors())
				if (tr.MatchArgs(l, c.GetParameters(), 2, out args))
				{
					tr.Push(l, c.Invoke(args));
					return 1;
				}
			if (t.IsValueType && l.GetTop() == 1) { tr.Push(l, Activator.CreateInstance(t)); return 1; }
			return Fail(l, "no constructor of " + t.FullName + " fits the arguments");
		}

		bool MatchArgs(Lua l, ParameterInfo[] ps, int first, out object[] args)
		{
			int count = l.GetTop() - first + 1;
			args = new object[ps.Length];
			if (count > ps.Length) return false;
			for (int i = 0; i < ps.Length; i++)
			{
				if (i >= count)
				{
					if (!ps[i].HasDefaultValue) return false;
					args[i] = ps[i].DefaultValue;
					continue;
				}
				bool ok;
				args[i] = GetAsType(l, first + i, ps[i].ParameterType, out ok);
				if (!ok) return false;
			}
			return true;
		}

		/// <summary>Upvalue 1 is the method name, upvalue 2 the object or class it was read from, upvalue 3
		/// whether that is a class; a colon call passes that same object again as the first argument.</summary>
		static int CallMethod(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			ObjectTranslator tr = Of(L);
			string name = l.ToString(Lua.UpValueIndex(1), false);
			object owner = tr.UserObject(l, Lua.UpValueIndex(2));
			bool isClass = l.ToBoolean(Lua.UpValueIndex(3));
			Type t = isClass ? (Type)owner : owner.GetType();
			int first = 1;
			if (l.GetTop() >= 1 && l.Type(1) == LuaType.UserData && ReferenceEquals(tr.UserObject(l, 1), owner))
				first = 2;
			object[] args;
			foreach (MethodInfo m in t.GetMethods(isClass ? Static : Instance | BindingFlags.Static))
			{
				if (m.Name != name || m.IsGenericMethodDefinition || !tr.MatchArgs(l, m.GetParameters(), first, out args))
					continue;
				object result;
				try
				{
					result = m.Invoke(m.IsStatic ? null : owner, args);
				}
				catch (TargetInvocationException e)
				{
					// Reported, and the script goes on with no result: a Lua error raised here would unwind through
					// the managed frames of this call, which the runtime does not survive.
					UnityEngine.Debug.LogError("Lua call of " + t.FullName + "." + name + ": " + e.InnerException);
					// So a method that throws reads in Lua as one that returns nothing and the
					// script cannot catch it with pcall, unlike LuaInterface, which turns the
					// exception into a Lua error raised in the calling script.
					return 0;
				}
				if (m.ReturnType == typeof(void)) return 0;
				tr.Push(l, result);
				return 1;
			}
			return Fail(l, "no method " + t.FullName + "." + name + " fits the arguments");
		}

		static int Gc(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			ObjectTranslator tr;
			IntPtr p = l.ToUserData(1);
			if (p != IntPtr.Zero && states.TryGetValue(l.MainThread.Handle, out tr))
				tr.objects.Remove(System.Runtime.InteropServices.Marshal.ReadInt32(p));
			return 0;
		}

		static int Eq(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			ObjectTranslator tr = Of(L);
			l.PushBoolean(Equals(tr.UserObject(l, 1), tr.UserObject(l, 2)));
			return 1;
		}

		static int ToStringMeta(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			object o = Of(L).UserObject(l, 1);
			l.PushString(o == null ? "null" : o.ToString());
			return 1;
		}

		/// <summary>luanet.load_assembly(name): loads the assembly if it is not loaded. Unity's script
		/// assembly "Assembly-CSharp" is this program's own code, which is loaded already.</summary>
		static int LoadAssembly(IntPtr L)
		{
			// A name that cannot be loaded is ignored silently here, while LuaInterface reports
			// the load failure to the script as a Lua error.
			try { Assembly.Load(Lua.FromIntPtr(L).ToString(1, false)); }
			catch (Exception) { }
			return 0;
		}

		/// <summary>luanet.import_type(fullName): the class, or nil when no loaded assembly has it.</summary>
		static int ImportType(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			string name = l.ToString(1, false);
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
			if (t == null) l.PushNil();
			else Of(L).Push(l, t);
			return 1;
		}

		static int Print(IntPtr L)
		{
			Lua l = Lua.FromIntPtr(L);
			StringBuilder sb = new StringBuilder();
			for (int i = 1, n = l.GetTop(); i <= n; i++)
			{
				if (i > 1) sb.Append('\t');
				sb.Append(l.ToString(i, true));
				l.SetTop(n);
			}
			UnityEngine.Debug.Log(sb.ToString());
			return 0;
		}
	}
}
