// Stand-in for Unity's UnityEngine.SystemInfo (not the engine): the device's memory in MB comes
// from the setting "SystemMemorySize" (default 2048).
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int systemMemorySize
        {
            get { return int.Parse(Settings.Get("SystemMemorySize", "2048")); }
        }
    }
}
