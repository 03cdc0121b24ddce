// Stands in for ulua's LuaInterface.LuaState, LuaBase, LuaTable and LuaFunction: one Lua 5.1 state
// with the bridge that lets Lua hold C# objects (userdata handles) and call C# functions. Every C#
// function reaches Lua through one trampoline that catches any exception and hands the message to a
// Lua-side wrapper, which raises it with error(): no Lua error longjmps through a C# frame.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LuaInterface
{
	public class LuaBase
	{
		protected internal int _Reference;
		protected internal LuaState _Interpreter;
	}

	public class LuaTable : LuaBase
	{
		public LuaTable(int reference, LuaState interpreter)
		{
			_Reference = reference;
			_Interpreter = interpreter;
		}
	}

	public class LuaFunction : LuaBase
	{
		public LuaFunction(int reference, LuaState interpreter)
		{
			_Reference = reference;
			_Interpreter = interpreter;
		}

		public object[] Call(params object[] args)
		{
			return _Interpreter.callFunction(this, args);
		}
	}

	public class LuaState
	{
		const string Prelude = @"
local gc = ...
local error, rawget, rawset, getmetatable, setmetatable, type, tostring = error, rawget, rawset, getmetatable, setmetatable, type, tostring
local classes = setmetatable({}, {__mode = 'k'})
local function check(ok, ...)
	if ok then return ... end
	error((...), 0)
end
local function wrap(f)
	return function(...) return check(f(...)) end
end
local function index(self, k)
	local c = getmetatable(self)
	while c do
		local v = rawget(c, k)
		if v ~= nil then return v end
		local info = classes[c]
		if info == nil then return nil end
		local get = info[1][k]
		if get ~= nil then return get(self) end
		c = info[3]
	end
end
local function newindex(self, k, v)
	local c = getmetatable(self)
	while c do
		local info = classes[c]
		if info == nil then break end
		local set = info[2][k]
		if set ~= nil then set(self, k, v) return end
		if info[1][k] ~= nil then error(tostring(k) .. ' is read-only', 2) end
		c = info[3]
	end
	if type(self) == 'table' then rawset(self, k, v) else error('unknown member name ' .. tostring(k), 2) end
end
local function class(t, base, get, set)
	classes[t] = {get, set, base}
	rawset(t, '__index', index)
	rawset(t, '__newindex', newindex)
	rawset(t, '__gc', gc)
	setmetatable(t, t)
end
local function getfield(o, k) return o[k] end
local function setfield(o, k, v) o[k] = v end
return wrap, class, setmetatable({}, {__mode = 'v'}), getfield, setfield
";
		static readonly string[] PreludeNames = { "ulua.wrap", "ulua.class", "ulua.cache", "ulua.getfield", "ulua.setfield" };

		class Slot
		{
			public object obj;
			public int count;
		}

		static readonly LuaCSFunction dispatch = Dispatch;
		static readonly LuaCSFunction collect = Collect;
		static readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
		static readonly Dictionary<LuaCSFunction, int> functionIds = new Dictionary<LuaCSFunction, int>();
		static readonly Dictionary<int, Slot> objects = new Dictionary<int, Slot>();
		static readonly Dictionary<object, int> handles = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<int, LuaState> states = new Dictionary<int, LuaState>();
		static int nextHandle = 1;
		static int nextState = 1;

		internal IntPtr L;
		int id;

		public LuaState()
		{
			L = LuaDLL.luaL_newstate();
			LuaDLL.luaL_openlibs(L);
			id = nextState++;
			states[id] = this;
			LuaDLL.lua_pushnumber(L, id);
			LuaDLL.lua_setfield(L, LuaDLL.LUA_REGISTRYINDEX, "ulua.id");
			byte[] code = System.Text.Encoding.UTF8.GetBytes(Prelude);
			LuaDLL.luaL_loadbuffer(L, code, (UIntPtr)code.Length, "=ulua");
			LuaDLL.lua_pushcclosure(L, collect, 0);
			LuaDLL.lua_call(L, 1, PreludeNames.Length);
			for (int i = PreludeNames.Length - 1; i >= 0; i--)
			{
				LuaDLL.lua_setfield(L, LuaDLL.LUA_REGISTRYINDEX, PreludeNames[i]);
			}
		}

		public void Close()
		{
			if (L == IntPtr.Zero)
			{
				return;
			}
			LuaDLL.lua_close(L);
			L = IntPtr.Zero;
			states.Remove(id);
		}

		/// <summary>
		/// The state that L (the state itself or one of its coroutines) belongs to.
		/// </summary>
		internal static LuaState Of(IntPtr L)
		{
			LuaDLL.lua_getfield(L, LuaDLL.LUA_REGISTRYINDEX, "ulua.id");
			int n = (int)LuaDLL.lua_tonumber(L, -1);
			LuaDLL.lua_pop(L, 1);
			LuaState state;
			states.TryGetValue(n, out state);
			return state;
		}

		/// <summary>
		/// Pushes fn as a Lua function: the trampoline closure, passed through the Lua wrapper that
		/// turns a caught exception into a Lua error.
		/// </summary>
		internal static void PushFunction(IntPtr L, LuaCSFunction fn)
		{
			int n;
			if (!functionIds.TryGetValue(fn, out n))
			{
				n = functions.Count;
				functions.Add(fn);
				functionIds[fn] = n;
			}
			LuaDLL.lua_getfield(L, LuaDLL.LUA_REGISTRYINDEX, "ulua.wrap");
			LuaDLL.lua_pushnumber(L, n);
			LuaDLL.lua_pushcclosure(L, dispatch, 1);
			LuaDLL.lua_call(L, 1, 1);
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int Dispatch(IntPtr L)
		{
			LuaCSFunction fn = functions[(int)LuaDLL.lua_tonumber(L, LuaDLL.lua_upvalueindex(1))];
			try
			{
				// A function may claim more results than it pushed: it gives what is on the stack.
				int n = Math.Min(fn(L), LuaDLL.lua_gettop(L));
				LuaDLL.lua_pushboolean(L, 1);
				LuaDLL.lua_insert(L, -n - 1);
				return n + 1;
			}
			catch (Exception e)
			{
				LuaDLL.lua_settop(L, 0);
				LuaDLL.lua_pushboolean(L, 0);
				LuaDLL.lua_pushstring(L, e is LuaScriptException ? e.Message : e.GetType().Name + ": " + e.Message);
				return 2;
			}
		}

		/// <summary>
		/// Makes (once) the metatable of type t, a class table whose lookups walk its base chain.
		/// </summary>
		internal static void PushMetatable(IntPtr L, Type t)
		{
			if (LuaDLL.luaL_newmetatable(L, t.AssemblyQualifiedName) != 0)
			{
				LuaDLL.lua_newtable(L);
				LuaDLL.lua_newtable(L);
				SetClass(L, null);
			}
		}

		/// <summary>
		/// With a class table and its getter and setter tables on top of the stack, makes the class
		/// (base: the metatable of baseType, null for none) and pops the two accessor tables.
		/// </summary>
		internal static void SetClass(IntPtr L, Type baseType)
		{
			LuaDLL.lua_getfield(L, LuaDLL.LUA_REGISTRYINDEX, "ulua.class");
			LuaDLL.lua_pushvalue(L, -4);
			if (baseType == null)
			{
				LuaDLL.lua_pushnil(L);
			}
			else
			{
				PushMetatable(L, baseType);
			}
			LuaDLL.lua_pushvalue(L, -5);
			LuaDLL.lua_pushvalue(L, -5);
			LuaDLL.lua_call(L, 4, 0);
			LuaDLL.lua_pop(L, 2);
		}

		internal static void PushObject(IntPtr L, object o)
		{
			int h;
			LuaDLL.lua_getfield(L, LuaDLL.LUA_REGISTRYINDEX, "ulua.cache");
			if (handles.TryGetValue(o, out h))
			{
				LuaDLL.lua_rawgeti(L, -1, h);
				if (LuaDLL.lua_type(L, -1) == LuaTypes.LUA_TUSERDATA)
				{
					LuaDLL.lua_insert(L, -2);
					LuaDLL.lua_pop(L, 1);
					return;
				}
				LuaDLL.lua_pop(L, 1);
				objects[h].count++;
			}
			else
			{
				h = nextHandle++;
				handles[o] = h;
				objects[h] = new Slot { obj = o, count = 1 };
			}
			Marshal.WriteInt32(LuaDLL.lua_newuserdata(L, (UIntPtr)4), h);
			Type t = o.GetType();
			while (t != typeof(object))
			{
				LuaDLL.luaL_getmetatable(L, t.AssemblyQualifiedName);
				if (LuaDLL.lua_type(L, -1) == LuaTypes.LUA_TTABLE)
				{
					break;
				}
				LuaDLL.lua_pop(L, 1);
				t = t.BaseType ?? typeof(object);
			}
			if (t == typeof(object))
			{
				PushMetatable(L, t);
			}
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_rawseti(L, -3, h);
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// The C# object behind the userdata at idx, or null if it holds none.
		/// </summary>
		internal static object ToObject(IntPtr L, int idx)
		{
			if (LuaDLL.lua_type(L, idx) != LuaTypes.LUA_TUSERDATA || (int)LuaDLL.lua_objlen(L, idx) != 4)
			{
				return null;
			}
			Slot slot;
			objects.TryGetValue(Marshal.ReadInt32(LuaDLL.lua_touserdata(L, idx)), out slot);
			return slot == null ? null : slot.obj;
		}

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		static int Collect(IntPtr L)
		{
			int h = Marshal.ReadInt32(LuaDLL.lua_touserdata(L, 1));
			Slot slot;
			if (objects.TryGetValue(h, out slot) && --slot.count == 0)
			{
				objects.Remove(h);
				handles.Remove(slot.obj);
			}
			return 0;
		}

		/// <summary>
		/// Loads a chunk and runs it, giving back its results.
		/// </summary>
		internal object[] DoBuffer(byte[] code, string name)
		{
			int top = LuaDLL.lua_gettop(L);
			if (LuaDLL.luaL_loadbuffer(L, code, (UIntPtr)code.Length, name) != 0)
			{
				string msg = LuaDLL.lua_tostring(L, -1);
				LuaDLL.lua_settop(L, top);
				throw new LuaScriptException(msg);
			}
			return PCall(0, top);
		}

		/// <summary>
		/// Calls the function below the nargs arguments on top of the stack; the stack is back at oldTop
		/// afterwards. A Lua error becomes a LuaScriptException.
		/// </summary>
		internal object[] PCall(int nargs, int oldTop)
		{
			if (LuaDLL.lua_pcall(L, nargs, LuaDLL.LUA_MULTRET, 0) != 0)
			{
				string msg = LuaDLL.lua_tostring(L, -1);
				LuaDLL.lua_settop(L, oldTop);
				throw new LuaScriptException(msg);
			}
			int top = LuaDLL.lua_gettop(L);
			object[] results = new object[top - oldTop];
			for (int i = 0; i < results.Length; i++)
			{
				results[i] = LuaScriptMgr.GetVarObject(L, oldTop + 1 + i);
			}
			LuaDLL.lua_settop(L, oldTop);
			return results;
		}

		object[] CallRef(string helper, params object[] args)
		{
			int top = LuaDLL.lua_gettop(L);
			LuaDLL.lua_getfield(L, LuaDLL.LUA_REGISTRYINDEX, helper);
			foreach (object a in args)
			{
				LuaScriptMgr.PushVarObject(L, a);
			}
			return PCall(args.Length, top);
		}

		internal object getObject(int reference, string field)
		{
			return getObject(reference, (object)field);
		}

		internal object getObject(int reference, object field)
		{
			return CallRef("ulua.getfield", new LuaTable(reference, this), field)[0];
		}

		internal void setObject(int reference, string field, object val)
		{
			setObject(reference, (object)field, val);
		}

		internal void setObject(int reference, object field, object val)
		{
			CallRef("ulua.setfield", new LuaTable(reference, this), field, val);
		}

		internal object[] callFunction(object function, object[] args)
		{
			int top = LuaDLL.lua_gettop(L);
			LuaScriptMgr.PushVarObject(L, function);
			foreach (object a in args)
			{
				LuaScriptMgr.PushVarObject(L, a);
			}
			return PCall(args.Length, top);
		}
	}
}
