/*
 * Acts as a single shared hub through which game logic and GUI code exchange notifications without
 * holding references to each other. Listeners get the one instance from GetInstance and attach
 * handlers with += on the public events. Senders call the matching TriggerEvent_ method, which
 * runs every attached handler synchronously on the caller's thread, and does nothing when none is
 * attached. The nested delegate types fix each event's parameter list. Clear drops the static
 * instance, so the next GetInstance call builds a fresh one with no handlers attached.
 */
using UnityEngine;

/// <summary>
/// Pairs a map identifier with an integer distance. As a struct it is copied on assignment, so
/// changing a copy's fields leaves the original untouched.
/// </summary>
public struct RoleLosePosition
{
	public string mapId;
	public int distance;
	/// <summary>
	/// A struct constructor must assign every field before it returns; this one sets mapId from m
	/// and distance from d.
	/// </summary>
	public RoleLosePosition(string m,int d)
	{
		mapId = m;
		distance = d;
	}
}

/// <summary>
/// 游戏事件类
/// </summary>
public class GameEventCanter
{
	/// <summary>
	/// Holds the shared instance. It is null until the first GetInstance call, and null again after
	/// Clear.
	/// </summary>
	private static GameEventCanter eventCanter = null;
	/// <summary>
	/// Private, so instances come only from GetInstance. That keeps every sender and listener on
	/// the same event lists as long as Clear is not called between their calls.
	/// </summary>
	private GameEventCanter()
	{
		
	}

	#region 事件分类
	/// <summary>
	/// Declared with the event keyword, so code outside this class can only add or remove handlers.
	/// Raising any of these events must go through the TriggerEvent_ methods below.
	/// </summary>
	public event NoParameterEvent Event_MGame_BeforeInit;
	public event NoParameterEvent Event_MGame_Init;
	public event NoParameterEvent Event_MGame_Ready;
	public event NoParameterEvent Event_MGame_GameStart;
	public event NoParameterEvent Event_MGame_GamePause;
	public event NoParameterEvent Event_MGame_EnterBonustime;
	public event NoParameterEvent Event_MGame_ExitBonustime;
	public event OneFloatParameterEvent Event_MGame_BonusTimeUp;
	/// <summary>
	/// Uses System.Action&lt;float&gt; rather than OneFloatParameterEvent. Both take one float, but
	/// they are distinct delegate types, so a delegate instance of one type cannot be assigned to
	/// the other, though a method with that signature fits either.
	/// </summary>
	public event System.Action<float> Event_MGame_StartDash;
	public event NoParameterEvent Event_MGame_Relay;
	public event NoParameterEvent Event_MGame_DeadDash;
	public event NoParameterEvent Event_MGame_StoryStageClear;
	public event OneBoolParameterEvent Event_MGame_GUI_ShowBattery;
	/// <summary>
	/// Raised by TriggerEvent_MGame_BatteryChang, which passes the current value first and the max
	/// value second.
	/// </summary>
	public event BatteryChangeHandle Event_MGame_BatteryChange;
	
	/// <summary>
	/// Handlers receive the buff name and the flag exactly as given to
	/// TriggerEvent_Player_BuffChange.
	/// </summary>
	public event PlayerBuffChangeDelegate Event_Player_BuffChange;
	public event System.Action<string> Event_Player_RoleChanged;
	public event OneIntParameterEvent Event_Player_Jump;
	public event OneBoolParameterEvent Event_Player_Land;
	public event OneBoolParameterEvent Event_Player_Slide;
	
	public event OneIntParameterEvent Event_SkyMode_GainItem;
	
	public event NoParameterEvent Event_BossMode_GainDorayaki;
	public event System.Action<int,Vector2> Event_BossMode_FireButtleForGainItem;
	
	
	public event OneFloatParameterEvent Event_MGame_GUI_BonustimeProgressBarChang;
	public event OneFloatParameterEvent Event_MGame_GUI_BossPostionChang;
	public event NoParameterEvent Event_MGame_GUI_ShowStartDashButton;
	
	/// <summary>
	/// GameInput.SetInputMode raises this with true and ControlButton.All when switching to button
	/// mode, and with false and ControlButton.All when switching to touch mode.
	/// </summary>
	public event GUI_ButtonActive_Handle Event_Mgame_GUI_ControlButtonActive;
	public event System.Action<bool> Event_Mgame_GUI_ControlButtonVisble;//控制划屏操作的按钮显示
	
