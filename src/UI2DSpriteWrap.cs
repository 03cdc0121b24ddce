/// <summary>
/// Exposes UI2DSprite to Lua scripts by pairing Lua-visible names with static callbacks that read
/// arguments from the Lua stack, call into the sprite and push results back. Register passes the
/// method table and the property table to LuaScriptMgr.RegisterLib, giving UIBasicSprite as the
/// base type, so the class is tied to its parent's registration. Each property getter and setter
/// takes its target from stack slot 1. When that slot holds no sprite, it raises a Lua error whose
/// message depends on whether a plain table was passed. Every callback returns the count of values
/// it left on the stack for Lua.
/// </summary>
public class UI2DSpriteWrap
{
	/// <summary>
	/// Method table mapping each Lua-side name to its callback; "New" constructs a sprite, and
	/// "__eq" serves as the equality metamethod so Lua's == compares the wrapped objects.
	/// </summary>
	public static LuaMethod[] regs = new LuaMethod[]
	{
		new LuaMethod("MakePixelPerfect", new LuaInterface.LuaCSFunction(MakePixelPerfect)),
		new LuaMethod("OnFill", new LuaInterface.LuaCSFunction(OnFill)),
		new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateUI2DSprite)),
		new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)),
		new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq)),
	};

	/// <summary>
	/// Property table: an entry with a null setter, such as mainTexture, premultipliedAlpha or
	/// drawingDimensions, can be read but not assigned from Lua.
	/// </summary>
	static LuaField[] fields = new LuaField[]
	{
		new LuaField("nextSprite", new LuaInterface.LuaCSFunction(get_nextSprite), new LuaInterface.LuaCSFunction(set_nextSprite)),
		new LuaField("sprite2D", new LuaInterface.LuaCSFunction(get_sprite2D), new LuaInterface.LuaCSFunction(set_sprite2D)),
		new LuaField("material", new LuaInterface.LuaCSFunction(get_material), new LuaInterface.LuaCSFunction(set_material)),
		new LuaField("shader", new LuaInterface.LuaCSFunction(get_shader), new LuaInterface.LuaCSFunction(set_shader)),
		new LuaField("mainTexture", new LuaInterface.LuaCSFunction(get_mainTexture), null),
		new LuaField("premultipliedAlpha", new LuaInterface.LuaCSFunction(get_premultipliedAlpha), null),
		new LuaField("drawingDimensions", new LuaInterface.LuaCSFunction(get_drawingDimensions), null),
		new LuaField("border", new LuaInterface.LuaCSFunction(get_border), new LuaInterface.LuaCSFunction(set_border)),
	};

	/// <summary>
	/// Constructor bound to "New"; the MonoPInvokeCallback attribute lets this static method be
	/// handed to native Lua as a callback under ahead-of-time compilation.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUI2DSprite(System.IntPtr L)
	{
		// lua_gettop gives the number of arguments passed, so a call like UI2DSprite.New() sees 0
		// here.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			UI2DSprite obj = new UI2DSprite();
			LuaScriptMgr.Push(L, obj);
			return 1;
		}
		else
		{
			// Any argument at all, for example New(1) with a count of 1, lands here because no
			// overload takes parameters.
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: UI2DSprite.New");
		}

		return 0;
	}

	/// <summary>
	/// Pushes the System.Type itself so scripts can pass the class wherever a type is expected.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, typeof(UI2DSprite));
		return 1;
	}

	public static void Register(System.IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "UI2DSprite", typeof(UI2DSprite), regs, fields, typeof(UIBasicSprite));
	}

	/// <summary>
	/// Pattern shared by every getter below: slot 1 holds the object being indexed. The cast throws
	/// InvalidCastException if slot 1 maps to some other non-null .NET object, so only null reaches
	/// the error branch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_nextSprite(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			// A table in slot 1 means the lookup came from a Lua table rather than a wrapped
			// sprite, so the member is reported as unknown instead of as an index on nil.
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name nextSprite");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index nextSprite on a nil value");
			}
		}

		// One value is pushed, hence the return of 1.
		LuaScriptMgr.Push(L, obj.nextSprite);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_sprite2D(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name sprite2D");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index sprite2D on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.sprite2D);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_material(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name material");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index material on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.material);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_shader(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name shader");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index shader on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.shader);
		return 1;
	}

	/// <summary>
	/// This property has only a getter, registered with a null setter in the fields table.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_mainTexture(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name mainTexture");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index mainTexture on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.mainTexture);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_premultipliedAlpha(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name premultipliedAlpha");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index premultipliedAlpha on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.premultipliedAlpha);
		return 1;
	}

	/// <summary>
	/// Same pattern; the sprite's current drawingDimensions value is pushed, and no setter exists
	/// for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_drawingDimensions(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name drawingDimensions");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index drawingDimensions on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.drawingDimensions);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_border(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name border");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index border on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.border);
		return 1;
	}

	/// <summary>
	/// Pattern shared by every setter below: the object in slot 1 is checked as in the getters,
	/// then the new value is read from slot 3 and slot 2 is not read.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_nextSprite(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name nextSprite");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index nextSprite on a nil value");
			}
		}

		// Converts slot 3 to a Sprite and assigns it; returns 0 because nothing is pushed back.
		obj.nextSprite = LuaScriptMgr.GetNetObject<UnityEngine.Sprite>(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_sprite2D(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name sprite2D");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index sprite2D on a nil value");
			}
		}

		// Same as nextSprite: slot 3 is converted to a Sprite before assignment.
		obj.sprite2D = LuaScriptMgr.GetNetObject<UnityEngine.Sprite>(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_material(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name material");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index material on a nil value");
			}
		}

		obj.material = LuaScriptMgr.GetNetObject<UnityEngine.Material>(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_shader(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name shader");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index shader on a nil value");
			}
		}

		// Differs from the material setter only in converting slot 3 to a Shader.
		obj.shader = LuaScriptMgr.GetNetObject<UnityEngine.Shader>(L, 3);
		return 0;
	}

	/// <summary>
	/// The border setter reads its value with GetVector4, so Lua must supply something LuaScriptMgr
	/// can turn into a Vector4 rather than a plain .NET object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_border(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UI2DSprite obj = (UI2DSprite)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name border");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index border on a nil value");
			}
		}

		obj.border = LuaScriptMgr.GetVector4(L, 3);
		return 0;
	}

	/// <summary>
	/// Called with method syntax, for example sprite:MakePixelPerfect(), which puts the sprite in
	/// slot 1 and makes the argument count exactly 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int MakePixelPerfect(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Unlike the property callbacks, this path has no table-versus-nil message and goes
		// straight to the conversion.
		UI2DSprite obj = LuaScriptMgr.GetNetObject<UI2DSprite>(L, 1);
		obj.MakePixelPerfect();
		return 0;
	}

	/// <summary>
	/// Forwards three BetterList buffers to the sprite's OnFill; arguments are read by position,
	/// with the sprite first and lists of Vector3, Vector2 and Color32 in slots 2 to 4.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnFill(System.IntPtr L)
	{
		// Exactly four arguments are required: a call like sprite:OnFill(verts, uvs, cols)
		// supplies the sprite plus three lists.
		LuaScriptMgr.CheckArgsCount(L, 4);
		UI2DSprite obj = LuaScriptMgr.GetNetObject<UI2DSprite>(L, 1);
		BetterList<UnityEngine.Vector3> arg0 = LuaScriptMgr.GetNetObject<BetterList<UnityEngine.Vector3>>(L, 2);
		BetterList<UnityEngine.Vector2> arg1 = LuaScriptMgr.GetNetObject<BetterList<UnityEngine.Vector2>>(L, 3);
		BetterList<UnityEngine.Color32> arg2 = LuaScriptMgr.GetNetObject<BetterList<UnityEngine.Color32>>(L, 4);
		obj.OnFill(arg0,arg1,arg2);
		return 0;
	}

	/// <summary>
	/// Equality metamethod: both operands are converted to UnityEngine.Object before they are
	/// compared.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast yields null for any value that is not a UnityEngine.Object, so two such
		// values both become null and compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetVarObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetVarObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's overloaded ==, which compares the underlying engine objects
		// and treats a destroyed object as equal to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
