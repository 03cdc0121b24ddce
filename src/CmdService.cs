/*
 * Declares a static StreamWriter field; the constructor and both static methods have empty bodies.
 */
using UnityEngine;
using System.IO;


class CmdService
{
	private static StreamWriter consoleOutputWriter;
	
	public CmdService ()
	{

	}
	
	public static void useCmd()
	{
	}
	
	public static void freeCmd()
	{
	}
}
