/*
 * Drives an XNSprite from arg every frame. With with_anima set, arg picks the animation Action;
 * otherwise arg picks a still frame within the action set in Start.
 */
using System;
using UnityEngine;

public class AutoSetXNSpriteOnRole : MonoBehaviour
{
    public XNSprite sprite;
    public int action;
    public int frame;
    public bool with_anima;
    public int arg;

    // Use this for initialization
    void Start()
    {
        sprite.Action = action;
    }

    // Update is called once per frame
    void Update()
    {
        if (with_anima)
        {
            if (sprite.Action != arg)
            {
                sprite.Action = arg;
            }
        }
        else
        {
            if (sprite.SequenceFrame != arg)
            {
                sprite.SequenceFrame = arg;
            }
        }
    }
}
