// Part of the Unity stand-in (not the engine): calls a script's message (Awake, Update, a
// SendMessage target ...) by name through reflection, at any access level, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // The methods of that name on the type and its bases, most derived first.
        static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!cache.TryGetValue(type, out byName))
                cache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Flags))
                        if (m.Name == name && !m.IsGenericMethodDefinition)
                            list.Add(m);
                byName[name] = found = list.ToArray();
            }
            return found;
        }

        // With an argument: the one-parameter method taking it, else one without parameters.
        // Without: the method without parameters, else one taking a reference (given null).
        static MethodInfo Pick(Type type, string name, object arg, bool hasArg)
        {
            MethodInfo noArgs = null, oneArg = null;
            foreach (MethodInfo m in Find(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    if (noArgs == null)
                        noArgs = m;
                }
                else if (ps.Length == 1 && oneArg == null && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
                    oneArg = m;
            }
            return hasArg ? oneArg ?? noArgs : noArgs ?? oneArg;
        }

        internal static bool Has(Component target, string name) { return Find(target.GetType(), name).Length > 0; }

        // Calls the message without argument; returns what it returned (an IEnumerator for a coroutine Start).
        internal static object Call(Component target, string name) { return Invoke(target, Pick(target.GetType(), name, null, false), null, false); }

        // Calls the message with one argument (or, having none, without); returns what it returned.
        internal static object Call(Component target, string name, object arg)
        {
            return Invoke(target, Pick(target.GetType(), name, arg, true), arg, true);
        }

        static object Invoke(Component target, MethodInfo m, object arg, bool hasArg)
        {
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { hasArg ? arg : null } : null);
            }
            catch (TargetInvocationException e)
            {
                Host.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // Sends the message to every component of the object; true when one had it.
        internal static bool SendToObject(GameObject go, string name, object arg, bool hasArg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.isDestroyed)
                    continue;
                MethodInfo m = Pick(c.GetType(), name, arg, hasArg);
                if (m == null)
                    continue;
                received = true;
                Invoke(c, m, arg, hasArg);
            }
            return received;
        }
    }
}
