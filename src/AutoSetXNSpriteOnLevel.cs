/*
 * Turns a level or amount into a sprite frame. Refresh computes the frame index from the chosen
 * source, and Update pushes it to the sprite whenever it differs. Action is set once in Start,
 * just before the first Refresh.
 */
using System;
using static Config;
using UnityEngine;

public class AutoSetXNSpriteOnLevel : MonoBehaviour
{
    public enum XNSpriteLevel
    {
        ROLE_HP = 0,
        ITEM_LV = 1,
        DORAEMON_LV = 2,
        DORAEMON_POWER = 3,
        DORAEMON_EQUID = 4,
        DORAEMON_SKILL = 5,
        ENERGY = 6
    }

    public XNSpriteLevel view;
    public XNSprite sprite;
    public int action;
    public int arg;
    private int level;

    // Use this for initialization
    void Start()
    {
        sprite.Action = action;
        Refresh();
    }

    // Update is called once per frame
    void Update()
    {
        if (sprite.SequenceFrame != level)
        {
            sprite.SequenceFrame = level;
        }
    }

    public void Refresh()
    {
        SourcesManager mgr = SourcesManager.Instance;
        switch (view)
        {
            case XNSpriteLevel.ENERGY:
                int eng = Mathf.FloorToInt(mgr.GetEnergy());
                // Energy is floored and then capped at 5, so 3.9 gives frame 3 and 7.2 gives frame
                // 5.
                level = eng > 5 ? 5 : eng;
                break;
            case XNSpriteLevel.ROLE_HP:
                // Subtracts 1 so level 1 maps to frame 0. A level of 0 becomes -1, which the clamp
                // below turns back into 0.
                level = mgr.GetRoleLevel((ushort) arg) - 1;
                break;
            case XNSpriteLevel.DORAEMON_LV:
                level = mgr.GetDoraemonLevel((ushort) arg) - 1;
                break;
            case XNSpriteLevel.ITEM_LV:
                level = mgr.GetStageItemLevel((ushort) arg);
                break;
            case XNSpriteLevel.DORAEMON_POWER:
            case XNSpriteLevel.DORAEMON_EQUID:
            case XNSpriteLevel.DORAEMON_SKILL:
                // This depends on the enum values 3, 4 and 5, which map POWER to index 0, EQUID to
                // 1 and SKILL to 2. Renumbering the enum changes which upgrade item is read.
                int index = (int) view - 3;
                level = mgr.GetDoraemonUpgradeItemLevel(index);
                break;
        }

        // Keeps the frame index from going negative.
        if (level < 0)
        {
            level = 0;
        }
    }
}