	public event OneBoolParameterEvent Event_MGame_Gui_TouchBarVisble;
	
	public event NoParameterEvent Event_MGame_GUI_ShowRelayButton;
	
	public event NoParameterEvent Event_MGame_GUI_ShowHpHelo;
	public event NoParameterEvent Event_MGame_GUI_HideHpHelo;
	
	public event OneStringParameterEvent Event_MGame_GUI_InitEmoSystem;
	public event RoleEmoEnumParameterEvent Event_MGame_GUI_ChangeEmo;
	public event RoleEmoEnumFloatParameterEvent Event_MGame_GUI_ChangeEmoAutoRegain;
	
	public event OneIntParameterEvent Event_MGame_GUI_UseItemTips;
	
	public event GuiBossHpSliderVisibleHandle Event_MGame_GUI_BossHpSliderVisbleChange;
	public event BossHpChangeHandle Event_MGame_BossHpChange;
	public event OneFloatParameterEvent Event_MGame_GUI_EscapeTimerChange;
	public event NoParameterEvent Event_MGame_GUI_ShowBossBonusTips;
	public event NoParameterEvent Event_MGame_GUI_ShowSuperBonusTips;
	public event OneStringParameterEvent Event_MGame_GUI_ShowGroupBonusTips;
	public event NoParameterEvent Event_MGame_UseDoraUniqueSkill;
	public event GUIItemNameFlyEvent Event_MGame_GUI_ItemNameFly;
	public event GUIAddScoreTipsTextEvent Event_MGame_GUI_AddScoreTipsText;
	public event OneIntParameterEvent Event_MGame_GUI_ComboTipsText;
	public event OneIntParameterEvent Event_MGame_GUI_ShowMapName;
	public event NoParameterEvent Event_MGame_GUI_ShowSpeedup;
	public event OneBoolParameterEvent Event_MGame_GUI_ShowWarning;
	
	public event OneBoolParameterEvent Event_MGame_GUI_ChangBonusSlideState;
	public event OneBoolParameterEvent Event_MGame_GUI_HideBonusSlide;

	
	public event OneBoolParameterEvent Event_MGame_GUI_SkillButtonVisble;
	public event OneBoolParameterEvent Event_MGame_GUI_SkillButtonStateChange;
	
	public event System.Action<float,float> Event_MGame_GUI_SkillButtonVauleChange;
	public event System.Action<int> Event_MGame_GUI_ChangePetIcon;
	
	
	public event NoParameterEvent Event_MGame_GUI_ShowOpenWeaponTips;
	
	/// <summary>
	/// Handlers get the mission type, then two strings in the left, right order given to
	/// TriggerEvent_MGame_GUI_ShowStageName.
	/// </summary>
	public event System.Action<MGameMain.MissionType,string,string> Event_MGame_GUI_ShowStageName;
	
	public event System.Action<float> Event_MGame_GUI_ShowUseShopItemName;
	
	public event System.Action<int> Event_MGame_GUI_CloseComboReward;
	public event System.Action Event_MGame_GUI_ShowSkyTouchTips;
	
	public event System.Action<int> Event_MGame_GUI_ShowSkillName;
	
	public event System.Action Event_MGame_GUI_ShopShieldBroken;
	
	/// <summary>
	/// Shares the GUIItemNameFlyEvent signature, so its handlers take a Vector2 then an int, the
	/// same as Event_MGame_GUI_ItemNameFly handlers.
	/// </summary>
	public event GUIItemNameFlyEvent Event_MGame_GUI_TipsText;
	
	public event System.Action<bool> Event_MGame_GUI_ChangePauseButtonVisble;
	
	public event System.Action<int> Event_MGame_OnReliveGiftBoardHide;
	public event System.Action<bool> Event_MGame_OnStrengthReliveHandle;
	
	
	
	public event System.Action<int> Event_MGame_ChangeNextDistanceReward;
	public event System.Action Event_MGame_ChoseNextDistanceReward;
	
	public event System.Action<bool> Event_MGame_ChangeDistanceProgressActivate;
	public event System.Action<bool> Event_MGame_ChangeDistanceProgressVisle;
	public event System.Action<float> Event_MGame_ChangeDistanceProgressValue;
	
