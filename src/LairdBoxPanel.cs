/*
 * Builds a reward list panel for boxes. Awake wires both the background mask and the close button
 * to destroy the panel, hides the template row, and subscribes to LoadUIComplete. When that event
 * reports this panel's UI ID, ShowAward clones the template once per box config entry and gives
 * each clone its 1-based index and entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LairdBoxPanel : MonoBehaviour {
    GameObject m_scrollView;
    LairdBoxPanelItem m_cityItem;

    void Awake()
    {
        GameObject goMask = transform.FindChild("bgMask").gameObject;
        UIEventListener.Get(goMask).onClick = onMaskClickEvent;

        GameObject goPanel = transform.FindChild("PanelMain").gameObject;
        GameObject goClose = goPanel.transform.FindChild("btnClose").gameObject;
        UIEventListener.Get(goClose).onClick = onMaskClickEvent;

        m_scrollView = goPanel.transform.FindChild("ScrollView").gameObject;
        m_cityItem = m_scrollView.transform.FindChild("Item").GetComponent<LairdBoxPanelItem>();
        // The template stays inactive so that only its clones show; ShowAward copies it for every
        // row.
        m_cityItem.gameObject.SetActive(false);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy()
    {
        // Mirrors the registration in Awake so the dispatcher stops calling this handler once the
        // panel is destroyed.
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nID == CUIIDDefine.UI_LARID_BOX_PANEL)
        {
            ShowAward();
        }
        return null;
    }

    void onMaskClickEvent(GameObject go)
    {
        CUIManager.singleton.DestroyUI(gameObject);
    }

    void ShowAward()
    {
        List<CConfigUnitConfig> configList = CConfig.Config.GetLairdBoxConfig();
        for (int i = 0; i < configList.Count; i++ )
        {
            LairdBoxPanelItem item = NGUITools.AddChild(m_scrollView, m_cityItem.gameObject).GetComponent<LairdBoxPanelItem>();
            // The clone starts inactive because the template is, so activating it here runs its
            // Awake and caches its child references before ShowCityAward uses them.
            item.gameObject.SetActive(true);
            // Rows stack downward 123 units apart from the template, e.g. the third entry (i = 2)
            // sits 246 below it.
            item.transform.localPosition = new Vector3(m_cityItem.transform.localPosition.x, m_cityItem.transform.localPosition.y - i * 123);
            item.ShowCityAward(i + 1, configList[i]);
        }
    }
}
