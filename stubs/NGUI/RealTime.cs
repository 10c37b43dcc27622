// Stand-in for NGUI's RealTime (not the toolkit itself): time that ignores the time scale.
using UnityEngine;

public static class RealTime
{
    /// <summary>Seconds since the start, whatever Time.timeScale is.</summary>
    public static float time { get { return Time.realtimeSinceStartup; } }
}
