/*
 * Plain value struct holding one pet's order, skill ID, skill parameters and bonus values.
 */
using UnityEngine;

public struct PetData
{
    public int petOrder; //宠物的顺序 
    public string petSkillId; //宠物技能ID
    public float[] petSkillParams;
    public int addedBossAttack; //给BOSS/MOB带来的额外伤害数  
    public int addedRoleSpeed; //给玩家带来的额外移动速度
};
