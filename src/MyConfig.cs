/*
 * Server type ids and the extension for encrypted files; isConnected passes SERVER_TYPE_GAME.
 */
using UnityEngine;

public class MyConfig
{

    public MyConfig()
    {}

    public static int SERVER_TYPE_LOGIN =  1;
    public static int SERVER_TYPE_GAME	= 2;
	public static string ENCRYPT_FILE_EXT = ".ept4";
}
