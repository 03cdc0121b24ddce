/*
 * Pairs a float time with a gift id for one refresh entry.
 */
using UnityEngine;
public struct GiftRefresh
{
    public float time;
    public int gift_id;
}
