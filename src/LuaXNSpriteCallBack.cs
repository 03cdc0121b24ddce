/*
 * Attaches one shared frame-event handler to XNSprite objects; on trigger it runs main.lua and
 * calls a Lua function with the triggering GameObject's name.
 */
using UnityEngine;

public class LuaXNSpriteCallBack : IFrameEvent
{
	private static LuaXNSpriteCallBack _instance;
	public LuaXNSpriteCallBack ()
	{
	}

	public static void MakeCallBack(XNSprite spr){
		if(_instance == null)
		{
			_instance = new LuaXNSpriteCallBack();
		}

		spr.frameEvent = _instance;
	}

	public void OnTrigger (object o)
	{
		// main.lua is executed again on every trigger, before the callback function is called.
		LuaScriptMgr.Instance.DoFile("main.lua");
		// The payload must be a GameObject; anything else makes the cast throw
		// InvalidCastException.
		LuaScriptMgr.Instance.CallLuaFunction("try_player_aniamtion_over_callback", ((GameObject)o).name);
	}
}
