/*
 * Exposes the static PathRender API and its line_render field to Lua scripts through LuaInterface.
 * Register passes the method table and the field table to LuaScriptMgr.RegisterLib under the name
 * "PathRender", with MonoBehaviour as the base type. Each callback reads its arguments from the
 * Lua stack by position, calls PathRender, and returns the number of values it pushed back to Lua.
 */
using System;
using LuaInterface;
using UnityEngine;

public class PathRenderWrap
{
	/// <summary>
	/// Maps each Lua-side name to its callback. "New" only raises an error, and "__eq" compares two
	/// values as Unity objects.
	/// </summary>
	public static LuaMethod[] regs = new LuaMethod[]
	{
		new LuaMethod("Release", Release),
		new LuaMethod("RemoveBezierPath", RemoveBezierPath),
		new LuaMethod("BuildBezierPath", BuildBezierPath),
		new LuaMethod("GetBezierPosition", GetBezierPosition),
		new LuaMethod("New", _CreatePathRender),
		new LuaMethod("GetClassType", GetClassType),
		new LuaMethod("__eq", Lua_Eq)
	};

	static LuaField[] fields = new LuaField[]
	{
		new LuaField("line_render", get_line_render, set_line_render)
	};

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePathRender(IntPtr L)
	{
		// luaL_error raises a Lua error, so scripts cannot construct a PathRender through this
		// binding.
		LuaDLL.luaL_error(L, "PathRender class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, typeof(PathRender));
		return 1;
	}

	public static void Register(IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "PathRender", typeof(PathRender), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_line_render(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		PathRender inst = (PathRender)obj;

		// When stack index 1 is not a PathRender, the error text depends on its Lua type: a table
		// is reported as an unknown member, and anything else as indexing nil.
		if (inst == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name line_render");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index line_render on a nil value");
			}
		}

		LuaScriptMgr.Push(L, inst.line_render);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_line_render(IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		PathRender inst = (PathRender)obj;

		if (inst == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name line_render");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index line_render on a nil value");
			}
		}

		// The new value is read from stack index 3, and this setter leaves index 2 unread.
		inst.line_render = LuaScriptMgr.GetNetObject<UnityEngine.LineRenderer>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Release(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		PathRender.Release();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveBezierPath(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		GameObject arg0 = LuaScriptMgr.GetNetObject<GameObject>(L, 1);
		PathRender.RemoveBezierPath(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BuildBezierPath(IntPtr L)
	{
		// Exactly seven arguments are required. The two floats and the int are narrowed from Lua
		// numbers, so passing 2.7 as the last argument gives 2.
		LuaScriptMgr.CheckArgsCount(L, 7);
		XPoint[] arg0 = LuaScriptMgr.GetArrayObject<XPoint>(L, 1);
		GameObject arg1 = LuaScriptMgr.GetNetObject<UnityEngine.GameObject>(L, 2);
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		string arg3 = LuaScriptMgr.GetLuaString(L, 4);
		float arg4 = (float)LuaScriptMgr.GetNumber(L, 5);
		float arg5 = (float)LuaScriptMgr.GetNumber(L, 6);
		int arg6 = (int)LuaScriptMgr.GetNumber(L, 7);
		PathRender.BuildBezierPath(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBezierPosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		XPoint[] arg0 = LuaScriptMgr.GetArrayObject<XPoint>(L, 1);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		var ret = PathRender.GetBezierPosition(arg0, arg1);
		// The result goes back to Lua as a single value.
		LuaScriptMgr.PushObject(L, ret);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The `as` cast turns any value that is not a Unity object into null, so two such values
		// compare equal. Unity's overloaded == is used for the comparison.
		UnityEngine.Object obj1 = LuaScriptMgr.GetVarObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetVarObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
