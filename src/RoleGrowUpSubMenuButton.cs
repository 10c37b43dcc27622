/*
 * Wraps an ExButton menu entry with a selection effect, a flag marker and a gray locked look, and
 * forwards clicks to the OnClickEvent delegate. Awake finds sprFlag and goEffect and hides both,
 * and the properties then switch them.
 */
using UnityEngine;

public class RoleGrowUpSubMenuButton : MonoBehaviour
{
    public VoidDelegateEventHandler OnClickEvent;

    private GameObject m_goFlag;

    private GameObject m_goEffect;

    private ExButton m_exButton;

    private bool m_isSelect;

    private bool m_isLocked;

    private void Awake()
    {
        m_goFlag = transform.FindChild("sprFlag").gameObject;
        m_goFlag.SetActive(false);
        m_goEffect = transform.FindChild("goEffect").gameObject;
        m_goEffect.SetActive(false);

        m_exButton = GetComponent<ExButton>();

        if (null != m_exButton)
        {
            // Default sound is turned off because OnClickSelf plays the menu-change sound itself,
            // and only when a listener is attached.
            m_exButton.useDefaultSound = false;
            m_exButton.onClick.Add(new EventDelegate(OnClickSelf));
        }
    }

    private void OnClickSelf()
    {
        if (null != OnClickEvent)
        {
            CSoundManager.singleton.PlayMenuChangeEffect();
            OnClickEvent.Invoke();
        }
    }

    public bool isSelect
    {
        get { return m_isSelect; }

        set
        {
            m_isSelect = value;
            m_goEffect.SetActive(value);
            if (null != m_exButton)
            {
                // A selected entry is disabled, so it can't be clicked again until it is
                // deselected.
                m_exButton.isEnabled = !value;
            }
        }
    }

    public bool isShowFlag
    {
        // The flag state lives on the GameObject itself, so no separate field is kept.
        get { return m_goFlag.activeSelf; }

        set { m_goFlag.SetActive(value); }
    }

    public bool isLocked
    {
        get { return m_isLocked; }

        set
        {
            m_isLocked = value;
            if (null != m_exButton)
            {
                // Locking changes only the gray look. The stored value serves the getter.
                m_exButton.isGrayModel = value;
            }
        }
    }
}
