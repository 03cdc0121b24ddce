/*
 * Overrides the sprite size with the width and height set on this component.
 */
using UnityEngine;

public class CustomSizeItem : ItemBase
{

    public float width;
    public float height;

    protected override void SetSize()
    {
        spriteWidth = width;
        spriteHeight = height;
    }
}
