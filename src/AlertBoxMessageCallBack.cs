/*
 * Interface for receiving an alert box result as an int index.
 */
using UnityEngine;

public interface AlertBoxMessageCallBack  {
	void OnMessage (int selected);
}
