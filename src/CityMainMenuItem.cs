/*
 * Wraps the menu ExButton on the same object, forwards its click to onBtnClickEvent, and exposes a
 * lock state and a badge toggle for the child sprNumber.
 */
using UnityEngine;

public class CityMainMenuItem : MonoBehaviour
{
    public VoidDelegateEventHandler onBtnClickEvent;
    private ExButton btnMenu;
    private GameObject goFlag;

    void Awake()
    {
        btnMenu = GetComponent<ExButton>();
        btnMenu.onClick.Add(new EventDelegate(onMenuClickEvent));

        // Awake throws if the child sprNumber is missing. The badge starts hidden until showFlag
        // sets it.
        goFlag = transform.FindChild("sprNumber").gameObject;
        goFlag.SetActive(false);
    }

    private void onMenuClickEvent()
    {
        // With no handler assigned, the click is ignored.
        if (onBtnClickEvent != null)
        {
            onBtnClickEvent();
        }
    }

    /// <summary>
    /// Reads and writes the inverse of the button's isEnabled.
    /// </summary>
    public bool isLocked
    {
        get
        {
            return !btnMenu.isEnabled;
        }
        set
        {
            btnMenu.isEnabled = !value;
        }
    }

    public bool showFlag
    {
        set
        {
            goFlag.SetActive(value);
        }
    }
}
