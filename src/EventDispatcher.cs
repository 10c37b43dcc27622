/*
 * Routes string-named events to lists of handlers and gathers what the handlers return. Regist and
 * UnRegist maintain the per-name lists. DispatchEvent calls each handler with the same argument
 * array and files each result in an EventRet, keyed by the handler's target type, or by the
 * declaring type for static methods. GetReturn<T> then finds a result by exact type or by walking
 * each key's base-type chain. GameWorld exposes one shared static dispatcher.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventRet
{
    private Dictionary<Type, object> allRet = new Dictionary<Type, object>();
    public EventRet()
    {
    }
    public void AddReturn(Type type, object obj)
    {
        // One slot per type: when two handlers' targets share a class, only the last result
        // survives.
        allRet[type] = obj;
    }

    public object GetReturn<T>()
    {
        object returnVal = null;
        allRet.TryGetValue(typeof(T), out returnVal);
        // A stored null counts as missing and falls through to the base-type search.
        if (returnVal != null)
        {
            return returnVal;
        }
        foreach (KeyValuePair<Type, object> kvp in allRet)
        {
            Type type = kvp.Key;
            // Example: GetReturn<A>() finds a result keyed by class B, which derives from A, once
            // BaseType steps from B to A.
            while (type != null)
            {
                if (type == typeof(T))
                {
                    return kvp.Value;
                }

                type = type.BaseType;
            }
        }
        Debug.LogError(typeof(T).Name + " Return Error ");
        return null;
    }
}

public partial class EventDispatcher
{
    private Dictionary<string, List<MyEventHandler>> listeners = new Dictionary<string, List<MyEventHandler>>();

    public EventDispatcher()
    {
    }

    private static EventDispatcher GameWorldEventDispatcher = new EventDispatcher();
    

    /// <summary>
    /// Attach handler to specific eventType
    /// </summary>        
    private void AddEventListener(string type, MyEventHandler handler)
    {
        if (string.IsNullOrEmpty(type))
        {
            return;
        }

        if (handler == null)
        {
            return;
        }

        List<MyEventHandler> handlerlist = null;
        if (!listeners.ContainsKey(type))
        {
            handlerlist = new List<MyEventHandler>();
            listeners.Add(type, handlerlist);
        }
        else
        {
            handlerlist = listeners[type];
        }

        // Duplicates are not checked: a handler added twice runs twice per dispatch, and each
        // UnRegist removes one occurrence.
        handlerlist.Add(handler);
    }

    /// <summary>
    /// Detach handler fromspecific eventType
    /// </summary>
    private void RemoveEventListener(string type, MyEventHandler handler)
    {
        if (string.IsNullOrEmpty(type))
        {
            return;
        }

        List<MyEventHandler> handlerlist = null;
        if (listeners.TryGetValue(type, out handlerlist))
        {
            if (handlerlist != null && handler != null)
            {
                if (handlerlist.Contains(handler))
                {
                    handlerlist.Remove(handler);
                }
            }
        }
    }

    /// <summary>
    /// run with all event handler of specific eventType with parameters
    /// </summary>        
    public EventRet DispatchEvent(string evt, params object[] objs)
    {
        EventRet result = new EventRet();

        if (string.IsNullOrEmpty(evt))
        {
            return result;
        }

        List<MyEventHandler> handlerlist;
        if (listeners.TryGetValue(evt, out handlerlist))
        {
            MyEventHandler handler = null;
            // The list is copied and its count read once. Handlers added during a dispatch do not
            // run in that dispatch, and ones removed during it are skipped.
            List<MyEventHandler> snapshot = new List<MyEventHandler>(handlerlist);
            int len = snapshot.Count;
            for (int i = 0; i < len; ++i)
            {
                object temp = null;

                handler = snapshot[i];
                if (handler != null && handlerlist.Contains(handler))
                {
                    // Static handlers have no Target, so their declaring class becomes the result
                    // key.
                    Type delegateType = handler.Target != null ? handler.Target.GetType() : handler.Method.DeclaringType;

                    // An exception thrown by a handler propagates out of DispatchEvent, and the
                    // remaining handlers do not run.
                    temp = handler(objs);
                    result.AddReturn(delegateType, temp);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 根据参数在参数列表中的索引，从参数列表中获取到调用者的参数值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="nIndex"></param>
    /// <param name="objs"></param>
    /// <returns></returns>
    public static T GetParamValue<T>(int nIndex, params object[] objs)
    {
        if (objs == null)
        {
            return default(T);
        }

        if (nIndex < 0 || nIndex >= objs.Length)
        {
            return default(T);
        }

        try
        {
            // A wrong type fails the cast and yields default: a boxed int read as long returns 0,
            // as does a null element read as a value type.
            return (T)objs[nIndex];
        }
        catch (Exception)
        {
            return default(T);
        }              
    }

    public void Regist(string type, MyEventHandler handler)
    {
        AddEventListener(type, handler);
    }

    public void UnRegist(string type, MyEventHandler handler)
    {
        RemoveEventListener(type, handler);
    }

    /// <summary>
    /// Gets the game world event dispatcher.
    /// </summary>
    /// <value>The game world event dispatcher.</value>
    public static EventDispatcher GameWorld
    {
        get
        {
            return GameWorldEventDispatcher;
        }
    }
}
