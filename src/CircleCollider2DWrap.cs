/// <summary>
/// Exposes UnityEngine.CircleCollider2D to Lua scripts through LuaScriptMgr. Register passes the
/// library name, the method table regs, the property table fields and Collider2D as the base type
/// to LuaScriptMgr.RegisterLib. Each callback takes the Lua state pointer, reads its arguments from
/// the Lua stack and returns how many results it pushed. The center and radius accessors take the
/// collider from stack slot 1 and raise a Lua error naming the member when it is null. The setters
/// read the new value from slot 3.
/// </summary>
public class CircleCollider2DWrap
{
	public CircleCollider2DWrap()
	{
	}

	/// <summary>
	/// Methods callable on the Lua-side class: a constructor, a type query and the equality
	/// metamethod that Lua uses for ==.
	/// </summary>
	public static LuaMethod[] regs = new LuaMethod[]
	{
		new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateCircleCollider2D)),
		new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
		new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))
	};

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateCircleCollider2D(System.IntPtr L)
	{
		// num is the argument count, and only a call with no arguments builds a collider. Any
		// other count raises a Lua error and returns 0 results.
		int num = LuaInterface.LuaDLL.lua_gettop(L);
		UnityEngine.CircleCollider2D obj;
		if (num == 0)
		{
			obj = new UnityEngine.CircleCollider2D();
			// The cast selects the UnityEngine.Object overload of Push.
			LuaScriptMgr.Push(L, (UnityEngine.Object)obj);
			return 1;
		}
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CircleCollider2D.New");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, typeof(UnityEngine.CircleCollider2D));
		return 1;
	}

	public static void Register(System.IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "UnityEngine.CircleCollider2D", typeof(UnityEngine.CircleCollider2D), regs, fields, typeof(UnityEngine.Collider2D));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_center(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CircleCollider2D circleCollider2D = (UnityEngine.CircleCollider2D)obj;
		if (circleCollider2D == null)
		{
			// A null collider gets one of two messages. A table in slot 1 is reported as an
			// unknown member name, and any other type is reported as indexing nil.
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name center");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index center on a nil value");
			}
		}
		LuaScriptMgr.Push(L, circleCollider2D.center);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_radius(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CircleCollider2D circleCollider2D = (UnityEngine.CircleCollider2D)obj;
		if (circleCollider2D == null)
		{
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name radius");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index radius on a nil value");
			}
		}
		LuaScriptMgr.Push(L, circleCollider2D.radius);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_center(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CircleCollider2D circleCollider2D = (UnityEngine.CircleCollider2D)obj;
		if (circleCollider2D == null)
		{
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name center");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index center on a nil value");
			}
		}
		// The value sits in slot 3, after the object in slot 1, and returning 0 pushes no results.
		circleCollider2D.center = LuaScriptMgr.GetVector2(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_radius(System.IntPtr L)
	{
		object obj = LuaScriptMgr.GetLuaObject(L, 1);
		UnityEngine.CircleCollider2D circleCollider2D = (UnityEngine.CircleCollider2D)obj;
		if (circleCollider2D == null)
		{
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name radius");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index radius on a nil value");
			}
		}
		// The number from the stack is cast to float to fit radius.
		circleCollider2D.radius = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts turn any value that is not a UnityEngine.Object into null, so two such
		// values compare equal. The == used here is UnityEngine.Object's operator.
		UnityEngine.Object obj = LuaScriptMgr.GetVarObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetVarObject(L, 2) as UnityEngine.Object;
		bool b = obj == obj2;
		LuaScriptMgr.Push(L, b);
		return 1;
	}

	/// <summary>
	/// Property table passed to RegisterLib, in which each entry pairs a getter with its setter.
	/// </summary>
	private static LuaField[] fields = new LuaField[]
	{
		new LuaField("center", new LuaInterface.LuaCSFunction(get_center), new LuaInterface.LuaCSFunction(set_center)),
		new LuaField("radius", new LuaInterface.LuaCSFunction(get_radius), new LuaInterface.LuaCSFunction(set_radius))
	};
}
