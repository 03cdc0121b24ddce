	/*
	 * Exposes the XSpriteTool singleton to Lua in the same pattern as the XSpriteSource wrapper:
	 * New raises an error, Instance is a read-only field, and the instance methods expect the tool
	 * in slot 1 followed by their arguments. Results go back to Lua as one value each, with string
	 * and Vector3 arrays passed through PushArray. GetStreamingAssetsPath is the only method
	 * called statically, and it takes no stack values.
	 */
	using System;
	using LuaInterface;
	
	public class XSpriteToolWrap
	{
		public XSpriteToolWrap()
		{}
	   
		public static LuaMethod[] regs = new[] {
		new LuaMethod("getPath",getPath),
		new LuaMethod("Release",Release),
		new LuaMethod("getTileIndex",getTileIndex),
		new LuaMethod("getActionIndex",getActionIndex),
		new LuaMethod("getTiles",getTiles),
		new LuaMethod("getActions",getActions),
		new LuaMethod("LoadActionFromStreamingAssets",LoadActionFromStreamingAssets),
		new LuaMethod("addCustomFrameByConfig",addCustomFrameByConfig),
		new LuaMethod("GetStreamingAssetsPath",GetStreamingAssetsPath),
		new LuaMethod("New",_CreateXSpriteTool),
		new LuaMethod("GetClassType",GetClassType),
		};
	
	
		private static LuaField[] fields = new[] {
		new LuaField("Instance", get_Instance, null), 
		};
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _CreateXSpriteTool(IntPtr L)
		{
			// Lua code has to reach the tool through Instance, since New always errors.
			LuaDLL.luaL_error(L, "XSpriteTool class does not have a constructor function");
			return 0;
		}
		
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int GetClassType(IntPtr L) 
		{
			LuaScriptMgr.Push(L, typeof(XSpriteTool));
			return 1;
		}
	
		public static void Register(IntPtr L)
		{
			LuaScriptMgr.RegisterLib(L, "XSpriteTool", typeof(XSpriteTool), regs, fields, typeof(System.Object));
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int get_Instance(IntPtr L)
		{
			LuaScriptMgr.PushObject(L, XSpriteTool.Instance);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int getPath(IntPtr L)
		{
			// The three slots hold the tool, an XSpriteData fetched as a .NET object, and a number
			// that the int cast truncates, so 4.5 becomes 4.
			LuaScriptMgr.CheckArgsCount(L, 3);
			XSpriteTool obj = LuaScriptMgr.GetNetObject<XSpriteTool>(L, 1);
			XSpriteData arg0 = LuaScriptMgr.GetNetObject<XSpriteData>(L, 2);
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
			UnityEngine.Vector3[] o = obj.getPath(arg0,arg1);
			// The Vector3 array is handed to PushArray, so the script receives it as a single
			// return value.
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int Release(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 1);
			XSpriteTool obj = LuaScriptMgr.GetNetObject<XSpriteTool>(L, 1);
			obj.Release();
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int getTileIndex(IntPtr L)
		{
			// Both index lookups take two strings and return the int from XSpriteTool unchanged.
			LuaScriptMgr.CheckArgsCount(L, 3);
			XSpriteTool obj = LuaScriptMgr.GetNetObject<XSpriteTool>(L, 1);
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			System.Int32 o = obj.getTileIndex(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int getActionIndex(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 3);
			XSpriteTool obj = LuaScriptMgr.GetNetObject<XSpriteTool>(L, 1);
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			System.Int32 o = obj.getActionIndex(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int getTiles(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 2);
			XSpriteTool obj = LuaScriptMgr.GetNetObject<XSpriteTool>(L, 1);
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			// The string array goes back through PushArray, as getPath's result does.
			System.String[] o = obj.getTiles(arg0);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int getActions(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 2);
			XSpriteTool obj = LuaScriptMgr.GetNetObject<XSpriteTool>(L, 1);
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			System.String[] o = obj.getActions(arg0);
			LuaScriptMgr.PushArray(L, o);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int LoadActionFromStreamingAssets(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 2);
			XSpriteTool obj = LuaScriptMgr.GetNetObject<XSpriteTool>(L, 1);
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			// The SpActionStruc result is pushed with PushObject as one return value.
			SpActionStruc o = obj.LoadActionFromStreamingAssets(arg0);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int addCustomFrameByConfig(IntPtr L)
		{
			// The six slots hold the tool, a string, an XNCustomSprite object, a string, a boolean
			// and a string, which are forwarded in that order; nothing is returned to Lua.
			LuaScriptMgr.CheckArgsCount(L, 6);
			XSpriteTool obj = LuaScriptMgr.GetNetObject<XSpriteTool>(L, 1);
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			XNCustomSprite arg1 = LuaScriptMgr.GetNetObject<XNCustomSprite>(L, 3);
			string arg2 = LuaScriptMgr.GetLuaString(L, 4);
			bool arg3 = LuaScriptMgr.GetBoolean(L, 5);
			string arg4 = LuaScriptMgr.GetLuaString(L, 6);
			obj.addCustomFrameByConfig(arg0,arg1,arg2,arg3,arg4);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int GetStreamingAssetsPath(IntPtr L)
		{
			// Called with zero arguments as a plain function, with no tool in slot 1, unlike the
			// other methods here.
			LuaScriptMgr.CheckArgsCount(L, 0);
			string o = XSpriteTool.GetStreamingAssetsPath();
			LuaScriptMgr.Push(L, o);
			return 1;
		}
	}
