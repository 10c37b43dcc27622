/*
 * Toggleable check box made of a flag child and an optional title label. CreateUI looks up its
 * children lazily. Awake and every setter call it, so properties can be set before Awake runs. A
 * click on the attached ExButton flips the selection, shows or hides the flag, and then calls the
 * optional callback.
 */
using UnityEngine;

public class UICheckBoxObject : MonoBehaviour
{
    private GameObject m_goFlag = null;
    private UILabel m_labelTitle = null;

    /// <summary>
    /// Selection state; the flag child's active state is kept equal to it by the isSelect setter.
    /// </summary>
    private bool m_isSelect = false;

    /// <summary>
    /// Caller-owned value stored and returned unchanged; the box never reads it.
    /// </summary>
    private object m_saveData = null;

    ExButton m_exButton = null;

    /// <summary>
    /// Callback run after every click, once the selection has already toggled.
    /// </summary>
    public VoidDelegateEventHandler m_onClickFunc = null;

    void Awake()
    {
        CreateUI();
    }

    public string label
    {
        set
        {
            CreateUI();

            if (null != m_labelTitle)
            {
                m_labelTitle.text = value;
            }
        }
    }

    public bool isSelect
    {
        get
        {
            return m_isSelect;
        }

        set
        {
            CreateUI();

            m_isSelect = value;

            m_goFlag.SetActive(value);
        }
    }

    public object data
    {
        get
        {
            return m_saveData;
        }

        set
        {
            m_saveData = value;
        }
    }

    public VoidDelegateEventHandler OnClickEvent
    {
        set
        {
            m_onClickFunc = value;
        }
    }

    /// <summary>
    /// Each lookup runs only while its field is still null. The flag child starts hidden. The click
    /// handler is added only when the ExButton is first found, so it is registered once.
    /// </summary>
    void CreateUI()
    {
        if (null == m_goFlag)
        {
            m_goFlag = transform.FindChild("sprFlag").gameObject;
            m_goFlag.SetActive(false);
        }

        if (null == m_labelTitle)
        {
            Transform tsTitle = transform.FindChild("txtTitle");
            if (null != tsTitle)
            {
                m_labelTitle = tsTitle.GetComponent<UILabel>();
            }
        }

        if (null == m_exButton)
        {
            m_exButton = GetComponent<ExButton>();

            if (null != m_exButton)
            {
                m_exButton.onClick.Add(new EventDelegate(OnButtonClickEvent));
            }
        }
    }

    void OnButtonClickEvent()
    {
        // The toggle happens before the callback, so the callback reads the new isSelect value.
        isSelect = !isSelect;

        if (m_onClickFunc != null)
        {
            m_onClickFunc();
        }
    }
}
