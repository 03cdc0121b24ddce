/*
 * Declares a callback type taking one untyped object argument.
 */
using System;
using UnityEngine;

public delegate void AsynEventDelegate(System.Object value);
