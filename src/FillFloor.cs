/*
 * Floor subclass whose setup just calls the base Floor initialization.
 */
using UnityEngine;

public class FillFloor : Floor
{
    protected override void Node_Init()
    {
        base.Node_Init();
    }
}
