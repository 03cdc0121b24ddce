// Stands in for ulua's LuaScriptMgr, LuaMethod and LuaField (global namespace): the game's Lua host.
// It owns one LuaState, registers the wraps through the project's LuaBinder, runs scripts from the
// game's script store (the native plug-in's script reads, DllApi.getFileDataFromScript) and moves
// values between the Lua stack and C#. Numbers, strings and booleans cross as themselves; arrays,
// Vector2/3/4 ({x,y,z,w}), Color ({r,g,b,a}) and Rect ({x,y,width,height}) as plain tables; any
// other C# object as a userdata handle whose metatable is its registered class (or its nearest
// registered base). Getters are called as get(obj), setters as set(obj, key, value).
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public struct LuaMethod
{
	public string name;
	public LuaCSFunction func;

	public LuaMethod(string str, LuaCSFunction f)
	{
		name = str;
		func = f;
	}
}

public struct LuaField
{
	public string name;
	public LuaCSFunction getter;
	public LuaCSFunction setter;

	public LuaField(string str, LuaCSFunction g, LuaCSFunction s)
	{
		name = str;
		getter = g;
		setter = s;
	}
}

public class LuaScriptMgr
{
	public static LuaScriptMgr Instance { get; private set; }

	static readonly string[] typeNames = { "nil", "boolean", "lightuserdata", "number", "string", "table", "function", "userdata", "thread" };

	LuaState lua;
	HashSet<string> fileList = new HashSet<string>();

	public LuaScriptMgr()
	{
		Instance = this;
		lua = new LuaState();
		IntPtr L = lua.L;
		// The project's binder (src/LuaBinder.cs) registers the wraps.
		LuaBinder.Bind(L);
	}

	/// <summary>
	/// The frame hooks call no Lua: the scripts drive themselves through the game's callbacks.
	/// </summary>
	public void Start()
	{
	}

	public void Update()
	{
	}

	public void LateUpate()
	{
	}

	public void FixedUpdate()
	{
	}

