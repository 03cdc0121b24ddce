/*
 * Holds a two-dimensional integer array of gift data.
 */
using UnityEngine;

public class GiftContent
{
    public int[,] data;

    public GiftContent()
    {

    }
}
