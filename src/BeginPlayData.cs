/*
 * Plain data holder for starting a play: a mode, plus the ids and levels of the chosen role,
 * cosplay, weapon and copter, with a parallel try_ set of the same fields.
 */
using UnityEngine;

public class BeginPlayData
{
    public int mode;

    //role 
    public int selected_role_id;
    public int selected_doraemon_cosplay;
    public int selected_weapon;
    public int selected_copter;

    public int role_level;
    public int doraemon_level;
    public int weapon_level;

    //try
    public int try_role_id;
    public int try_doraemon_cosplay;
    public int try_weapon;
    public int try_copter;

    public int try_role_level;
    public int try_doraemon_level;
    public int try_weapon_level;

}
