	/*
	 * Exposes XPoint to Lua with a constructor and read/write x and y fields. New accepts either
	 * no arguments or two numbers. The four accessors share one pattern: fetch the object from
	 * slot 1, reject null with a Lua error, then read or write a single float.
	 */
	using System;
	using LuaInterface;
	
	public class XPointWrap
	{
		public XPointWrap()
		{}
	   
		public static LuaMethod[] regs = new[] {
		new LuaMethod("New",_CreateXPoint),
		new LuaMethod("GetClassType",GetClassType),

		};
	
	
		private static LuaField[] fields = new[] {
		new LuaField("x", get_x, set_x), 
		new LuaField("y", get_y, set_y), 

		};
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int _CreateXPoint(IntPtr L)
		{
			int count = LuaDLL.lua_gettop(L);
			
			// Zero stack values give a default XPoint and exactly two give one built from them;
			// one or three values fall through to the error below.
			if (count == 0)
			{
				XPoint obj = new XPoint();
				LuaScriptMgr.PushObject(L, obj);
				return 1;
			}
			else if (count == 2)
			{
				// Lua numbers come back as doubles and are narrowed to float here, so precision
				// beyond float is lost; for example, 0.1 is stored as the nearest float value.
				float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
				float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
				XPoint obj = new XPoint(arg0,arg1);
				LuaScriptMgr.PushObject(L, obj);
				return 1;
			}
			
			LuaDLL.luaL_error(L, "invalid arguments to method: XPoint.New");
			return 0;
		}
		
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int GetClassType(IntPtr L) 
		{
			LuaScriptMgr.Push(L, typeof(XPoint));
			return 1;
		}
	
		public static void Register(IntPtr L)
		{
			LuaScriptMgr.RegisterLib(L, "XPoint", typeof(XPoint), regs, fields, typeof(System.Object));
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int get_x(IntPtr L)
		{
			object o = LuaScriptMgr.GetLuaObject(L, 1);
			XPoint obj = (XPoint)o;
			
			// Every accessor in this wrapper handles null the same way: a table in slot 1 gets the
			// unknown-member message, and any other value gets the nil-index message.
			if (obj == null)
			{
				LuaTypes types = LuaDLL.lua_type(L, 1);
				
				if (types == LuaTypes.LUA_TTABLE)
				{
				   LuaDLL.luaL_error(L, "unknown member name x");
				}
				else
				{
					LuaDLL.luaL_error(L, "attempt to index x on a nil value");
				}
			}
			
			LuaScriptMgr.Push(L, obj.x);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int get_y(IntPtr L)
		{
			object o = LuaScriptMgr.GetLuaObject(L, 1);
			XPoint obj = (XPoint)o;
			
			if (obj == null)
			{
				LuaTypes types = LuaDLL.lua_type(L, 1);
				
				if (types == LuaTypes.LUA_TTABLE)
				{
				   LuaDLL.luaL_error(L, "unknown member name y");
				}
				else
				{
					LuaDLL.luaL_error(L, "attempt to index y on a nil value");
				}
			}
			
			LuaScriptMgr.Push(L, obj.y);
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int set_x(IntPtr L)
		{
			object o = LuaScriptMgr.GetLuaObject(L, 1);
			XPoint obj = (XPoint)o;
			
			if (obj == null)
			{
				LuaTypes types = LuaDLL.lua_type(L, 1);
				
				if (types == LuaTypes.LUA_TTABLE)
				{
				   LuaDLL.luaL_error(L, "unknown member name x");
				}
				else
				{
					LuaDLL.luaL_error(L, "attempt to index x on a nil value");
				}
			}
			
			// The assigned value is taken from slot 3 and narrowed from double to float, and the
			// setter hands nothing back to Lua.
			obj.x = (float)LuaScriptMgr.GetNumber(L, 3);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		private static int set_y(IntPtr L)
		{
			object o = LuaScriptMgr.GetLuaObject(L, 1);
			XPoint obj = (XPoint)o;
			
			if (obj == null)
			{
				LuaTypes types = LuaDLL.lua_type(L, 1);
				
				if (types == LuaTypes.LUA_TTABLE)
				{
				   LuaDLL.luaL_error(L, "unknown member name y");
				}
				else
				{
					LuaDLL.luaL_error(L, "attempt to index y on a nil value");
				}
			}
			
			obj.y = (float)LuaScriptMgr.GetNumber(L, 3);
			return 0;
		}
	}
