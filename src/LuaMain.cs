/*
 * Owns one LuaState, created together with the object, and hands it out through a shared instance
 * created on first request; Initialize does no setup and always returns true.
 */
using UnityEngine;
using LuaInterface;

public class LuaMain
{
	private LuaState lua_ctrl = new LuaState();

	public LuaMain()
	{
	}

	private static LuaMain singleton = null;

	public static LuaMain GetSingleton()
	{
		if (singleton == null) {
			singleton = new LuaMain ();
		}
		return singleton;
	}

	public bool Initialize()
	{
		return true;
	}
	

	public LuaState GetLuaState(){
		return lua_ctrl;
	}

}
