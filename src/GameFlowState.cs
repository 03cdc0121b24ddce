using UnityEngine;


/// <summary>
/// Values are fixed explicitly, so renumbering changes any stored or cast integer.
/// </summary>
public enum GameFlowState
{
    ready = 0,                          //游戏准备     
    normal = 1,						   //游戏正常状态          
    bonustime = 2,                      //奖励阶段（随机获得奖励，会话奖励阶段）  
    storyStageClear = 3,				   //进入奇遇关  
    changeEffect = 4,					  //转场阶段
    bossMode = 5,						 //BOSS挑战
    flyMode = 6,						//飞翔模式
    callBoss = 7,                        //唤出BOSS
    enterBossCarinal = 8                //进入主神空间
}
