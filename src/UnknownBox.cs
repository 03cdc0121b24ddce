/*
 * Unity serializes this class, so its entries can be edited in the inspector.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UnknownBox
{
	public List<UnknownBoxSingleHoldStatus> holdstatuss;
}