	public event System.Action<float> Event_MGame_StartStageClearMask;
	#endregion

	#region 事件参数类型	
	/// <summary>
	/// Each delegate fixes the parameter list of the events that use it. A handler must match that
	/// list exactly to be attached with +=.
	/// </summary>
	public delegate void PlayerBuffChangeDelegate(string buffName,bool addOrRemove);
	
	//参数类型委托
	public delegate void NoParameterEvent();
	public delegate void OneStringParameterEvent(string str);
	public delegate void OneFloatParameterEvent(float f);
	public delegate void OneIntParameterEvent(int a);
	
	public delegate void OneBoolParameterEvent(bool b);
	
	public delegate void RoleEmoEnumParameterEvent(RoleEmo emo);
	/// <summary>
	/// The float after the emotion is the value passed as derlyRegain by
	/// TriggerEvent_MGame_GUI_ChangeEmoAutoRegain.
	/// </summary>
	public delegate void RoleEmoEnumFloatParameterEvent(RoleEmo emo,float derly);
	
	public delegate void BatteryChangeHandle(float current,float max);
	public delegate void BossHpChangeHandle(float now, float max);
	
	public delegate void GuiBossHpSliderVisibleHandle(PguiBossHpSlider.Type type,bool visible);
	public delegate void GUI_ButtonActive_Handle(bool visble,ControlButton key);
	
	public delegate void GUIIipsTextEvent(int id);
	
	/// <summary>
	/// Takes the position first and the item second, the reverse of GUIAddScoreTipsTextEvent.
	/// Because the two parameter types differ, passing the arguments in the wrong order fails to
	/// compile.
	/// </summary>
	public delegate void GUIItemNameFlyEvent(Vector2 pos,int item);
	
	public delegate void GUIAddScoreTipsTextEvent(int score,Vector2 pos);
	#endregion
	
	
	/// <summary>
	/// Creates the instance lazily on the first call. It then returns that same object until Clear
	/// resets the field, after which a new, empty instance is made.
	/// </summary>
	public static GameEventCanter GetInstance()
	{
		if(eventCanter == null)
		{
			eventCanter = new GameEventCanter();
		}
		return eventCanter;
	}
	
	/// <summary>
	/// Only drops the static reference. The old instance keeps its attached handlers and still
	/// works for anyone holding it, while later GetInstance callers get a new instance with none
	/// attached, so listeners must subscribe again to hear those callers.
	/// </summary>
	public void Clear()
	{
		eventCanter = null;
	}
	
	#region 事件触发
	/// <summary>
	/// Invoking an event that has no handlers would throw NullReferenceException, so each trigger
	/// checks for null first and otherwise does nothing. Handlers run in the order they were
	/// attached; if one throws, the rest are skipped and the exception reaches the caller of the
	/// trigger.
	/// </summary>
	public void TriggerEvent_MGame_BeforeInit()
	{
		if(Event_MGame_BeforeInit != null)
		{
			Event_MGame_BeforeInit();
		}
	}	
	/// <summary>
	/// GameInput attaches its GameInit handler here in Awake. GameInput reacts only if its Awake
	/// ran before this trigger is called on the same instance.
	/// </summary>
	public void TriggerEvent_MGame_Init()
	{
		if(Event_MGame_Init != null)
		{
			Event_MGame_Init();
		}
	}
	
	public void TriggerEvent_MGame_Ready()
	{
		if(Event_MGame_Ready != null)
		{
			Event_MGame_Ready();
		}
	}
	
	public void TriggerEvent_MGame_GameStart()
	{
		if(Event_MGame_GameStart != null)
		{
			Event_MGame_GameStart();
		}
	}
	
	public void TriggerEvent_MGame_GamePause()
	{
		if(Event_MGame_GamePause != null)
		{
			Event_MGame_GamePause();
		}
	}
	
	public void TriggerEvent_MGame_EnterBonustime()
	{
		if(Event_MGame_EnterBonustime != null)
		{
			Event_MGame_EnterBonustime();
		}
	}
	
	public void TriggerEvent_MGame_ExitBonustime()
	{
		if(Event_MGame_ExitBonustime != null)
		{
			Event_MGame_ExitBonustime();
		}
	}
	