	public void Destroy()
	{
		lua.Close();
		fileList.Clear();
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void LuaGC()
	{
		LuaDLL.lua_gc(lua.L, LuaDLL.LUA_GCCOLLECT, 0);
	}

	/// <summary>
	/// Runs a script from the script store, once per manager; a missing script is logged and gives
	/// null. A Lua error in the script is thrown as a LuaScriptException.
	/// </summary>
	public object[] DoFile(string fileName)
	{
		if (fileList.Contains(fileName))
		{
			return null;
		}
		byte[] code = ReadScript(fileName);
		if (code == null)
		{
			Debug.LogError("Lua script not found: " + fileName);
			return null;
		}
		fileList.Add(fileName);
		return lua.DoBuffer(code, "@" + fileName);
	}

	/// <summary>
	/// Calls a global Lua function; a missing one is logged and gives null. Results come back as
	/// double, bool, string, the C# object behind a userdata, LuaTable or LuaFunction.
	/// </summary>
	public object[] CallLuaFunction(string name, params object[] args)
	{
		IntPtr L = lua.L;
		int top = LuaDLL.lua_gettop(L);
		LuaDLL.lua_pushvalue(L, LuaDLL.LUA_GLOBALSINDEX);
		LuaDLL.lua_pushstring(L, name);
		LuaDLL.lua_rawget(L, -2);
		if (LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TFUNCTION)
		{
			LuaDLL.lua_settop(L, top);
			Debug.LogError("Lua function not found: " + name);
			return null;
		}
		LuaDLL.lua_insert(L, -2);
		LuaDLL.lua_pop(L, 1);
		foreach (object a in args)
		{
			PushVarObject(L, a);
		}
		return lua.PCall(args.Length, top);
	}

	static byte[] ReadScript(string name)
	{
		int size = DllApi.getFileSizeFromScript(name);
		if (size < 0)
		{
			return null;
		}
		byte[] data = new byte[size];
		if (size > 0 && !DllApi.getFileDataFromScript(name, data, size, ref size))
		{
			return null;
		}
		return data;
	}

	/// <summary>
	/// A global table (dotted names give nested tables) holding the functions.
	/// </summary>
	public static void RegisterLib(IntPtr L, string libName, LuaMethod[] regs)
	{
		LuaDLL.lua_newtable(L);
		SetGlobal(L, libName);
		AddFunctions(L, regs);
		LuaDLL.lua_pop(L, 1);
	}

	/// <summary>
	/// The global class table of t, which is also the metatable of t's objects: its methods, and its
	/// fields read through getters and written through setters (a null setter: read-only), looked up
	/// after those of t and before those of baseType.
	/// </summary>
	public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
	{
		LuaDLL.luaL_newmetatable(L, t.AssemblyQualifiedName);
		SetGlobal(L, libName);
		AddFunctions(L, regs);
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_newtable(L);
		foreach (LuaField f in fields)
		{
			LuaDLL.lua_pushstring(L, f.name);
			LuaState.PushFunction(L, f.getter);
			LuaDLL.lua_rawset(L, -4);
			if (f.setter != null)
			{
				LuaDLL.lua_pushstring(L, f.name);
				LuaState.PushFunction(L, f.setter);
				LuaDLL.lua_rawset(L, -3);
			}
		}
		LuaState.SetClass(L, baseType);
		LuaDLL.lua_pop(L, 1);
	}

	static void AddFunctions(IntPtr L, LuaMethod[] regs)
	{
		foreach (LuaMethod m in regs)
		{
			LuaDLL.lua_pushstring(L, m.name);
			LuaState.PushFunction(L, m.func);
			LuaDLL.lua_rawset(L, -3);
		}
	}

	/// <summary>
	/// Sets the global at path (a.b.c) to the value on top of the stack, which stays there.
	/// </summary>
	static void SetGlobal(IntPtr L, string path)
	{
		string[] parts = path.Split('.');
		LuaDLL.lua_pushvalue(L, LuaDLL.LUA_GLOBALSINDEX);
		for (int i = 0; i < parts.Length - 1; i++)
		{
			LuaDLL.lua_pushstring(L, parts[i]);
			LuaDLL.lua_rawget(L, -2);
			if (LuaDLL.lua_type(L, -1) != LuaTypes.LUA_TTABLE)
			{
				LuaDLL.lua_pop(L, 1);
				LuaDLL.lua_newtable(L);
				LuaDLL.lua_pushstring(L, parts[i]);
				LuaDLL.lua_pushvalue(L, -2);
				LuaDLL.lua_rawset(L, -4);
			}
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_pop(L, 1);
		}
		LuaDLL.lua_pushstring(L, parts[parts.Length - 1]);
		LuaDLL.lua_pushvalue(L, -3);
		LuaDLL.lua_rawset(L, -3);
		LuaDLL.lua_pop(L, 1);
	}

	public static void Push(IntPtr L, bool b)
	{
		LuaDLL.lua_pushboolean(L, b ? 1 : 0);
	}

	public static void Push(IntPtr L, int n)
	{
		LuaDLL.lua_pushnumber(L, n);
	}

	public static void Push(IntPtr L, float n)
	{
		LuaDLL.lua_pushnumber(L, n);
	}

	public static void Push(IntPtr L, string s)
	{
		if (s == null)
		{
			LuaDLL.lua_pushnil(L);
		}
		else
		{
			LuaDLL.lua_pushstring(L, s);
		}
	}

	public static void Push(IntPtr L, Type t)
	{
		PushObject(L, t);
	}

	/// <summary>
	/// A destroyed object goes to Lua as nil.
	/// </summary>
	public static void Push(IntPtr L, UnityEngine.Object o)
	{
		if (o == null)
		{
			LuaDLL.lua_pushnil(L);
		}
		else
		{
			LuaState.PushObject(L, o);
		}
	}

	public static void Push(IntPtr L, Vector2 v)
	{
		PushTable(L, new[] { "x", "y" }, v.x, v.y);
	}

	public static void Push(IntPtr L, Vector4 v)
	{
		PushTable(L, new[] { "x", "y", "z", "w" }, v.x, v.y, v.z, v.w);
	}

	static void PushTable(IntPtr L, string[] keys, params float[] values)
	{
		LuaDLL.lua_createtable(L, 0, keys.Length);
		for (int i = 0; i < keys.Length; i++)
		{
			LuaDLL.lua_pushstring(L, keys[i]);
			LuaDLL.lua_pushnumber(L, values[i]);
			LuaDLL.lua_rawset(L, -3);
		}
	}

	public static void PushObject(IntPtr L, object o)
	{
		if (o == null)
		{
			LuaDLL.lua_pushnil(L);
		}
		else
		{
			LuaState.PushObject(L, o);
		}
	}

	public static void PushArray(IntPtr L, Array a)
	{
		if (a == null)
		{
			LuaDLL.lua_pushnil(L);
			return;
		}
		LuaDLL.lua_createtable(L, a.Length, 0);
		for (int i = 0; i < a.Length; i++)
		{
			PushVarObject(L, a.GetValue(i));
			LuaDLL.lua_rawseti(L, -2, i + 1);
		}
	}

	public static void PushValue(IntPtr L, object o)
	{
		PushVarObject(L, o);
	}

	public static void PushVarObject(IntPtr L, object o)
	{
		if (o == null)
		{
			LuaDLL.lua_pushnil(L);
		}
		else if (o is bool)
		{
			Push(L, (bool)o);
		}
		else if (o is string)
		{
			LuaDLL.lua_pushstring(L, (string)o);
		}
		else if (o is Enum)
		{
			LuaDLL.lua_pushnumber(L, Convert.ToInt64(o));
		}
		else if (o.GetType().IsPrimitive)
		{
			LuaDLL.lua_pushnumber(L, Convert.ToDouble(o));
		}
		else if (o is Vector2)
		{
			Push(L, (Vector2)o);
		}
		else if (o is Vector3)
		{
			Vector3 v = (Vector3)o;
			PushTable(L, new[] { "x", "y", "z" }, v.x, v.y, v.z);
		}
		else if (o is Vector4)
		{
			Push(L, (Vector4)o);
		}
		else if (o is Color)
		{
			Color c = (Color)o;
			PushTable(L, new[] { "r", "g", "b", "a" }, c.r, c.g, c.b, c.a);
		}
		else if (o is Rect)
		{
			Rect r = (Rect)o;
			PushTable(L, new[] { "x", "y", "width", "height" }, r.x, r.y, r.width, r.height);
		}
		else if (o is LuaBase)
		{
			LuaDLL.lua_getref(L, ((LuaBase)o)._Reference);
		}
		else if (o is Array)
		{
			PushArray(L, (Array)o);
		}
		else if (o is UnityEngine.Object)
		{
			Push(L, (UnityEngine.Object)o);
		}
		else
		{
			LuaState.PushObject(L, o);
		}
	}

	public static void CheckArgsCount(IntPtr L, int count)
	{
		int n = LuaDLL.lua_gettop(L);
		if (n != count)
		{
			LuaDLL.luaL_error(L, string.Format("wrong number of arguments: {0} expected, got {1}", count, n));
		}
	}

	public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
	{
		for (int i = 0; i < types.Length; i++)
		{
			if (!CheckType(L, begin + i, types[i]))
			{
				return false;
			}
		}
		return true;
	}

	static bool CheckType(IntPtr L, int idx, Type t)
	{
		switch (LuaDLL.lua_type(L, idx))
		{
			case LuaTypes.LUA_TNIL:
				return !t.IsValueType;
			case LuaTypes.LUA_TNUMBER:
				return t.IsEnum || (t.IsPrimitive && t != typeof(bool));
			case LuaTypes.LUA_TSTRING:
				return t == typeof(string);
			case LuaTypes.LUA_TBOOLEAN:
				return t == typeof(bool);
			case LuaTypes.LUA_TTABLE:
				return t.IsArray || t == typeof(LuaTable) || IsTableValue(t);
			case LuaTypes.LUA_TFUNCTION:
				return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
			case LuaTypes.LUA_TUSERDATA:
				return t.IsInstanceOfType(LuaState.ToObject(L, idx));
		}
		return false;
	}

	static bool IsTableValue(Type t)
	{
		return t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color) || t == typeof(Rect);
	}

