using UnityEngine;

/// <summary>
/// Example script showing how easy it is to set up a classic Single Player / Multiplayer start menu in Unity.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

    void OnClick()
    {
        if (target != null)
        {
			// A true state activates the target and false deactivates it; a null target is
			// ignored.
			NGUITools.SetActive(target, state);
        }
    }
}
