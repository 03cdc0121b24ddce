/*
 * Keeps the XNSprite on the same GameObject playing the action in the action field, checking every
 * frame so a change to action takes effect on the next Update.
 */
using System;
using UnityEngine;

public class AutoSetSpriteAction : MonoBehaviour
{
    public int action;
    XNSprite sprite;
    void Start()
    {
        sprite = GetComponent<XNSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        if (sprite.Action != action)
        {
            sprite.Action = action;
        }
    }
}
