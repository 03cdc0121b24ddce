/*
 * Contract for objects notified through OnTrigger with one untyped argument.
 */
using System;
using UnityEngine;


public interface IFrameEvent
{ 
  void OnTrigger(System.Object o);
}
