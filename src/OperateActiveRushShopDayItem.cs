/*
 * Shows one day tab of a rush-shop activity: its day number, its selected look and whether it can
 * be clicked. Show fills the tab from an activity config. Clicking an unselected, enabled tab
 * broadcasts that config to every tab: the matching tab selects itself and queries its shop, and
 * the others deselect. Show calls Awake itself, so the isAwake guard limits the setup to one run.
 */
using UnityEngine;
using System;

public class OperateActiveRushShopDayItem : MonoBehaviour
{
    GameObject m_goSelect;
    UILabel m_uiLabelName;
    UILabel m_uiLabelSelName;
    UILabel m_uiLabelDay;
    ExButton m_btnSelf;
    UISprite m_arrow;

    CActivityTypeUnitConfig m_config;

    bool isAwake = false;

    void Awake()
    {
        if (isAwake)
            return;
        isAwake = true;
        m_btnSelf = gameObject.GetComponent<ExButton>();
        m_arrow = transform.FindChild("arrow").GetComponent<UISprite>();
        m_goSelect = transform.FindChild("goSelect").gameObject;
        m_goSelect.gameObject.SetActive(false);
        m_uiLabelDay = transform.FindChild("txtName/day").GetComponent<UILabel>();
        m_uiLabelName = transform.FindChild("txtName").GetComponent<UILabel>();
        m_uiLabelSelName = transform.FindChild("selName").GetComponent<UILabel>();
        UIEventListener.Get(gameObject).onClick = OnBtnPageBtnClick;
        EventDispatcher.GameWorld.Regist("strOperateActiveRushShopDay", OnUpdateState);
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strOperateActiveRushShopDay", OnUpdateState);
    }

    /// <summary>
    /// Every tab handles every broadcast, which keeps the selection exclusive; a null config in the
    /// event is ignored.
    /// </summary>
    object OnUpdateState(params object[] objs)
    {
        CActivityTypeUnitConfig config = EventDispatcher.GetParamValue<CActivityTypeUnitConfig>((int)eParams.Eve_Para1, objs);
        if (config == null) return null;

        if (m_config.nID == config.nID)
        {
            m_goSelect.gameObject.SetActive(true);
            m_uiLabelSelName.gameObject.SetActive(true);
            m_uiLabelName.gameObject.SetActive(false);
            CData.playerInfo.NewSvrShopQuery(m_config.nID);
        }
        else
        {
            m_goSelect.gameObject.SetActive(false);
            m_uiLabelSelName.gameObject.SetActive(false);
            m_uiLabelName.gameObject.SetActive(true);
        }
        return null;
    }

    void OnBtnPageBtnClick(GameObject go)
    {
        if (!m_goSelect.activeSelf)
        {
            EventDispatcher.GameWorld.DispatchEvent("strOperateActiveRushShopDay", m_config);
        }
    }

    public void Show(CActivityTypeUnitConfig config)
    {
        Awake();
        if (config == null) return;

        m_config = config;
        // By default the day is the last digit of nData, so 23 gives day 3.
        int nDay = config.nData%10;
        // For time type 2 the day is counted from the start day of the config returned by
        // GetRushShopLastConfig: a start day two days later gives day 3, and the same config gives
        // day 1. The tab whose start day matches the server's day and month is preselected and its
        // shop is queried.
        if (config.nTimeType == 2)
        {
            CActivityTypeUnitConfig LastConfig = CConfig.ActivityType.GetRushShopLastConfig(m_config.nActivityType, m_config.nData);
            if (LastConfig != null && LastConfig != config)
            {
                DateTime lastTime = Utils.FormatDateTime(LastConfig.nStartDay.ToString(), "yyyyMMdd");
                DateTime nowTime = Utils.FormatDateTime(m_config.nStartDay.ToString(), "yyyyMMdd");
                TimeSpan cTime = nowTime - lastTime;

                nDay = cTime.Days + 1;                
                DateTime serverTime = Utils.GetServerTime();
                if(serverTime.Day == nowTime.Day && serverTime.Month == nowTime.Month)
                {
                    m_goSelect.gameObject.SetActive(true);
                    CData.playerInfo.NewSvrShopQuery(m_config.nID);
                }
            }
            else
            {
                nDay = 1;
            }
            
        }
        m_uiLabelDay.text = nDay.ToString();
        m_uiLabelName.text = CConfig.CString.FormatStr("sign_sign_day", nDay);
        m_uiLabelSelName.text = CConfig.CString.FormatStr("sign_sign_day", nDay);

        CActiveUnitData activity = CData.active.GetActiveDataByID(m_config.nID);
        // Tabs with no activity data are greyed, disabled and hide their day number.
        if (activity != null)
        {
            m_btnSelf.isGrayModel = false;
            m_arrow.spriteName = "arrow2";
            m_btnSelf.isEnabled = true;
            m_uiLabelDay.gameObject.SetActive(true);
        }
        else
        {
            m_btnSelf.isGrayModel = true;
            m_arrow.spriteName = "arrow1";
            m_btnSelf.isEnabled = false;
            m_uiLabelDay.gameObject.SetActive(false);
        }
        // Resizes the arrow sprite to fit its newly set image.
        m_arrow.MakePixelPerfect();
    }
}
