/*
 * Loads a role's standby animation into an XNSprite. Refresh picks the sprite path by view and
 * marks it pending, and the next Update applies it once through SetSprite. If Refresh is called
 * several times in one frame, only the last path is used.
 */
using System;
using UnityEngine;
using static Config;

public class AutoSetXNSpriteOnSelectedRole : MonoBehaviour
{
    public XNSprite sprite;
    public int action;
    public int frame;
    public XNSpriteView view;
    public float framespeed = 30;

    private string temp_value;
    private bool refreshed = false;

    // Use this for initialization
    void Start()
    {
        sprite.frameSpeed = framespeed;
        Refresh();
    }

    void Update()
    {
        if (!refreshed)
        {
            sprite.SetSprite(temp_value, 1, "_ngui");
            refreshed = true;
        }
    }

    public void Refresh()
    {
        sprite.Action = action;
        switch (view)
        {
        	case XNSpriteView.WINDOW_SELECTED_SHOWING_ROLE:
        	{
        		object id =
					WindowManager.GetInstance().GetParamaByKey(WindowKey.ROLE, "showing_role_id");
				// Convert.ToInt32 turns a missing (null) parameter into 0, which selects the first
				// entry of role_standby_anima. Any value must be a valid index into that array.
				int val = Convert.ToInt32(id);

				temp_value = Config.Instance.role_standby_anima[val];
				refreshed = false;
        	}
        		break;

            case XNSpriteView.ROLE:
                temp_value =
               Config.Instance.role_standby_anima[(int)SourcesManager.Instance.GetSelectedRole()];
                refreshed = false;
                break;

            case XNSpriteView.DORAEMON:
                temp_value = "role_standby/dora00";
                refreshed = false;
                break;
        }
    }
}
