/*
 * Exposes the SoundManager type to Lua scripts. Register hands the method table regs and the field
 * table fields to LuaScriptMgr.RegisterLib under the name "SoundManager", and from then on each
 * Lua call or field access on that name lands in one of the static callbacks here. Each callback
 * reads its arguments from the Lua stack L, converts them to .NET values, forwards them to the
 * SoundManager in slot 1, and returns how many results it pushed. The field getters and setters
 * share one guard that raises a Lua error when slot 1 does not hold a SoundManager. Register must
 * run on a Lua state before any callback is reachable from it.
 */
using System;
using LuaInterface;

public class SoundManagerWrap
{
	/// <summary>
	/// Each entry binds a Lua-visible name to its callback. "New" points to a callback that only
	/// raises an error, so Lua scripts cannot construct a SoundManager and reach one through
	/// Instance instead.
	/// </summary>
	public static LuaMethod[] regs = new LuaMethod[]
	{
		new LuaMethod("InitMusicPlayer", InitMusicPlayer),
		new LuaMethod("InitSoundPlayer", InitSoundPlayer),
		new LuaMethod("PlaySound", PlaySound),
		new LuaMethod("InitMusicSound", InitMusicSound),
		new LuaMethod("InitMusicSingleSound", InitMusicSingleSound),
		new LuaMethod("MusicVolumeCtrl", MusicVolumeCtrl),
		new LuaMethod("SetMusicVolume", SetMusicVolume),
		new LuaMethod("PlayMusic", PlayMusic),
		new LuaMethod("StopMusic", StopMusic),
		new LuaMethod("OpenMusic", OpenMusic),
		new LuaMethod("New", _CreateSoundManager),
		new LuaMethod("GetClassType", GetClassType),
	};

	/// <summary>
	/// Each entry pairs a getter with a setter. Instance has a null setter, so Lua can read it but
	/// not assign it.
	/// </summary>
	static LuaField[] fields = new LuaField[]
	{
		new LuaField("Instance", get_Instance, null),
		new LuaField("title_music", get_title_music, set_title_music),
		new LuaField("main_menu_music", get_main_menu_music, set_main_menu_music),
		new LuaField("game_music", get_game_music, set_game_music),
		new LuaField("result_music", get_result_music, set_result_music),
		new LuaField("sound_player", get_sound_player, set_sound_player),
	};

	/// <summary>
	/// The attribute lets native Lua call this static method as a C function under ahead-of-time
	/// compilation, and every callback in this class carries it for that reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSoundManager(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return, so the return below is never reached
		// at run time.
		LuaDLL.luaL_error(L, "SoundManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the System.Type object itself as the single result, hence the return of 1.
		LuaScriptMgr.Push(L, typeof(SoundManager));
		return 1;
	}

	public static void Register(IntPtr L)
	{
		// Called once per Lua state, with System.Object passed as the base type of the registered
		// library.
		LuaScriptMgr.RegisterLib(L, "SoundManager", typeof(SoundManager), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		// Instance is read without looking at any stack slot, because it is static and no receiver
		// is needed.
		LuaScriptMgr.PushObject(L, SoundManager.Instance);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_title_music(IntPtr L)
	{
		// On a field access, slot 1 holds the indexed value, and obj becomes null when that value
		// is not a SoundManager.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			// The type check picks the message: a table in slot 1 means the field was read on the
			// class table itself, as in SoundManager.title_music, while anything else is reported
			// as nil. Both branches raise and do not return, so obj is never dereferenced while
			// null.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name title_music");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index title_music on a nil value");
			}
		}
		// The string array goes back to Lua as a single array value, which is one result.
		LuaScriptMgr.PushArray(L, obj.title_music);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_main_menu_music(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name main_menu_music");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index main_menu_music on a nil value");
			}
		}
		LuaScriptMgr.PushArray(L, obj.main_menu_music);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_game_music(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name game_music");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index game_music on a nil value");
			}
		}
		LuaScriptMgr.PushArray(L, obj.game_music);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_result_music(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name result_music");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index result_music on a nil value");
			}
		}
		LuaScriptMgr.PushArray(L, obj.result_music);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sound_player(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sound_player");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sound_player on a nil value");
			}
		}
		// The AudioSource is pushed as a single object through Push rather than PushArray.
		LuaScriptMgr.Push(L, obj.sound_player);
        return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_title_music(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name title_music");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index title_music on a nil value");
			}
		}
		// Setters read the new value from slot 3 because a Lua assignment passes the object, the
		// key and the value in slots 1 to 3. Nothing is pushed, so 0 results are returned.
		obj.title_music = LuaScriptMgr.GetNetObject<System.String[]>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_main_menu_music(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name main_menu_music");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index main_menu_music on a nil value");
			}
		}
		obj.main_menu_music = LuaScriptMgr.GetNetObject<System.String[]>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_game_music(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name game_music");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index game_music on a nil value");
			}
		}
		obj.game_music = LuaScriptMgr.GetNetObject<System.String[]>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_result_music(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name result_music");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index result_music on a nil value");
			}
		}
		obj.result_music = LuaScriptMgr.GetNetObject<System.String[]>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sound_player(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		SoundManager obj = (SoundManager)o;
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name sound_player");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index sound_player on a nil value");
			}
		}
		// The value in slot 3 is converted to an AudioSource before it is stored on obj.
		obj.sound_player = LuaScriptMgr.GetNetObject<UnityEngine.AudioSource>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitMusicPlayer(IntPtr L)
	{
		// The count includes the receiver. sm:InitMusicPlayer(src) puts sm in slot 1 and src in
		// slot 2, so exactly 2 slots are required.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		UnityEngine.AudioSource arg0 = LuaScriptMgr.GetNetObject<UnityEngine.AudioSource>(L, 2);
		obj.InitMusicPlayer(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitSoundPlayer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		UnityEngine.AudioSource arg0 = LuaScriptMgr.GetNetObject<UnityEngine.AudioSource>(L, 2);
		obj.InitSoundPlayer(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlaySound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		// The clip name is read as a string from slot 2 and passed straight through.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.PlaySound(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitMusicSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		// Converts the Lua value in slot 2 into a string[] before forwarding it.
		string[] arg0 = LuaScriptMgr.GetArrayString(L, 2);
		obj.InitMusicSound(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InitMusicSingleSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.InitMusicSingleSound(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MusicVolumeCtrl(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		// The flag is read from slot 2 as a bool.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.MusicVolumeCtrl(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMusicVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		// Lua numbers arrive as double and are narrowed to float. For example, 0.1 becomes the
		// nearest float, about 0.100000001.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.SetMusicVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayMusic(IntPtr L)
	{
		// Four slots are the receiver plus three arguments. sm:PlayMusic("x", 0.5, true) fills
		// slots 1 to 4 in that order, which map to obj, arg0, arg1 and arg2.
		LuaScriptMgr.CheckArgsCount(L, 4);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 4);
		obj.PlayMusic(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopMusic(IntPtr L)
	{
		// Takes no arguments beyond the receiver, so only 1 slot is allowed.
		LuaScriptMgr.CheckArgsCount(L, 1);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		obj.StopMusic();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenMusic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		SoundManager obj = LuaScriptMgr.GetNetObject<SoundManager>(L, 1);
		// Same shape as MusicVolumeCtrl: a receiver and a bool read from slot 2.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.OpenMusic(arg0);
		return 0;
	}
}
