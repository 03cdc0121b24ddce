	/*
	 * Exposes XNTexture to Lua scripts. Register installs the regs method table and the Uri field
	 * accessors under the name "XNTexture". Each callback pulls its arguments off the Lua stack,
	 * calls into XNTexture and pushes any result back. Every callback returns how many values it
	 * left on the stack for Lua, so a return of 0 hands nothing back to the script.
	 */
	using System;
	using LuaInterface;
	
	public class XNTextureWrap
	{
		public XNTextureWrap()
		{}
	   
		public static LuaMethod[] regs = new[] {
		new LuaMethod("Release",Release),
		new LuaMethod("New",_CreateXNTexture),
		new LuaMethod("GetClassType",GetClassType),
		new LuaMethod("__eq",Lua_Eq),

		};
	
	
		private static LuaField[] fields = new[] {
		new LuaField("Uri", get_Uri, set_Uri), 

		};
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _CreateXNTexture(IntPtr L)
		{
			int count = LuaDLL.lua_gettop(L);
			
			// Only a call with no stack values builds an instance; any other count falls through
			// to the Lua error below.
			if (count == 0)
			{
				XNTexture obj = new XNTexture();
				LuaScriptMgr.Push(L, obj);
				return 1;
			}
			
			LuaDLL.luaL_error(L, "invalid arguments to method: XNTexture.New");
			return 0;
		}
		
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int GetClassType(IntPtr L) 
		{
			LuaScriptMgr.Push(L, typeof(XNTexture));
			return 1;
		}
	
		public static void Register(IntPtr L)
		{
			// Passes UITexture as the last type argument, where the other wrappers in this program
			// pass System.Object.
			LuaScriptMgr.RegisterLib(L, "XNTexture", typeof(XNTexture), regs, fields, typeof(UITexture));
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int get_Uri(IntPtr L)
		{
			object o = LuaScriptMgr.GetLuaObject(L, 1);
			XNTexture obj = (XNTexture)o;
			
			// A null object produces one of two messages: a Lua table in slot 1 is reported as an
			// unknown member, and any other value is reported as indexing nil.
			if (obj == null)
			{
				LuaTypes types = LuaDLL.lua_type(L, 1);
				
				if (types == LuaTypes.LUA_TTABLE)
				{
				   LuaDLL.luaL_error(L, "unknown member name Uri");
				}
				else
				{
					LuaDLL.luaL_error(L, "attempt to index Uri on a nil value");
				}
			}
			
			LuaScriptMgr.Push(L, obj.Uri);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int set_Uri(IntPtr L)
		{
			object o = LuaScriptMgr.GetLuaObject(L, 1);
			XNTexture obj = (XNTexture)o;
			
			if (obj == null)
			{
				LuaTypes types = LuaDLL.lua_type(L, 1);
				
				if (types == LuaTypes.LUA_TTABLE)
				{
				   LuaDLL.luaL_error(L, "unknown member name Uri");
				}
				else
				{
					LuaDLL.luaL_error(L, "attempt to index Uri on a nil value");
				}
			}
			
			// The new value is read from stack slot 3, while slot 1 holds the target object.
			obj.Uri = LuaScriptMgr.GetString(L, 3);
			return 0;
		}
	
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int Release(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 1);
			XNTexture obj = LuaScriptMgr.GetNetObject<XNTexture>(L, 1);
			obj.Release();
			return 0;
		}
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int Lua_Eq(IntPtr L)
		{
			LuaScriptMgr.CheckArgsCount(L, 2);
			// Both operands are read with an as-cast, so any value that is not a
			// UnityEngine.Object becomes null. Two such values therefore compare equal, and the
			// comparison uses UnityEngine.Object's own equality operator.
			UnityEngine.Object obj1 = LuaScriptMgr.GetVarObject(L, 1) as UnityEngine.Object;
			UnityEngine.Object obj2 = LuaScriptMgr.GetVarObject(L, 2) as UnityEngine.Object;
			bool o = obj1 == obj2;
			LuaScriptMgr.Push(L, o);
			return 1;
		} 
	
	}
