using UnityEngine;

/// <summary>
/// Put this script on your NGUI particles that you intend to appear on top of all other UI elements
/// or behind them by simply unchecking the Top option.
/// </summary>

public class UIEffect : MonoBehaviour
{
	/// <summary>
	/// This component holds only the flag and has no behaviour of its own.
	/// </summary>
	public bool Top = true;
}
