/*
 * Holds one effect entry: an ID that picks the effect, and its amount.
 */
using System;

[Serializable]
public class UnknownBoxSingleHoldStatus
{
	public int holdStatusID;

	public float holdStatusVaule;
}
