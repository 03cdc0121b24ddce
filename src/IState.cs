/*
 * Lets a state be set up from an untyped ArrayList of values.
 */
using UnityEngine;
using System.Collections;

public interface IState {
    //面板初始化数据
    void initWithData(ArrayList parma);
}
