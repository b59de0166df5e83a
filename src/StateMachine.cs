/*
 * Declares parameterless void delegate types for state enter, exit and update callbacks.
 */
using UnityEngine;

public delegate void OnEnterHandler();
public delegate void OnExitHandler();
public delegate void OnUpdateHandler();
