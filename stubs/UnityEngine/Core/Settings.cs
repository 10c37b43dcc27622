// Stand-in settings for the Unity stand-in (not part of the engine): values the Unity player
// would know (paths, platform, device), given by the host program, the environment or a default.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    public static class Settings
    {
        // Set by the host program or tests; consulted first.
        public static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        // A value set in Values, else the environment variable STANDIN_<NAME>, else the default.
        public static string Get(string name, string defaultValue)
        {
            string value;
            if (Values.TryGetValue(name, out value) && value != null)
                return value;
            value = Environment.GetEnvironmentVariable("STANDIN_" + name.ToUpperInvariant());
            if (!string.IsNullOrEmpty(value))
                return value;
            return defaultValue;
        }
    }
}
