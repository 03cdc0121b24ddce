/*
 * Enum of stage node movement kinds with implicit values 0 to 6, so reordering members shifts
 * them.
 */
using UnityEngine;

public enum StageNodeMovementType
{
    None,                       //  0 :静止 
    DistancePlayAnime,          //  1 :距离内播放动画
    VerticalMove,                    //  2 :竖直上下
    Sinusoid,                   //  3 :正弦运动
    HorizontalMove,             //  4 :地面同气球同方向移动
    CustomSpeed,             //  5 :带有自己速度符号的运动 
    DistanceMove,                     //  6 :小于距离则撤销同方向的移动
}
