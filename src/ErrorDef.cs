/*
 * Integer error codes: zero for success, negative values for input, connection and buffer
 * failures, and 201 for game disconnection.
 */
using UnityEngine;

public class ErrorDef
{
	public static readonly int ERR_OK = 0;
	public static readonly int ERR_INVALID = -1;
	public static readonly int ERR_CONN_CLOSED = -2;
	public static readonly int ERR_LESS_DATA = -3;
	public static readonly int ERR_SMALL_BUFFER = -4;
	public static readonly int ERR_BAD_BUFFER = -5;
    /// <summary>
    /// Unlike the readonly codes above, this field can be reassigned at run time.
    /// </summary>
    public static int ERR_GAME_DISCONNECTION = 201;
}
