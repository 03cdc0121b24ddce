/*
 * Exposes the XNCustomSprite widget to Lua scripts through the LuaInterface bridge. Register
 * passes two tables to LuaScriptMgr.RegisterLib: regs maps Lua method names to static callbacks,
 * and fields maps property names to getter and setter callbacks. Each callback receives the raw
 * Lua state, reads its arguments by stack index, forwards them to the matching XNCustomSprite
 * member, and returns how many values it pushed back to Lua. Property accessors find the sprite in
 * stack slot 1, and setters read the new value from slot 3. Methods find the sprite in slot 1 and
 * read their own arguments from slot 2 onward.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

public class XNCustomSpriteWrap
{
	/// <summary>
	/// Method table seen by Lua; each entry pairs the name a script calls with the static callback
	/// that handles it. "New" reaches the constructor callback and "__eq" installs Lua_Eq as the
	/// equality metamethod, so == between wrapped values in Lua runs through Lua_Eq. A name added
	/// here must match a callback with the LuaCSFunction signature.
	/// </summary>
	public static LuaMethod[] regs = new LuaMethod[]
	{
		new LuaMethod("MakePixelPerfect", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.MakePixelPerfect)),
		new LuaMethod("Release", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.Release)),
		new LuaMethod("OnFill", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.OnFill)),
		new LuaMethod("SetSpriteDync", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.SetSpriteDync)),
		new LuaMethod("addFrameByConfig", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.addFrameByConfig)),
		new LuaMethod("addFrame", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.addFrame)),
		new LuaMethod("addCurveFrame", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.addCurveFrame)),
		new LuaMethod("removeFrame", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.removeFrame)),
		new LuaMethod("clearFrame", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.clearFrame)),
		new LuaMethod("Play", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.Play)),
		new LuaMethod("New", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap._CreateXNCustomSprite)),
		new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.GetClassType)),
		new LuaMethod("__eq", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.Lua_Eq))
	};

	/// <summary>
	/// Property table: each entry names a field and gives its getter and setter callbacks.
	/// premultipliedAlpha and drawingDimensions have a null setter, so Lua can read them but not
	/// assign them. Every other entry can be both read and written.
	/// </summary>
	private static LuaField[] fields = new LuaField[]
	{
		new LuaField("frameEvent", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_frameEvent), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_frameEvent)),
		new LuaField("currframekeyname", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_currframekeyname), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_currframekeyname)),
		new LuaField("frameSpeed", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_frameSpeed), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_frameSpeed)),
		new LuaField("cantPlay", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_cantPlay), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_cantPlay)),
		new LuaField("playAwake", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_playAwake), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_playAwake)),
		new LuaField("mat_label", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_mat_label), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_mat_label)),
		new LuaField("scale", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_scale), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_scale)),
		new LuaField("delay", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_delay), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_delay)),
		new LuaField("curr_delay", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_curr_delay), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_curr_delay)),
		new LuaField("useRealTime", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_useRealTime), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_useRealTime)),
		new LuaField("LoopTimes", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_LoopTimes), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_LoopTimes)),
		new LuaField("playOnce", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_playOnce), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_playOnce)),
		new LuaField("mainTexture", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_mainTexture), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_mainTexture)),
		new LuaField("material", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_material), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_material)),
		new LuaField("shader", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_shader), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_shader)),
		new LuaField("premultipliedAlpha", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_premultipliedAlpha), null),
		new LuaField("uvRect", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_uvRect), new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.set_uvRect)),
		new LuaField("drawingDimensions", new LuaInterface.LuaCSFunction(XNCustomSpriteWrap.get_drawingDimensions), null)
	};

	/// <summary>
	/// Backs XNCustomSprite.New. Only a call with no arguments builds an instance. A call with
	/// anything on the stack reports an error, so a script cannot pass initial values through New
	/// and must set fields after creation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateXNCustomSprite(IntPtr L)
	{
		// lua_gettop returns the number of values the caller passed. XNCustomSprite.New() gives 0,
		// and XNCustomSprite.New(5) gives 1, which takes the error branch.
		int count = LuaDLL.lua_gettop(L);
		int result;
		if (count == 0)
		{
			XNCustomSprite o = new XNCustomSprite();
			// The new object is pushed onto the Lua stack, and the 1 returned below tells Lua that
			// one result is waiting there.
			LuaScriptMgr.Push(L, o);
			result = 1;
		}
		else
		{
			// luaL_error raises a Lua error in the calling script. The 0 stored after it only
			// gives the method a value on every path.
			LuaDLL.luaL_error(L, "invalid arguments to method: XNCustomSprite.New");
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Pushes the System.Type of XNCustomSprite as a single result, so Lua code has a Type value
	/// for C# APIs that expect one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, typeof(XNCustomSprite));
		return 1;
	}

	/// <summary>
	/// Installs the class in the Lua state under the name XNCustomSprite, using the method and
	/// property tables above, with UIWidget passed as the parent type. Scripts can reach
	/// XNCustomSprite only after this has run on their Lua state.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaScriptMgr.RegisterLib(L, "XNCustomSprite", typeof(XNCustomSprite), XNCustomSpriteWrap.regs, XNCustomSpriteWrap.fields, typeof(UIWidget));
	}

	/// <summary>
	/// Getter for frameEvent, called by Lua with the indexed value in slot 1. If that slot does not
	/// resolve to a sprite, it raises one of two errors, chosen by the Lua type of the slot. The
	/// same check and error texts appear in every accessor below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_frameEvent(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		// A null sprite means slot 1 held nothing that maps to a C# object, such as nil or a plain
		// Lua table.
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			// A Lua table in slot 1 gets the "unknown member" text, since a table was indexed with
			// a name it lacks. Any other type, such as nil, gets the nil-index text.
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name frameEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index frameEvent on a nil value");
			}
			result = 0;
		}
		else
		{
			// frameEvent is an IFrameEvent reference and goes out through PushObject. The scalar
			// getters below use Push.
			LuaScriptMgr.PushObject(L, xncustomSprite.frameEvent);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for currframekeyname. It pushes the sprite's string value as one result after the
	/// same receiver check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_currframekeyname(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name currframekeyname");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index currframekeyname on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.currframekeyname);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for frameSpeed. The float field reaches Lua as an ordinary Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_frameSpeed(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name frameSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index frameSpeed on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.frameSpeed);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for cantPlay. The bool field reaches Lua as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cantPlay(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cantPlay");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cantPlay on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.cantPlay);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for playAwake, pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_playAwake(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name playAwake");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index playAwake on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.playAwake);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for mat_label, pushed as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mat_label(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mat_label");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mat_label on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.mat_label);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for scale. The float is pushed as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_scale(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name scale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index scale on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.scale);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for delay. The float is pushed as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_delay(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name delay");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index delay on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.delay);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for curr_delay. It pushes the sprite's current float value as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curr_delay(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curr_delay");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curr_delay on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.curr_delay);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for useRealTime, pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_useRealTime(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name useRealTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index useRealTime on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.useRealTime);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for LoopTimes. The int reaches Lua as a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LoopTimes(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LoopTimes");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LoopTimes on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.LoopTimes);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for playOnce, pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_playOnce(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name playOnce");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index playOnce on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.playOnce);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for mainTexture. It pushes the sprite's Texture reference as one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mainTexture(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mainTexture");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mainTexture on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.mainTexture);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for material. It pushes the sprite's Material as one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_material(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name material");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index material on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.material);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for shader. It pushes the sprite's Shader as one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_shader(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shader");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shader on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.shader);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for premultipliedAlpha, the first of two properties with no registered setter. An
	/// assignment from Lua has no callback to reach.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_premultipliedAlpha(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name premultipliedAlpha");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index premultipliedAlpha on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.premultipliedAlpha);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for uvRect. The Rect struct goes out through PushValue, while the other getters use
	/// Push or PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_uvRect(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name uvRect");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index uvRect on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.PushValue(L, xncustomSprite.uvRect);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Getter for drawingDimensions, the second read-only property. It pushes the sprite's value
	/// with Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_drawingDimensions(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name drawingDimensions");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index drawingDimensions on a nil value");
			}
			result = 0;
		}
		else
		{
			LuaScriptMgr.Push(L, xncustomSprite.drawingDimensions);
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Setter for frameEvent. An assignment in Lua arrives with the receiver in slot 1, the field
	/// name in slot 2 and the new value in slot 3, so slot 3 is read. Every setter below uses this
	/// layout. Returning 0 tells Lua that nothing was pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_frameEvent(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name frameEvent");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index frameEvent on a nil value");
			}
			result = 0;
		}
		else
		{
			// GetNetObject converts the slot-3 value to IFrameEvent before it is stored on the
			// sprite.
			xncustomSprite.frameEvent = LuaScriptMgr.GetNetObject<IFrameEvent>(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for currframekeyname. It stores the string read from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_currframekeyname(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name currframekeyname");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index currframekeyname on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.currframekeyname = LuaScriptMgr.GetString(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for frameSpeed. Lua numbers arrive as double and are narrowed to float, so 0.1 is
	/// stored as the nearest float value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_frameSpeed(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name frameSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index frameSpeed on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.frameSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for cantPlay. It stores the boolean read from slot 3 with GetBoolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cantPlay(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cantPlay");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cantPlay on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.cantPlay = LuaScriptMgr.GetBoolean(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for playAwake. It stores the boolean read from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_playAwake(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name playAwake");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index playAwake on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.playAwake = LuaScriptMgr.GetBoolean(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for mat_label. It stores the string read from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mat_label(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mat_label");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mat_label on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.mat_label = LuaScriptMgr.GetString(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for scale. The double from Lua is narrowed to float before it is stored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_scale(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name scale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index scale on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.scale = (float)LuaScriptMgr.GetNumber(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for delay. The double from Lua is narrowed to float before it is stored.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_delay(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name delay");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index delay on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.delay = (float)LuaScriptMgr.GetNumber(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for curr_delay. It follows the same narrowing from Lua number to float as delay.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curr_delay(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name curr_delay");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index curr_delay on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.curr_delay = (float)LuaScriptMgr.GetNumber(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for useRealTime. It stores the boolean read from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_useRealTime(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name useRealTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index useRealTime on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.useRealTime = LuaScriptMgr.GetBoolean(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for LoopTimes. The cast from double to int truncates toward zero, so 2.9 is stored as
	/// 2 and -1.5 as -1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LoopTimes(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name LoopTimes");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index LoopTimes on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.LoopTimes = (int)LuaScriptMgr.GetNumber(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for playOnce. It stores the boolean read from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_playOnce(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name playOnce");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index playOnce on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.playOnce = LuaScriptMgr.GetBoolean(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for mainTexture. Slot 3 is converted to a Texture with GetNetObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mainTexture(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name mainTexture");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index mainTexture on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.mainTexture = LuaScriptMgr.GetNetObject<Texture>(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for material. Slot 3 is converted to a Material with GetNetObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_material(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name material");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index material on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.material = LuaScriptMgr.GetNetObject<Material>(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for shader. Slot 3 is converted to a Shader with GetNetObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_shader(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name shader");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index shader on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.shader = LuaScriptMgr.GetNetObject<Shader>(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Setter for uvRect. Slot 3 is read with GetNetObject&lt;Rect&gt;, while the matching getter
	/// pushes with PushValue.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_uvRect(IntPtr L)
	{
		object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
		XNCustomSprite xncustomSprite = (XNCustomSprite)luaObject;
		int result;
		if (null == xncustomSprite)
		{
			LuaTypes luaTypes = LuaDLL.lua_type(L, 1);
			if (luaTypes == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name uvRect");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index uvRect on a nil value");
			}
			result = 0;
		}
		else
		{
			xncustomSprite.uvRect = LuaScriptMgr.GetNetObject<Rect>(L, 3);
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Forwards MakePixelPerfect. CheckArgsCount counts the receiver, so 1 means a call with only
	/// the sprite, as in sprite:MakePixelPerfect(). The count is enforced before any slot is read,
	/// and returning 0 means no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int MakePixelPerfect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
		netObject.MakePixelPerfect();
		return 0;
	}

	/// <summary>
	/// Forwards Release. It takes exactly one argument, the sprite itself, and returns no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Release(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
		netObject.Release();
		return 0;
	}

	/// <summary>
	/// Forwards OnFill. Four arguments are required: the sprite, then lists of Vector3, Vector2 and
	/// Color32 in slots 2 to 4. They are handed to the sprite in that same order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnFill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
		BetterList<Vector3> netObject2 = LuaScriptMgr.GetNetObject<BetterList<Vector3>>(L, 2);
		BetterList<Vector2> netObject3 = LuaScriptMgr.GetNetObject<BetterList<Vector2>>(L, 3);
		BetterList<Color32> netObject4 = LuaScriptMgr.GetNetObject<BetterList<Color32>>(L, 4);
		netObject.OnFill(netObject2, netObject3, netObject4);
		return 0;
	}

	/// <summary>
	/// Forwards SetSpriteDync. The count of 4 covers the sprite plus three strings from slots 2 to
	/// 4, passed on in stack order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSpriteDync(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		string luaString2 = LuaScriptMgr.GetLuaString(L, 3);
		string luaString3 = LuaScriptMgr.GetLuaString(L, 4);
		netObject.SetSpriteDync(luaString, luaString2, luaString3);
		return 0;
	}

	/// <summary>
	/// Forwards addFrameByConfig with the same argument layout as SetSpriteDync: the sprite
	/// followed by three strings.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addFrameByConfig(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		string luaString2 = LuaScriptMgr.GetLuaString(L, 3);
		string luaString3 = LuaScriptMgr.GetLuaString(L, 4);
		netObject.addFrameByConfig(luaString, luaString2, luaString3);
		return 0;
	}

	/// <summary>
	/// Forwards addFrame. Five arguments are required: the sprite, two strings, a List of Vector3
	/// and a List of Color, read from slots 1 to 5.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addFrame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		string luaString2 = LuaScriptMgr.GetLuaString(L, 3);
		List<Vector3> netObject2 = LuaScriptMgr.GetNetObject<List<Vector3>>(L, 4);
		List<Color> netObject3 = LuaScriptMgr.GetNetObject<List<Color>>(L, 5);
		netObject.addFrame(luaString, luaString2, netObject2, netObject3);
		return 0;
	}

	/// <summary>
	/// Forwards addCurveFrame to one of two sprite overloads. Both need eight arguments, and the
	/// type in slot 5 picks the overload. A count other than 8, or a type that fits neither
	/// pattern, ends in an error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addCurveFrame(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);
		int result;
		// First overload: slot 5 holds a C# List of Color. This check runs before the LuaTable
		// one, so a list object never reaches the single-colour branch.
		if (count == 8 && LuaScriptMgr.CheckTypes(L, 1, typeof(XNCustomSprite), typeof(string), typeof(string), typeof(XPoint[]), typeof(List<Color>), typeof(int), typeof(int), typeof(int)))
		{
			XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
			string framekey = LuaScriptMgr.GetString(L, 2);
			string tiles = LuaScriptMgr.GetString(L, 3);
			XPoint[] beziers = LuaScriptMgr.GetArrayObject<XPoint>(L, 4);
			List<Color> colors = LuaScriptMgr.GetNetObject<List<Color>>(L, 5);
			// The three trailing numbers are truncated to int. For example, length 10.6,
			// startwidth 2.2 and endwidth 4.9 reach the sprite as 10, 2 and 4.
			int length = (int)LuaScriptMgr.GetNumber(L, 6);
			int startwidth = (int)LuaScriptMgr.GetNumber(L, 7);
			int endwidth = (int)LuaScriptMgr.GetNumber(L, 8);
			netObject.addCurveFrame(framekey, tiles, beziers, colors, length, startwidth, endwidth);
			result = 0;
		}
		else if (count == 8 && LuaScriptMgr.CheckTypes(L, 1, typeof(XNCustomSprite), typeof(string), typeof(string), typeof(XPoint[]), typeof(LuaTable), typeof(int), typeof(int), typeof(int)))
		{
			// Second overload: slot 5 is a plain Lua table. GetColor reads it as a single Color,
			// which is passed to the addCurveFrame overload that takes one Color instead of a
			// list.
			XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
			string framekey = LuaScriptMgr.GetString(L, 2);
			string tiles = LuaScriptMgr.GetString(L, 3);
			XPoint[] beziers = LuaScriptMgr.GetArrayObject<XPoint>(L, 4);
			Color color = LuaScriptMgr.GetColor(L, 5);
			int length = (int)LuaScriptMgr.GetNumber(L, 6);
			int startwidth = (int)LuaScriptMgr.GetNumber(L, 7);
			int endwidth = (int)LuaScriptMgr.GetNumber(L, 8);
			netObject.addCurveFrame(framekey, tiles, beziers, color, length, startwidth, endwidth);
			result = 0;
		}
		else
		{
			// Reached when the stack holds a different number of values, such as seven, or when
			// any slot fails both type patterns.
			LuaDLL.luaL_error(L, "invalid arguments to method: XNCustomSprite.addCurveFrame");
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Forwards removeFrame with the sprite and one number. The number is truncated to int before
	/// use, so 1.9 becomes 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int removeFrame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
		int frameIndex = (int)LuaScriptMgr.GetNumber(L, 2);
		netObject.removeFrame(frameIndex);
		return 0;
	}

	/// <summary>
	/// Forwards clearFrame. It takes only the sprite and returns no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int clearFrame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
		netObject.clearFrame();
		return 0;
	}

	/// <summary>
	/// Forwards Play. It takes only the sprite and returns no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Play(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		XNCustomSprite netObject = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 1);
		netObject.Play();
		return 0;
	}

	/// <summary>
	/// Implements Lua == for values that carry this metatable. Each operand is fetched as a plain
	/// object and cast with as, so any value that is not a UnityEngine.Object becomes null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Object x = LuaScriptMgr.GetVarObject(L, 1) as Object;
		Object y = LuaScriptMgr.GetVarObject(L, 2) as Object;
		// UnityEngine.Object's == operator is used, and it treats a destroyed object as equal to
		// null. Two references to the same live sprite give true. Two operands that are not Unity
		// objects both become null and also give true.
		bool o = x == y;
		LuaScriptMgr.Push(L, o);
		// The boolean result is pushed as the single return value.
		return 1;
	}
}
