/*
 * Skill contract for initialization from a pet and parameters, update, and uninstall.
 */
using UnityEngine;

public interface IPetSkill
{
    void InitSkill(PetBase pet, float[] vauleParams, string configParams);
    void UninstallSkill();
    void SkillUpdate();
}
