/// <summary>
/// Exposes the DataBase singleton to Lua scripts under the name "DataBase". Register installs the
/// method table and the read-only Instance field. Each wrapper takes the DataBase object as Lua
/// argument 1, reads the remaining arguments from the Lua stack and calls the matching DataBase
/// method. It pushes any result and returns how many values it pushed. Because "New" only raises an
/// error, scripts must use DataBase.Instance and method-call syntax, for example
/// DataBase.Instance:ReadText(key).
/// </summary>
public class DataBaseWrap {
	public DataBaseWrap() {
	}
	/// <summary>
	/// The names in these strings are the ones Lua scripts call. "New" and "GetClassType" map to
	/// helpers here rather than to DataBase members.
	/// </summary>
	public static LuaMethod[] regs = new LuaMethod[]{new LuaMethod("SaveCustom", new LuaInterface.LuaCSFunction(SaveCustom)), new LuaMethod("ReadCustom", new LuaInterface.LuaCSFunction(ReadCustom)), new LuaMethod("SaveText", new LuaInterface.LuaCSFunction(SaveText)), new LuaMethod("ReadText", new LuaInterface.LuaCSFunction(ReadText)), new LuaMethod("SaveCache", new LuaInterface.LuaCSFunction(SaveCache)), new LuaMethod("GetCache", new LuaInterface.LuaCSFunction(GetCache)), new LuaMethod("RemoveCache", new LuaInterface.LuaCSFunction(RemoveCache)), new LuaMethod("PutExtrasToNextScene", new LuaInterface.LuaCSFunction(PutExtrasToNextScene)), new LuaMethod("GetPrevSceneExtras", new LuaInterface.LuaCSFunction(GetPrevSceneExtras)), new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateDataBase)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType))};
	/// <summary>
	/// Instance has a getter and a null setter, so scripts can read it but have no setter to assign
	/// it.
	/// </summary>
	private static LuaField[] fields = new LuaField[]{new LuaField("Instance", new LuaInterface.LuaCSFunction(get_Instance), null)};
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateDataBase(System.IntPtr L) {
		// luaL_error raises a Lua error, so a script calling DataBase.New() fails at that call.
		LuaInterface.LuaDLL.luaL_error(L, "DataBase class does not have a constructor function");
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L) {
		// Pushes the System.Type of DataBase itself, not the instance, and so reports one return
		// value.
		LuaScriptMgr.Push(L, typeof(DataBase));
		return 1;
	}
	public static void Register(System.IntPtr L) {
		// The final typeof(object) argument is passed as the base type of the registered class.
		LuaScriptMgr.RegisterLib(L, "DataBase", typeof(DataBase), regs, fields, typeof(object));
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Instance(System.IntPtr L) {
		// Pushes whatever DataBase.Instance holds at the moment of each read.
		LuaScriptMgr.PushObject(L, DataBase.Instance);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SaveCustom(System.IntPtr L) {
		// Counts the self argument, so SaveCustom takes three values: the object, the key and the
		// number.
		LuaScriptMgr.CheckArgsCount(L, 3);
		DataBase o = LuaScriptMgr.GetNetObject<DataBase>(L, 1);
		string key = LuaScriptMgr.GetLuaString(L, 2);
		// The cast to int drops any fractional part, so 2.7 from Lua is saved as 2.
		int value = (int)LuaScriptMgr.GetNumber(L, 3);
		o.SaveCustom(key, value);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadCustom(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		DataBase o = LuaScriptMgr.GetNetObject<DataBase>(L, 1);
		string key = LuaScriptMgr.GetLuaString(L, 2);
		int ret = o.ReadCustom(key);
		// Returning 1 tells Lua that exactly one value, the pushed int, is the call's result.
		LuaScriptMgr.Push(L, ret);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SaveText(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 3);
		DataBase o = LuaScriptMgr.GetNetObject<DataBase>(L, 1);
		string key = LuaScriptMgr.GetLuaString(L, 2);
		string value = LuaScriptMgr.GetLuaString(L, 3);
		o.SaveText(key, value);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ReadText(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		DataBase o = LuaScriptMgr.GetNetObject<DataBase>(L, 1);
		string key = LuaScriptMgr.GetLuaString(L, 2);
		string ret = o.ReadText(key);
		LuaScriptMgr.Push(L, ret);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SaveCache(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 3);
		DataBase o = LuaScriptMgr.GetNetObject<DataBase>(L, 1);
		string key = LuaScriptMgr.GetLuaString(L, 2);
		// GetVarObject accepts any Lua value type, unlike the string-only SaveText, so SaveCache
		// and GetCache can pass non-string values.
		object value = LuaScriptMgr.GetVarObject(L, 3);
		o.SaveCache(key, value);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetCache(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		DataBase o = LuaScriptMgr.GetNetObject<DataBase>(L, 1);
		string key = LuaScriptMgr.GetLuaString(L, 2);
		object ret = o.GetCache(key);
		LuaScriptMgr.PushVarObject(L, ret);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveCache(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		DataBase o = LuaScriptMgr.GetNetObject<DataBase>(L, 1);
		string key = LuaScriptMgr.GetLuaString(L, 2);
		o.RemoveCache(key);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PutExtrasToNextScene(System.IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		DataBase o = LuaScriptMgr.GetNetObject<DataBase>(L, 1);
		// PutExtrasToNextScene takes no key, just the object and one value of any type.
		object value = LuaScriptMgr.GetVarObject(L, 2);
		o.PutExtrasToNextScene(value);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetPrevSceneExtras(System.IntPtr L) {
		// Only the DataBase object is expected here, since GetPrevSceneExtras takes no other
		// argument.
		LuaScriptMgr.CheckArgsCount(L, 1);
		DataBase o = LuaScriptMgr.GetNetObject<DataBase>(L, 1);
		object ret = o.GetPrevSceneExtras();
		LuaScriptMgr.PushVarObject(L, ret);
		return 1;
	}
}
