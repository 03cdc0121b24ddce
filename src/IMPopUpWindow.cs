/*
 * Window contract to open with JSON info and a string callback, close, or pause.
 */
using System;
using UnityEngine;

public interface IMPopUpWindow 
{
   void OpenWindow(string infoJson, System.Action<string> callBack);
   void CloseWindow();
   void PauseWindow(bool pause);
}
