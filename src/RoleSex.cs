/*
 * Two-value enum with Man fixed at 0 and Woman implicitly 1.
 */
using UnityEngine;

public enum RoleSex
{
    Man = 0,
    Woman,
}
