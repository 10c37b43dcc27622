/*
 * Acts as one tab of an activity list. Show binds it to an activity config. A click broadcasts
 * "strSevenCanivalPanelSelectToggle" with that config, and every tab listening to the event
 * highlights itself only if the activity type matches. Show must run before the first broadcast,
 * because the handler reads m_config's title.
 */
using UnityEngine;

public class SevenCarnivalpageToggle : MonoBehaviour
{
    public int m_nActivityType;

    private GameObject m_goSelect;
    private UILabel m_uiLabelName;
    private UILabel m_uiLabelFlagAward;

    private CActivityTypeUnitConfig m_config;

    void Awake()
    {
        m_goSelect = transform.FindChild("sprSelect").gameObject;
        m_goSelect.gameObject.SetActive(false);
        m_uiLabelName = transform.FindChild("txtName").GetComponent<UILabel>();
        m_uiLabelFlagAward = transform.FindChild("flagAward").GetComponent<UILabel>();

        UIEventListener.Get(gameObject).onClick = OnBtnPageBtnClick;

        EventDispatcher.GameWorld.Regist("strSevenCanivalPanelSelectToggle", OnUpdateToggleState);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strSevenCanivalPanelSelectToggle", OnUpdateToggleState);
    }

    /// <summary>
    /// Every tab receives the broadcast. The matching tab turns on its selection sprite and a
    /// gradient title, and all others revert to the plain style.
    /// </summary>
    object OnUpdateToggleState(params object[] objs)
    {
        CActivityTypeUnitConfig config = EventDispatcher.GetParamValue<CActivityTypeUnitConfig>(0, objs);
        if (this.m_nActivityType == config.nActivityType)
        {
            m_goSelect.gameObject.SetActive(true);
            m_uiLabelName.text = "[e7e7e7]" + m_config.strTitle;
            m_uiLabelName.applyGradient = true;
        }
        else
        {
            m_goSelect.gameObject.SetActive(false);
            m_uiLabelName.text = "[8e87cf]" + m_config.strTitle;
            m_uiLabelName.applyGradient = false;
        }

        return null;
    }

    public void Show(CActivityTypeUnitConfig config)
    {
        this.m_config = config;
        if (m_config == null)
            return;

        // Overwrites any activity type set in the inspector with the config's value, which is what
        // the broadcast comparison uses.
        m_nActivityType = m_config.nActivityType;
        m_uiLabelName.text = "[8e87cf]" + m_config.strTitle;

        CActiveUnitData data = CData.active.GetActiveData(m_config.nActivityType);
        int nCount = 0;
        // The award flag appears only when the activity has a positive count from
        // GetTotalFinishAward. Missing data counts as zero.
        if (data != null) nCount = data.GetTotalFinishAward();
        if (nCount > 0)
            m_uiLabelFlagAward.gameObject.SetActive(true);
        else
            m_uiLabelFlagAward.gameObject.SetActive(false);
    }

    void OnBtnPageBtnClick(GameObject go)
    {
        // Clicking an already selected tab sends no broadcast.
        if (!m_goSelect.activeSelf)
            EventDispatcher.GameWorld.DispatchEvent("strSevenCanivalPanelSelectToggle", new object[] { this.m_config });
    }
}
