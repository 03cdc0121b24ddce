/*
 * Wraps a single Texture2D used as a map logo.
 */
using UnityEngine;
public struct MapGuiTexture
{
    public Texture2D maplogo;
}