	/// <summary>
	/// Forwards addedTime unchanged to every BonusTimeUp handler; no range is checked.
	/// </summary>
	public void TriggerEvent_MGame_BonusTimeUp(float addedTime)
	{
		if(Event_MGame_BonusTimeUp != null)
		{
			Event_MGame_BonusTimeUp(addedTime);
		}
	}

	/// <summary>
	/// The null != comparison behaves the same as the != null checks in the other triggers.
	/// </summary>
	public void TriggerEvent_MGame_StartDash(float time)
	{
		if (null != Event_MGame_StartDash)
		{
			Event_MGame_StartDash(time);
		}
	}
	
	
	public void TriggerEvent_MGame_Relay()
	{
		if(Event_MGame_Relay != null)
		{
			Event_MGame_Relay();
		}
	}
	
	public void TriggerEvent_MGame_DeadDash()
	{
		if(Event_MGame_DeadDash != null)
		{
			Event_MGame_DeadDash();
		}
	}
	
	public void TriggerEvent_MGame_StoryStageClear()
	{
		if(Event_MGame_StoryStageClear != null)
		{
			Event_MGame_StoryStageClear();
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowBattery(bool showed)
	{
		if(Event_MGame_GUI_ShowBattery != null)
		{
			Event_MGame_GUI_ShowBattery(showed);
		}
	}
	
	/// <summary>
	/// The method name ends in Chang while the event it raises is Event_MGame_BatteryChange.
	/// Arguments go through as current, then max.
	/// </summary>
	public void TriggerEvent_MGame_BatteryChang(float current,float max)
	{
		if(Event_MGame_BatteryChange != null)
		{
			Event_MGame_BatteryChange(current,max);
		}
	}
	
	/// <summary>
	/// A true or false flag reaches handlers as given. Nothing here records which buffs are active,
	/// so repeated calls with the same name are all delivered.
	/// </summary>
	public void TriggerEvent_Player_BuffChange(string buffName,bool addOrRemove)
	{
		if(Event_Player_BuffChange != null)
		{
			Event_Player_BuffChange(buffName,addOrRemove);
		}
	}
	
	/// <summary>
	/// Passes the role id string through unchanged, including null or empty values.
	/// </summary>
	public void TriggerEvent_Player_RoleChanged(string newRoleID)
	{
		if(null != Event_Player_RoleChanged)
		{
			Event_Player_RoleChanged(newRoleID);
		}
	}
	
	/// <summary>
	/// jumpNumber is forwarded as is; any meaning of its range is left to the handlers.
	/// </summary>
	public void TriggerEvent_Player_Jump(int jumpNumber)
	{
		if(Event_Player_Jump != null)
		{
			Event_Player_Jump(jumpNumber);
		}
	}


	public void TriggerEvent_Player_Land(bool isLand)
	{
		if(Event_Player_Land != null)
		{
			Event_Player_Land(isLand);
		}
	}
	
	public void TriggerEvent_Player_Slide(bool slide)
	{
		if(Event_Player_Slide != null)
		{
			Event_Player_Slide(slide);
		}
	}
	
	public void TriggerEvent_SkyMode_GainItem(int itemID)
	{
		if(Event_SkyMode_GainItem != null)
		{
			Event_SkyMode_GainItem(itemID);
		}
	}
	
	public void TriggerEvent_BossMode_GainDorayaki()
	{
		if(null != Event_BossMode_GainDorayaki)
		{
			Event_BossMode_GainDorayaki();
		}
	}
	
	/// <summary>
	/// index and firePos go to handlers in that order, matching System.Action&lt;int,Vector2&gt;.
	/// </summary>
	public void TriggerEvent_BossMode_FireButtleForGainItem(int index,Vector2 firePos)
	{
		if(null != Event_BossMode_FireButtleForGainItem)
		{
			Event_BossMode_FireButtleForGainItem(index,firePos);
		}
	}
	
	
	public void TriggerEvent_MGame_GUI_BonustimeProgressBarChang(float f)
	{
		if(Event_MGame_GUI_BonustimeProgressBarChang != null)
		{
			Event_MGame_GUI_BonustimeProgressBarChang(f);
		}
	}
	
	public void TriggerEvent_MGame_GUI_BossPostionChang(float f)
	{
		if(Event_MGame_GUI_BossPostionChang != null)
		{
			Event_MGame_GUI_BossPostionChang(f);
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowStartDashButton()
	{
		if(Event_MGame_GUI_ShowStartDashButton != null)
		{
			Event_MGame_GUI_ShowStartDashButton();
		}
	}
	
	/// <summary>
	/// key defaults to ControlButton.All, so a call with only the bool passes ControlButton.All to
	/// the handlers.
	/// </summary>
	public void TriggerEvent_Mgame_GUI_ControlButtonActive(bool visble, ControlButton key = ControlButton.All)
	{
		if(Event_Mgame_GUI_ControlButtonActive != null)
		{
			Event_Mgame_GUI_ControlButtonActive(visble,key);
		}
	}
	
	public void TriggerEvent_Mgame_GUI_ControlButtonVisble(bool visble)
	{
		if(Event_Mgame_GUI_ControlButtonVisble != null)
		{
			Event_Mgame_GUI_ControlButtonVisble(visble);
		}
	}
	
	public void TriggerEvent_MGame_Gui_TouchBarVisble(bool visble)
	{
		if(Event_MGame_Gui_TouchBarVisble != null)
		{
			Event_MGame_Gui_TouchBarVisble(visble);
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowRelayButton()
	{
		if(Event_MGame_GUI_ShowRelayButton != null)
		{
			Event_MGame_GUI_ShowRelayButton();
		}
	}

	public void TriggerEvent_MGame_GUI_ShowHpHelo()
	{
		if(Event_MGame_GUI_ShowHpHelo != null)
		{
			Event_MGame_GUI_ShowHpHelo();
		}
	}
	
	public void TriggerEvent_MGame_GUI_HideHpHelo()
	{
		if(Event_MGame_GUI_HideHpHelo != null)
		{
			Event_MGame_GUI_HideHpHelo();
		}
	}
	
	public void TriggerEvent_MGame_GUI_InitEmoSystem(string str)
	{
		if(Event_MGame_GUI_InitEmoSystem != null)
		{
			Event_MGame_GUI_InitEmoSystem(str);
		}
	}
	
	public void TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo emo)
	{
		if (Event_MGame_GUI_ChangeEmo != null)
		{
			Event_MGame_GUI_ChangeEmo(emo);
		}
	}
	
	/// <summary>
	/// derlyRegain reaches handlers as the second, float argument of
	/// RoleEmoEnumFloatParameterEvent.
	/// </summary>
	public void TriggerEvent_MGame_GUI_ChangeEmoAutoRegain(RoleEmo emo,float derlyRegain)
	{
		if (Event_MGame_GUI_ChangeEmoAutoRegain != null)
		{
			Event_MGame_GUI_ChangeEmoAutoRegain(emo,derlyRegain);
		}
	}
	
	public void TriggerEvent_MGame_GUI_UseItemTips(int id)
	{
		if(Event_MGame_GUI_UseItemTips != null)
		{
			Event_MGame_GUI_UseItemTips(id);
		}
	}
	
	/// <summary>
	/// Named without the MGame prefix, but it raises Event_MGame_GUI_BossHpSliderVisbleChange with
	/// type first and visible second.
	/// </summary>
	public void TriggerEvent_GUI_BossHpSliderVisbleChange(PguiBossHpSlider.Type type,bool visible)
	{
		if(Event_MGame_GUI_BossHpSliderVisbleChange != null)
		{
			Event_MGame_GUI_BossHpSliderVisbleChange(type,visible);
		}
	}
	
	/// <summary>
	/// Raises Event_MGame_BossHpChange with now and max as given. Any ratio is left to handlers:
	/// for example, 30 and 120 give a fill of 0.25.
	/// </summary>
	public void TriggerEvent_GUI_BossHpChange(float now, float max)
	{
		if(Event_MGame_BossHpChange != null)
		{
			Event_MGame_BossHpChange(now, max);
		}
	}
	
	public void TriggerEvent_GUI_EscapeTimerChange(float vaule)
	{
		if(Event_MGame_GUI_EscapeTimerChange != null)
		{
			Event_MGame_GUI_EscapeTimerChange(vaule);
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowBossBonusTips()
	{
		if(Event_MGame_GUI_ShowBossBonusTips != null)
		{
			Event_MGame_GUI_ShowBossBonusTips();
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowSuperBonusTips()
	{
		if(Event_MGame_GUI_ShowSuperBonusTips != null)
		{
			Event_MGame_GUI_ShowSuperBonusTips();
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowGroupBonusTips(string text)
	{
		if(Event_MGame_GUI_ShowGroupBonusTips != null)
		{
			Event_MGame_GUI_ShowGroupBonusTips(text);
		}
	}

	public void TriggerEvent_MGame_UseDoraUniqueSkill()
	{
		if(Event_MGame_UseDoraUniqueSkill != null)
		{
			Event_MGame_UseDoraUniqueSkill();
		}
	}
	
	/// <summary>
	/// Position comes first, then the item int, matching GUIItemNameFlyEvent.
	/// </summary>
	public void TriggerEvent_MGame_GUI_ItemNameFly(Vector2 pos,int item)
	{
		if(Event_MGame_GUI_ItemNameFly != null)
		{
			Event_MGame_GUI_ItemNameFly(pos,item);
		}
	}
	
	/// <summary>
	/// Score comes first, then position, matching GUIAddScoreTipsTextEvent.
	/// </summary>
	public void TriggerEvent_MGame_GUI_AddScoreTipsText(int score,Vector2 pos)
	{
		if(Event_MGame_GUI_AddScoreTipsText != null)
		{
			Event_MGame_GUI_AddScoreTipsText(score,pos);
		}
	}
	
	public void TriggerEvent_MGame_GUI_ComboTipsText(int combo)
	{
		if(Event_MGame_GUI_ComboTipsText != null)
		{
			Event_MGame_GUI_ComboTipsText(combo);
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowMapName(int stageID)
	{
		if(Event_MGame_GUI_ShowMapName != null)
		{
			Event_MGame_GUI_ShowMapName(stageID);
		}	
	}
	
	public void TriggerEvent_MGame_GUI_ShowSpeedup()
	{
		if(Event_MGame_GUI_ShowSpeedup != null)
		{
			Event_MGame_GUI_ShowSpeedup();
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowWarning(bool showOrHide)
	{
		if(Event_MGame_GUI_ShowWarning != null)
		{
			Event_MGame_GUI_ShowWarning(showOrHide);
		}
	}
	
	
	public void TriggerEvent_MGame_GUI_ChangBonusSlideState(bool bonus)
	{
		if(Event_MGame_GUI_ChangBonusSlideState != null)
		{
			Event_MGame_GUI_ChangBonusSlideState(bonus);
		}
	}
	
	public void TriggerEvent_MGame_GUI_HideBonusSlide(bool hide)
	{
		if(Event_MGame_GUI_HideBonusSlide != null)
		{
			Event_MGame_GUI_HideBonusSlide(hide);
		}
	}
	
	public void TriggerEvent_MGame_GUI_SkillButtonVisble(bool visble)
	{
		if(Event_MGame_GUI_SkillButtonVisble != null)
		{
			Event_MGame_GUI_SkillButtonVisble(visble);
		}
	}
	
	public void TriggerEvent_MGame_GUI_SkillButtonStateChange(bool full)
	{
		if(Event_MGame_GUI_SkillButtonStateChange != null)
		{
			Event_MGame_GUI_SkillButtonStateChange(full);
		}
	}
	
	/// <summary>
	/// Follows the same now, max order as the boss HP trigger. A max of zero reaches handlers
	/// unchanged, with no guard here.
	/// </summary>
	public void TriggerEvent_MGame_GUI_SkillButtonVauleChange(float now,float max)
	{
		if(null != Event_MGame_GUI_SkillButtonVauleChange)
		{
			Event_MGame_GUI_SkillButtonVauleChange(now,max);
		}
	}
	
	public void TriggerEvent_MGame_GUI_ChangePetIcon(int id)
	{
		if(null != Event_MGame_GUI_ChangePetIcon)
		{
			Event_MGame_GUI_ChangePetIcon(id);
		}
	}
	
	
	public void TriggerEvent_MGame_GUI_ShowOpenWeaponTips()
	{
		if(Event_MGame_GUI_ShowOpenWeaponTips != null)
		{
			Event_MGame_GUI_ShowOpenWeaponTips();
		}
	}
	
	
	/// <summary>
	/// All three arguments are forwarded in order; a null left or right string is not replaced.
	/// </summary>
	public void TriggerEvent_MGame_GUI_ShowStageName(MGameMain.MissionType type,string left,string right)
	{
		if(null != Event_MGame_GUI_ShowStageName)
		{
			Event_MGame_GUI_ShowStageName(type,left,right);
		}
	}
	
	
	public void TriggerEvent_MGame_GUI_ShowUseShopItemName(float y)
	{
		if(null != Event_MGame_GUI_ShowUseShopItemName)
		{
			Event_MGame_GUI_ShowUseShopItemName(y);
		}
	}
	
	public void TriggerEvent_MGame_GUI_CloseComboReward(int count)
	{
		if(null != Event_MGame_GUI_CloseComboReward)
		{
			Event_MGame_GUI_CloseComboReward(count);
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowSkyTouchTips()
	{
		if(null != Event_MGame_GUI_ShowSkyTouchTips)
		{
			Event_MGame_GUI_ShowSkyTouchTips();
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShowSkillName(int roleID)
	{
		if(null != Event_MGame_GUI_ShowSkillName)
		{
			Event_MGame_GUI_ShowSkillName(roleID);
		}
	}
	
	public void TriggerEvent_MGame_GUI_ShopShieldBroken()
	{
		if(null != Event_MGame_GUI_ShopShieldBroken)
		{
			Event_MGame_GUI_ShopShieldBroken();
		}
	}
	
	public void TriggerEvent_MGame_GUI_ChangePauseButtonVisble(bool visble)
	{
		if(null != Event_MGame_GUI_ChangePauseButtonVisble)
		{
			Event_MGame_GUI_ChangePauseButtonVisble(visble);
		}
	}

	
	/// <summary>
	/// The int argument is forwarded unchanged to OnReliveGiftBoardHide handlers.
	/// </summary>
	public void TriggerEvent_MGame_OnReliveGiftBoardHide(int i)
	{
		if(null != Event_MGame_OnReliveGiftBoardHide)
		{
			Event_MGame_OnReliveGiftBoardHide(i);
		}
	}
	
	/// <summary>
	/// Handlers receive succes as given, true or false.
	/// </summary>
	public void TriggerEvent_MGame_OnStrengthReliveHandle(bool succes)
	{
		if(null != Event_MGame_OnStrengthReliveHandle)
		{
			Event_MGame_OnStrengthReliveHandle(succes);
		}
	}
	
	public void TriggerEvent_MGame_ChangeNextDistanceReward(int distance)
	{
		if(null != Event_MGame_ChangeNextDistanceReward)
		{
			Event_MGame_ChangeNextDistanceReward(distance);
		}
	}
	
	public void TriggerEvent_MGame_ChoseNextDistanceReward()
	{
		if(null != Event_MGame_ChoseNextDistanceReward)
		{
			Event_MGame_ChoseNextDistanceReward();
		}
	}
	
	
	public void TriggerEvent_MGame_ChangeDistanceProgressActivate(bool activate)
	{
		if(null != Event_MGame_ChangeDistanceProgressActivate)
		{
			Event_MGame_ChangeDistanceProgressActivate(activate);
		}
	}
	
	/// <summary>
	/// The method and its event share the Visle spelling, so a search for one finds the other.
	/// </summary>
	public void TriggerEvent_MGame_ChangeDistanceProgressVisle (bool visble)
	{
		if(null != Event_MGame_ChangeDistanceProgressVisle)
		{
			Event_MGame_ChangeDistanceProgressVisle (visble);
		}
	}

	
	public void TriggerEvent_MGame_ChangeDistanceProgressValue(float value)
	{
		if(null != Event_MGame_ChangeDistanceProgressValue)
		{
			Event_MGame_ChangeDistanceProgressValue(value);
		}
	}
	
	
	/// <summary>
	/// Forwards vaule unchanged to Event_MGame_StartStageClearMask handlers.
	/// </summary>
	public void TriggerEvent_MGame_StartStageClearMask(float vaule)
	{
		if(null != Event_MGame_StartStageClearMask)
		{
			Event_MGame_StartStageClearMask(vaule);
		}
	}
	#endregion
	
}