	static object TypeError(IntPtr L, int idx, string expected)
	{
		LuaTypes lt = LuaDLL.lua_type(L, idx);
		string got = lt == LuaTypes.LUA_TNONE ? "no value" : typeNames[(int)lt];
		if (lt == LuaTypes.LUA_TUSERDATA && LuaState.ToObject(L, idx) != null)
		{
			got = LuaState.ToObject(L, idx).GetType().Name;
		}
		return LuaDLL.luaL_error(L, string.Format("bad argument #{0} ({1} expected, got {2})", idx, expected, got));
	}

	public static double GetNumber(IntPtr L, int idx)
	{
		if (LuaDLL.lua_isnumber(L, idx) == 0)
		{
			TypeError(L, idx, "number");
		}
		return LuaDLL.lua_tonumber(L, idx);
	}

	public static bool GetBoolean(IntPtr L, int idx)
	{
		if (LuaDLL.lua_type(L, idx) != LuaTypes.LUA_TBOOLEAN)
		{
			TypeError(L, idx, "boolean");
		}
		return LuaDLL.lua_toboolean(L, idx) != 0;
	}

	/// <summary>
	/// nil gives null; numbers, booleans and objects are converted to their text.
	/// </summary>
	public static string GetLuaString(IntPtr L, int idx)
	{
		switch (LuaDLL.lua_type(L, idx))
		{
			case LuaTypes.LUA_TSTRING:
				return LuaDLL.lua_tostring(L, idx);
			case LuaTypes.LUA_TNUMBER:
				LuaDLL.lua_pushvalue(L, idx);
				string s = LuaDLL.lua_tostring(L, -1);
				LuaDLL.lua_pop(L, 1);
				return s;
			case LuaTypes.LUA_TBOOLEAN:
				return (LuaDLL.lua_toboolean(L, idx) != 0).ToString();
			case LuaTypes.LUA_TUSERDATA:
				object o = LuaState.ToObject(L, idx);
				return o == null ? null : o.ToString();
		}
		return null;
	}

