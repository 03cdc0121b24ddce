	/*
	 * Exposes the XSpriteSource singleton to Lua. Scripts cannot construct one, because New raises
	 * an error, so they reach the object through GetSingleton or the read-only Instance field and
	 * call instance methods on it. Each instance callback expects the XSpriteSource in stack slot
	 * 1, as a colon call supplies, with the arguments following in order. The argument counts
	 * checked below include that slot. LoadSprite is the one method overloaded by stack size.
	 */
	using UnityEngine;
	using System;
	using LuaInterface;
	
	public class XSpriteSourceWrap
	{
		public XSpriteSourceWrap()
		{}
	   
		public static LuaMethod[] regs = new[] {
		new LuaMethod("GetSingleton",GetSingleton),
		new LuaMethod("LoadSpriteFromStreamingAssets",LoadSpriteFromStreamingAssets),
		new LuaMethod("LoadSpriteFromExternal",LoadSpriteFromExternal),
		new LuaMethod("LoadSprite",LoadSprite),
		new LuaMethod("Release",Release),
		new LuaMethod("GetSpriteData",GetSpriteData),
		new LuaMethod("GetMaterial",GetMaterial),
		new LuaMethod("GetMaterialByShader",GetMaterialByShader),
		new LuaMethod("CustomFrameData",CustomFrameData),
		new LuaMethod("New",_CreateXSpriteSource),
		new LuaMethod("GetClassType",GetClassType),
		};
	
	
		private static LuaField[] fields = new[] {
		new LuaField("Instance", get_Instance, null), 
		};
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _CreateXSpriteSource(IntPtr L)
		{
			// This always errors, so Lua code must use GetSingleton or Instance instead of New.
			LuaDLL.luaL_error(L, "XSpriteSource class does not have a constructor function");
			return 0;
		}
		
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int GetClassType(IntPtr L) 
		{
			LuaScriptMgr.Push(L, typeof(XSpriteSource));
			return 1;
		}
	
		public static void Register(IntPtr L)
		{
			LuaScriptMgr.RegisterLib(L, "XSpriteSource", typeof(XSpriteSource), regs, fields, typeof(System.Object));
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int get_Instance(IntPtr L)
		{
			LuaScriptMgr.PushObject(L, XSpriteSource.Instance);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int GetSingleton(IntPtr L)
		{
			// A count of 0 means GetSingleton is called as a plain function with no self argument.
			LuaScriptMgr.CheckArgsCount(L, 0);
			XSpriteSource obj = XSpriteSource.GetSingleton();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int LoadSpriteFromStreamingAssets(IntPtr L)
		{
			// The eight slots are self plus the seven arguments, which are forwarded in the same
			// order; the float at slot 7 is narrowed from a Lua double.
			LuaScriptMgr.CheckArgsCount(L, 8);
			XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
			UnityEngine.MonoBehaviour arg0 = LuaScriptMgr.GetNetObject<UnityEngine.MonoBehaviour>(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			XSpriteData.DataFormat arg2 = LuaScriptMgr.GetNetObject<XSpriteData.DataFormat>(L, 4);
			System.Action<int> arg3 = LuaScriptMgr.GetNetObject<System.Action<int>>(L, 5);
			string arg4 = LuaScriptMgr.GetLuaString(L, 6);
			float arg5 = (float)LuaScriptMgr.GetNumber(L, 7);
			string arg6 = LuaScriptMgr.GetLuaString(L, 8);
			obj.LoadSpriteFromStreamingAssets(arg0,arg1,arg2,arg3,arg4,arg5,arg6);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int LoadSpriteFromExternal(IntPtr L)
		{
			// Unpacks the stack slot for slot exactly as LoadSpriteFromStreamingAssets does; only
			// the XSpriteSource method it calls differs.
			LuaScriptMgr.CheckArgsCount(L, 8);
			XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
			UnityEngine.MonoBehaviour arg0 = LuaScriptMgr.GetNetObject<UnityEngine.MonoBehaviour>(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			XSpriteData.DataFormat arg2 = LuaScriptMgr.GetNetObject<XSpriteData.DataFormat>(L, 4);
			System.Action<int> arg3 = LuaScriptMgr.GetNetObject<System.Action<int>>(L, 5);
			string arg4 = LuaScriptMgr.GetLuaString(L, 6);
			float arg5 = (float)LuaScriptMgr.GetNumber(L, 7);
			string arg6 = LuaScriptMgr.GetLuaString(L, 8);
			obj.LoadSpriteFromExternal(arg0,arg1,arg2,arg3,arg4,arg5,arg6);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int LoadSprite(IntPtr L)
		{
			// The overload is chosen purely from the stack size, self included. Five slots mean a
			// string, a format, a string and a float. Six mean a TextAsset and a Material first.
			// Seven mean a byte array, a string and a Material first. For example,
			// src:LoadSprite(a, fmt, b, 1.0) leaves 5 values on the stack and takes the first
			// branch. Any other count raises the error at the end.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 5)
			{
				XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
				string arg0 = LuaScriptMgr.GetLuaString(L, 2);
				XSpriteData.DataFormat arg1 = LuaScriptMgr.GetNetObject<XSpriteData.DataFormat>(L, 3);
				string arg2 = LuaScriptMgr.GetLuaString(L, 4);
				float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
				// The int result is pushed back as the script's single return value.
				System.Int32 o = obj.LoadSprite(arg0,arg1,arg2,arg3);
				LuaScriptMgr.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
				UnityEngine.TextAsset arg0 = LuaScriptMgr.GetNetObject<UnityEngine.TextAsset>(L, 2);
				UnityEngine.Material arg1 = LuaScriptMgr.GetNetObject<UnityEngine.Material>(L, 3);
				XSpriteData.DataFormat arg2 = LuaScriptMgr.GetNetObject<XSpriteData.DataFormat>(L, 4);
				string arg3 = LuaScriptMgr.GetLuaString(L, 5);
				float arg4 = (float)LuaScriptMgr.GetNumber(L, 6);
				System.Int32 o = obj.LoadSprite(arg0,arg1,arg2,arg3,arg4);
				LuaScriptMgr.Push(L, o);
				return 1;
			}
			else if (count == 7)
			{
				XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
				// The byte array is built from the Lua value at slot 2 through GetArrayNumber.
				System.Byte[] arg0 = LuaScriptMgr.GetArrayNumber<System.Byte>(L, 2);
				string arg1 = LuaScriptMgr.GetLuaString(L, 3);
				UnityEngine.Material arg2 = LuaScriptMgr.GetNetObject<UnityEngine.Material>(L, 4);
				XSpriteData.DataFormat arg3 = LuaScriptMgr.GetNetObject<XSpriteData.DataFormat>(L, 5);
				string arg4 = LuaScriptMgr.GetLuaString(L, 6);
				float arg5 = (float)LuaScriptMgr.GetNumber(L, 7);
				System.Int32 o = obj.LoadSprite(arg0,arg1,arg2,arg3,arg4,arg5);
				LuaScriptMgr.Push(L, o);
				return 1;
			}
			
			LuaDLL.luaL_error(L, "invalid arguments to method: XSpriteSource.LoadSprite");
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int Release(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 2);
			XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
			bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
			obj.Release(arg0);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int GetSpriteData(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 3);
			XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
			// The int cast truncates the Lua number toward zero, so 2.7 becomes 2 and -2.7 becomes
			// -2.
			int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
			XSpriteData.DataFormat arg1 = LuaScriptMgr.GetNetObject<XSpriteData.DataFormat>(L, 3);
			XSpriteData o = obj.GetSpriteData(arg0,arg1);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int GetMaterial(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 3);
			XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			// The Material result goes back through Push, whereas the XSpriteData result above
			// uses PushObject.
			UnityEngine.Material o = obj.GetMaterial(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int GetMaterialByShader(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 3);
			XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			UnityEngine.Material o = obj.GetMaterialByShader(arg0,arg1);
			LuaScriptMgr.Push(L, o);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int CustomFrameData(IntPtr L)
		{
			// The ten slots are self plus nine arguments. The three lists at slots 4 to 6 are
			// fetched as .NET objects with GetNetObject and are not built from Lua tables here.
			LuaScriptMgr.CheckArgsCount(L, 10);
			XSpriteSource obj = LuaScriptMgr.GetNetObject<XSpriteSource>(L, 1);
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			string arg1 = LuaScriptMgr.GetLuaString(L, 3);
			System.Collections.Generic.List<System.Int32> arg2 = LuaScriptMgr.GetNetObject<System.Collections.Generic.List<System.Int32>>(L, 4);
			System.Collections.Generic.List<UnityEngine.Vector3> arg3 = LuaScriptMgr.GetNetObject<System.Collections.Generic.List<UnityEngine.Vector3>>(L, 5);
			System.Collections.Generic.List<UnityEngine.Color> arg4 = LuaScriptMgr.GetNetObject<System.Collections.Generic.List<UnityEngine.Color>>(L, 6);
			XSpriteData.DataFormat arg5 = LuaScriptMgr.GetNetObject<XSpriteData.DataFormat>(L, 7);
			string arg6 = LuaScriptMgr.GetLuaString(L, 8);
			// Slot 9 is truncated to int, so for example 3.9 becomes 3.
			int arg7 = (int)LuaScriptMgr.GetNumber(L, 9);
			// Slot 10 is read with GetVarObject into a plain object, so this wrapper enforces no
			// type on it.
			object arg8 = LuaScriptMgr.GetVarObject(L, 10);
			XCustomSpriteFrame o = obj.CustomFrameData(arg0,arg1,arg2,arg3,arg4,arg5,arg6,arg7,arg8);
			LuaScriptMgr.PushObject(L, o);
			return 1;
		}
		
	}
