using System;

/// <summary>
/// Registers every wrap with a Lua state; the LuaScriptMgr constructor calls Bind.
/// </summary>
public static class LuaBinder
{
	public static void Bind(IntPtr L)
	{
		CircleCollider2DWrap.Register(L);
		DataBaseWrap.Register(L);
		GameManagerWrap.Register(L);
		MiddleApiWrap.Register(L);
		PathRenderWrap.Register(L);
		SoundManagerWrap.Register(L);
		UI2DSpriteWrap.Register(L);
		XNCustomSpriteWrap.Register(L);
		XNTextureWrap.Register(L);
		XPointWrap.Register(L);
		XSpriteSourceWrap.Register(L);
		XSpriteToolWrap.Register(L);
	}
}