	public static string GetString(IntPtr L, int idx)
	{
		string s = GetLuaString(L, idx);
		if (s == null)
		{
			TypeError(L, idx, "string");
		}
		return s;
	}

	public static object GetLuaObject(IntPtr L, int idx)
	{
		return LuaState.ToObject(L, idx);
	}

	public static object GetVarObject(IntPtr L, int idx)
	{
		switch (LuaDLL.lua_type(L, idx))
		{
			case LuaTypes.LUA_TNUMBER:
				return LuaDLL.lua_tonumber(L, idx);
			case LuaTypes.LUA_TSTRING:
				return LuaDLL.lua_tostring(L, idx);
			case LuaTypes.LUA_TBOOLEAN:
				return LuaDLL.lua_toboolean(L, idx) != 0;
			case LuaTypes.LUA_TUSERDATA:
				return LuaState.ToObject(L, idx);
			case LuaTypes.LUA_TTABLE:
				LuaDLL.lua_pushvalue(L, idx);
				return new LuaTable(LuaDLL.lua_ref(L), LuaState.Of(L));
			case LuaTypes.LUA_TFUNCTION:
				LuaDLL.lua_pushvalue(L, idx);
				return new LuaFunction(LuaDLL.lua_ref(L), LuaState.Of(L));
		}
		return null;
	}

	public static T GetNetObject<T>(IntPtr L, int idx)
	{
		return (T)ToType(L, idx, typeof(T));
	}

	public static string[] GetArrayString(IntPtr L, int idx)
	{
		return (string[])ToType(L, idx, typeof(string[]));
	}

	public static T[] GetArrayNumber<T>(IntPtr L, int idx)
	{
		return (T[])ToType(L, idx, typeof(T[]));
	}

	public static T[] GetArrayObject<T>(IntPtr L, int idx)
	{
		return (T[])ToType(L, idx, typeof(T[]));
	}

	public static Vector2 GetVector2(IntPtr L, int idx)
	{
		return (Vector2)ToType(L, idx, typeof(Vector2));
	}

	public static Vector4 GetVector4(IntPtr L, int idx)
	{
		return (Vector4)ToType(L, idx, typeof(Vector4));
	}

