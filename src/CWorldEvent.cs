/*
 * Delegate types for callbacks; MyEventHandler takes any number of objects and returns an object.
 */
using UnityEngine;

public delegate object MyEventHandler(params object[] objs);
public delegate void CLoadEventHandler();
public delegate void CLoadEventHandlerParamInt(int nData);
public delegate void VoidDelegateEventHandler();
public delegate void GameObjectDelegateEventHandler(GameObject go);
