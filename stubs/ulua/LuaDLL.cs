// Stands in for ulua's LuaInterface.LuaDLL and its small companions (LuaTypes, LuaCSFunction,
// MonoPInvokeCallbackAttribute, LuaScriptException): the Lua 5.1 C API over Debian's C build of
// Lua 5.1 (liblua5.1.so.0), with the 5.1 macros written in C#.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
	public enum LuaTypes
	{
		LUA_TNONE = -1,
		LUA_TNIL = 0,
		LUA_TBOOLEAN = 1,
		LUA_TLIGHTUSERDATA = 2,
		LUA_TNUMBER = 3,
		LUA_TSTRING = 4,
		LUA_TTABLE = 5,
		LUA_TFUNCTION = 6,
		LUA_TUSERDATA = 7,
		LUA_TTHREAD = 8,
	}

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int LuaCSFunction(IntPtr luaState);

	/// <summary>
	/// Marks a method that native code calls back (needed by AOT compilers; nothing here reads it).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}

	/// <summary>
	/// A Lua error: thrown by luaL_error inside a wrap, and by script runs and calls that fail.
	/// </summary>
	public class LuaScriptException : Exception
	{
		public LuaScriptException(string message) : base(message)
		{
		}
	}

	public static class LuaDLL
	{
		const string LIB = "liblua5.1.so.0";

		public const int LUA_REGISTRYINDEX = -10000;
		public const int LUA_GLOBALSINDEX = -10002;
		public const int LUA_MULTRET = -1;
		public const int LUA_GCCOLLECT = 2;

		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr luaL_newstate();
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void luaL_openlibs(IntPtr L);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_close(IntPtr L);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_gettop(IntPtr L);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_settop(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushvalue(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_insert(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern LuaTypes lua_type(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_isnumber(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern double lua_tonumber(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_toboolean(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern UIntPtr lua_objlen(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_touserdata(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushnil(IntPtr L);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushnumber(IntPtr L, double n);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		static extern void lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushcclosure(IntPtr L, LuaCSFunction fn, int n);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_pushboolean(IntPtr L, int b);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_rawget(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_rawgeti(IntPtr L, int idx, int n);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_createtable(IntPtr L, int narr, int nrec);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr lua_newuserdata(IntPtr L, UIntPtr size);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_getfield(IntPtr L, int idx, string k);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_setfield(IntPtr L, int idx, string k);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_rawset(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_rawseti(IntPtr L, int idx, int n);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_setmetatable(IntPtr L, int idx);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern void lua_call(IntPtr L, int nargs, int nresults);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern int lua_gc(IntPtr L, int what, int data);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern int luaL_loadbuffer(IntPtr L, byte[] buff, UIntPtr sz, string name);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern int luaL_ref(IntPtr L, int t);
		[DllImport(LIB, CallingConvention = CallingConvention.Cdecl)]
		public static extern int luaL_newmetatable(IntPtr L, string tname);

		// Lua 5.1 macros
		public static void lua_pop(IntPtr L, int n) { lua_settop(L, -n - 1); }
		public static void lua_newtable(IntPtr L) { lua_createtable(L, 0, 0); }
		public static int lua_upvalueindex(int i) { return LUA_GLOBALSINDEX - i; }
		public static void lua_getref(IntPtr L, int reference) { lua_rawgeti(L, LUA_REGISTRYINDEX, reference); }
		public static int lua_ref(IntPtr L) { return luaL_ref(L, LUA_REGISTRYINDEX); }
		public static void luaL_getmetatable(IntPtr L, string name) { lua_getfield(L, LUA_REGISTRYINDEX, name); }

		public static void lua_pushstring(IntPtr L, string s)
		{
			// A null string makes GetBytes throw ArgumentNullException here, unlike the C
			// lua_pushstring, which pushes nil for a NULL pointer.
			byte[] b = Encoding.UTF8.GetBytes(s);
			lua_pushlstring(L, b, (UIntPtr)b.Length);
		}

		public static string lua_tostring(IntPtr L, int idx)
		{
			UIntPtr len;
			IntPtr p = lua_tolstring(L, idx, out len);
			return p == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(p, (int)len);
		}

		/// <summary>
		/// Does not return: throws a LuaScriptException, which the bridge around every wrap turns into
		/// a Lua error (no longjmp crosses C# frames).
		/// </summary>
		public static int luaL_error(IntPtr L, string message)
		{
			throw new LuaScriptException(message);
		}
	}
}