	public static Color GetColor(IntPtr L, int idx)
	{
		return (Color)ToType(L, idx, typeof(Color));
	}

	/// <summary>
	/// The Lua value at idx as a t, or a Lua error: nil is null (an error for value types), numbers
	/// convert to numeric and enum types, tables to arrays and the table-shaped values, a function to
	/// an Action&lt;int&gt;, a userdata to its object if it is a t.
	/// </summary>
	static object ToType(IntPtr L, int idx, Type t)
	{
		switch (LuaDLL.lua_type(L, idx))
		{
			case LuaTypes.LUA_TNIL:
			case LuaTypes.LUA_TNONE:
				if (!t.IsValueType)
				{
					return null;
				}
				break;
			case LuaTypes.LUA_TNUMBER:
				if (t.IsEnum)
				{
					return Enum.ToObject(t, (long)LuaDLL.lua_tonumber(L, idx));
				}
				if (t.IsPrimitive && t != typeof(bool))
				{
					return Convert.ChangeType(LuaDLL.lua_tonumber(L, idx), t);
				}
				break;
			case LuaTypes.LUA_TSTRING:
				if (t == typeof(string))
				{
					return LuaDLL.lua_tostring(L, idx);
				}
				break;
			case LuaTypes.LUA_TBOOLEAN:
				if (t == typeof(bool))
				{
					return LuaDLL.lua_toboolean(L, idx) != 0;
				}
				break;
			case LuaTypes.LUA_TTABLE:
				if (t.IsArray)
				{
					return ToArray(L, idx, t.GetElementType());
				}
				if (t == typeof(LuaTable))
				{
					return GetVarObject(L, idx);
				}
				if (t == typeof(Vector2))
				{
					return new Vector2(Field(L, idx, "x"), Field(L, idx, "y"));
				}
				if (t == typeof(Vector3))
				{
					return new Vector3(Field(L, idx, "x"), Field(L, idx, "y"), Field(L, idx, "z"));
				}
				if (t == typeof(Vector4))
				{
					return new Vector4(Field(L, idx, "x"), Field(L, idx, "y"), Field(L, idx, "z"), Field(L, idx, "w"));
				}
				if (t == typeof(Color))
				{
					return new Color(Field(L, idx, "r"), Field(L, idx, "g"), Field(L, idx, "b"), Field(L, idx, "a", 1));
				}
				if (t == typeof(Rect))
				{
					return new Rect(Field(L, idx, "x"), Field(L, idx, "y"), Field(L, idx, "width"), Field(L, idx, "height"));
				}
				break;
			case LuaTypes.LUA_TFUNCTION:
				if (t == typeof(LuaFunction))
				{
					return GetVarObject(L, idx);
				}
				if (t == typeof(Action<int>))
				{
					LuaFunction f = (LuaFunction)GetVarObject(L, idx);
					return new Action<int>(n => f.Call(n));
				}
				break;
			case LuaTypes.LUA_TUSERDATA:
				object o = LuaState.ToObject(L, idx);
				if (t.IsInstanceOfType(o))
				{
					return o;
				}
				break;
		}
		return TypeError(L, idx, t.Name);
	}

	static Array ToArray(IntPtr L, int idx, Type element)
	{
		if (idx < 0)
		{
			idx = LuaDLL.lua_gettop(L) + idx + 1;
		}
		Array a = Array.CreateInstance(element, (int)LuaDLL.lua_objlen(L, idx));
		for (int i = 0; i < a.Length; i++)
		{
			LuaDLL.lua_rawgeti(L, idx, i + 1);
			a.SetValue(ToType(L, -1, element), i);
			LuaDLL.lua_pop(L, 1);
		}
		return a;
	}

	static float Field(IntPtr L, int idx, string key, float missing = 0)
	{
		LuaDLL.lua_pushstring(L, key);
		LuaDLL.lua_rawget(L, idx < 0 ? idx - 1 : idx);
		float v = LuaDLL.lua_type(L, -1) == LuaTypes.LUA_TNIL ? missing : (float)LuaDLL.lua_tonumber(L, -1);
		LuaDLL.lua_pop(L, 1);
		return v;
	}
}
