/*
 * Builds the role and pet tables used by gameplay. LoadConfig stores the completion callback and
 * starts Coro_LoadConfig. That coroutine launches a separate coroutine to read the global role
 * JSON, while it fills per-role HP and skill values and per-pet skill values synchronously from
 * SourcesManager. The callback fires only after the JSON callback has run, checked once a frame.
 */
using LitJson;
using System;
using System.Collections;
using UnityEngine;

public struct RoleConfig 
{
    public int[][] roleHp;  //KEY是 role，value是 hp
    public float[][][] roleSkillVaule;   //KEY是 role，value是 每一个等级下的 技能值

    /// <summary>
    /// Allocates only the per-role outer arrays; Coro_LoadConfig fills each role's levels.
    /// </summary>
    public RoleConfig(int roleCount) 
    {
        roleHp = new int[roleCount][];
        roleSkillVaule = new float[roleCount][][];
    }
}

public class ConfigLoader
{

    public RoleGlobalConfig roleGlobalConfig;
    public RoleConfig roleConfig;
    public float[][][] doraSkillVaule;

    private System.Action callback_OnComplete;

    private ConfigLoader() { }

    public static readonly ConfigLoader Single = new ConfigLoader();

    public void LoadConfig(MonoBehaviour executor, System.Action onComplete)
    {
        // Calling again before completion replaces the stored callback, so only the latest one
        // fires.
        callback_OnComplete = onComplete;

        executor.StartCoroutine(Coro_LoadConfig(executor));
    }

    private IEnumerator Coro_LoadConfig(MonoBehaviour executor)
    {
        // Set inside the JSON callback and polled by the wait loop at the end.
        bool globalOver = false;
        executor.StartCoroutine(VTools.LoadConfig("package/mg/role/role_global_config.json", (s) => {
            string jsonText = VTools.RemoveComment(s);
            JSONNode root = JSON.Parse(jsonText);
            roleGlobalConfig = new RoleGlobalConfig();
            roleGlobalConfig.killComboMaxTime = root["踩怪Combo最大时间"].AsFloat;
            roleGlobalConfig.killComboRewardSuperposeProb = root["踩怪Combo叠加倍数"].AsFloat;
            roleGlobalConfig.flyBonusDistanceForMetre = root["竹晴蜓飞行米数"].AsInt;
            globalOver = true;
        }));

        int roleCount = SourcesManager.Instance.GetRoleCount();
        roleConfig = new RoleConfig(roleCount);

        // HP is indexed [role][level] and skills [role][level][value], with 5 levels and 2 values
        // each; for example, 3 roles give 15 HP entries and 30 skill values.
        for (int i = 0; i < roleCount; i++)
        {
            int lvCount = 5;
            roleConfig.roleHp[i] = new int[lvCount];
            roleConfig.roleSkillVaule[i] = new float[lvCount][];
            for (int j = 0; j < lvCount; j++)
            {
                int skVauleCount = 2;
                roleConfig.roleHp[i][j] = SourcesManager.Instance.GetRoleHPValue(i, j);
                roleConfig.roleSkillVaule[i][j] = new float[skVauleCount];
                for (int k = 0; k < skVauleCount; k++)
                {
                    roleConfig.roleSkillVaule[i][j][k] = SourcesManager.Instance.GetRoleSkillValue(i, j, k);
                }
            }
        }

        int petCount = SourcesManager.Instance.GetDoraemonCount();
        doraSkillVaule = new float[petCount][][];
        for (int i = 0; i < petCount; i++)
        {
            int levelCount = 5;
            doraSkillVaule[i] = new float[levelCount][];
            for (int j = 0; j < levelCount; j++)
            {
                int sVauleCount = 2;
                doraSkillVaule[i][j] = new float[sVauleCount];
                for (int k = 0; k < sVauleCount; k++)
                {
                    doraSkillVaule[i][j][k] = SourcesManager.Instance.GetDoraemonSkillValue(i, j, k);
                }
            }
        }

        // With no callback the coroutine ends here without waiting for the JSON.
        if (callback_OnComplete != null)
        {
            while (true)
            {
                if (globalOver)
                {
                    callback_OnComplete();
                    break;
                }

                yield return 0;
            }
        }
    }
}
