/*
 * Keeps a button sprite's frame in step with game state. Refresh works out a frame number from
 * SourcesManager for the chosen view and arg, and Update writes it to btn whenever they differ.
 * For costs the frame is the upgrade way (0 diamonds, 1 coins); for settings it reflects on or
 * off.
 */
using UnityEngine;


public class AutoSetFundButtonIcon : MonoBehaviour { 

	/// <summary>
	///button引用
	/// </summary>
	public XNSprite btn;
	public enum VIEW {ROLE_UNLOCK, ROLE_FULL_LEVEL, ROLE_UPGRADE, 
		DORAEMON_UNLOCK, DORAEMON_FULL_LEVEL, DORAEMON_UPGRADE, 
		STAGE_ITEM_UPGRADE,  
		BUY_ITEM, 
		SETTINGS } 

	public VIEW view;
	public int arg;
	
	/// <summary>
	/// Target frame. It starts at 0 and stays unchanged for views Refresh does not handle, such as
	/// BUY_ITEM.
	/// </summary>
	int tempframe;
	
	void Start(){
		Refresh();
	}
 

	/// <summary>
	/// This runs every frame, so any other change to btn's frame is undone.
	/// </summary>
	void Update(){ 
		if (btn.SequenceFrame != tempframe)
			btn.SequenceFrame = tempframe;
	}	

	public void Refresh(){
		SourcesManager sMgr = SourcesManager.Instance;
		switch (view){
			case VIEW.ROLE_UNLOCK:
				tempframe = sMgr.GetRoleUpgradeWay((ushort)arg, 0); 
				break;
			case VIEW.ROLE_UPGRADE:
				tempframe = sMgr.GetRoleUpgradeWay((ushort)arg, sMgr.GetRoleLevel((ushort)arg));
				break;
			case VIEW.DORAEMON_UNLOCK:
				tempframe = sMgr.GetDoraemonUpgradeWay((ushort)arg, 0);
				break;
			case VIEW.DORAEMON_UPGRADE:
				tempframe = sMgr.GetDoraemonUpgradeWay((ushort)arg, sMgr.GetDoraemonLevel((ushort)arg));
				break;
			case VIEW.ROLE_FULL_LEVEL:
				tempframe = 1;
				break;
			case VIEW.STAGE_ITEM_UPGRADE:
				tempframe = 1; 
				break;

            case VIEW.SETTINGS:
				switch (arg)
                {
                    case 0:
                        {
                            tempframe = sMgr.GetEnableSound() ? 0 : 1;
                        } break;
                    case 1:
                        {
                            tempframe = sMgr.GetEnableMusic() ? 0 : 1;
                        } break;
                    case 2:
                        {
                            tempframe = sMgr.GetEnableFluency() ? 0 : 1;
                        } break;
                    case 3:
                        {
                            tempframe = sMgr.IsVisiButton() ? 0 : 1;
                        } break;
                    case 4:
                        {
                            // Control placement is inverted: enabled gives frame 1, unlike the
                            // other settings.
                            tempframe = sMgr.IsRightJump() ? 1 : 0;
                        } break;
                }
        
				break;
		}
	}
}
