/*
 * Value struct holding a role's stats, skill parameters, jump and blocking settings, pet ID and
 * revive requirements.
 */
using UnityEngine;

public struct RoleData
{
    public string roleID; //角色的名字
    public int roleOrder; //角色的顺序 
    public float[] roleSkillParams;
    public int roleHpMax; //角色的上限血量 

    //以下两个参数，Boss难度系数为1时，2人合体时，理论应该等于1时  
    public float mutliBossAttack; //角色独自出战时的，伤害系数；
    public int addedRoleSpeed; //给玩家带来的额外移动速度

    public bool mutliJumpAfterFallDrop; //掉落哪怕是最低的平台，依然可以二段跳
    public int roleJumpMax;

    //阻挡击中的概率 
    public float roleBlockingtProb;

    public string usedPetID;

    /// <summary>
    /// Like roleSkillParams, this is null in a default-constructed struct.
    /// </summary>
    public int[] reviveNeeded;
};
