/*
 * Chooses which frame of an XNSprite to show from the view mode and arg. Refresh stores the frame
 * index, and Update copies it to the sprite whenever they differ, so a Refresh call is enough to
 * change the picture. Action is set once in Start, before the first Refresh.
 */
using System;
using UnityEngine;

public class AutoSetXNSpriteOnIcon : MonoBehaviour
{
    public enum VIEW
    {
        DEFAULT,
        ROLE_SKILL_ICON,
        ROLE_SKILL,
        STAGE_ITEM_ICON,
        SHOP_ITEM_ICON,
        DORAEMON_QUALITY,
        RANK_CROWN,
        RANK_CHAR_FACE,
        TASK_STATE,
        DORA_NAME,
        CHAR_NAME,
		GIFT_TITLE,
		ROLE_QUALITY,
    }

    public XNSprite sprite;
    public int action;
    public int arg;
    int frame;
    public VIEW view;

    void Start()
    {
        sprite.Action = action;
        Refresh();
    }

    // Update is called once per frame
    void Update()
    {
        if (sprite.SequenceFrame != frame)
        {
            sprite.SequenceFrame = frame;
        }
    }

    public void Refresh()
    {
        switch (view)
        {
            case VIEW.DEFAULT:
            case VIEW.STAGE_ITEM_ICON:
            case VIEW.SHOP_ITEM_ICON:
            case VIEW.CHAR_NAME:
			case VIEW.GIFT_TITLE:
                // These modes use arg directly as the frame index.
                frame = arg;
                break;
            case VIEW.ROLE_SKILL_ICON:
            case VIEW.ROLE_SKILL:
                frame = SourcesManager.Instance.GetRoleSkill((ushort) arg);
                break;
			case VIEW.ROLE_QUALITY:
				frame = 2;
				break;
            case VIEW.DORAEMON_QUALITY:
                frame = SourcesManager.Instance.GetDoraemonQuality((ushort)arg);
                break;
            case VIEW.RANK_CHAR_FACE:
                break;
            // Rows past the third (arg > 2) hide the crown with alpha 0 and keep the previous
            // frame. Rows 0 to 2 become visible and show frame arg.
            case VIEW.RANK_CROWN:
                if (arg > 2)
                {
                    sprite.alpha = 0;
                }
                else
                {
                    sprite.alpha = 1;
                    frame = arg;
                }
                break;
			case VIEW.TASK_STATE:
				frame = SourcesManager.Instance.GetTaskState(arg) ? 1 : 0;
				break;
			case VIEW.DORA_NAME:
				// Name frames start at 20, so arg 1 shows frame 21.
				frame = arg + 20;
                break;
        }
    }
}
