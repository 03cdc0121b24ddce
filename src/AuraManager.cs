/*
 * Holds passive-skill data tables and returns entries by index: treasure passives from a
 * two-dimensional array by treasure id and level, inherent passives by id.
 */
using UnityEngine;


public class AuraManager : MonoBehaviour
{
    //宝物被动数据,2个数据为[宝物名id,宝物等级]
    public PassiveData[,] treasures;

    //自带被动数据
    //记录人物的自带被动技能，自带技能之和buff和debuff有些区别 1、对情况了如指掌 2、助跑时间不会被光环消失 自带技能包括道具技能修饰和系统技能修饰
    public PassiveData[] inherents;

    public PassiveData GetPassiveDataForTeavSure(int id, int level)
    {
        // Neither getter checks bounds; an index outside the array throws
        // IndexOutOfRangeException.
        return treasures [id, level];
    }

    public PassiveData GetPassiveDataForInherent(int id)
    {
        return inherents [id];
    }
}
