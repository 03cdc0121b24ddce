using System;
using System.Collections;

/// <summary>
/// How a table is read for Configer and DataRWiter: doNow and doWait read a config file and hand
/// its text to the callback; getPath(0) is the folder the player's data is kept in.
/// </summary>
public interface ILoad
{
	IEnumerator doNow(string fp, Action<string> d_now);
	IEnumerator doWait(string fp, Action<string> d_wait);
	string getPath(int index);
}
