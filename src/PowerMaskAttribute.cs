using UnityEngine;

/// <summary>
/// Marks an int field as a bit set of PowerState slots, for the inspector's mask field.
/// </summary>
public class PowerMaskAttribute : PropertyAttribute
{
}
