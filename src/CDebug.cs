using UnityEngine;

/// <summary>
/// The game's debug log (CFightStageMapAirWall, CFightStageMapLock, CFightStagePortal): errors go
/// to Unity's log.
/// </summary>
public static class CDebug
{
	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
