/*
 * Shows the city master's income: a daily normal salary read from world prize type 1, up to three
 * occupied-city salary slots read from world prize type 2, and a countdown to the end of the
 * server day. When this panel finishes loading, it queries the world prize data and hides itself
 * by setting alpha to 0. Each "worldPrizeNotifyPrize" or "strOccupyCityRoleSet" event then shows
 * the panel, redraws it through UpdateUI, and on the first such event reveals it after a short
 * wait. Claiming sends GetWorldPrize(1, 0). Reward lists delivered by "strActCityPrefecterBox" and
 * "worldPrizeDrawPrize" are collected in m_lstAward and shown together when "worldPrizeAward"
 * confirms the claim, after which the data is queried again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 城主  收益窗口
/// </summary>
public class SalaryPanel : MonoBehaviour
{
    const int NORMAL_SALARY_AWARD_TYPE = 63;                                   /// 普通城主奖励 统一配置在表格内
    private UITexture m_uiTextureState;
    private ItemIconObject m_awardItem1;
    private ItemIconObject m_awardItem2;
    private ExButton m_btnAward;
    private UILabel m_uiLabelLeftTime;
    private CitySalary m_citySalary1;
    private CitySalary m_citySalary2;
    private CitySalary m_citySalary3;

    private GameObject m_goNoAward;
    private GameObject m_goLeftTime;

    /// <summary>
    /// Seconds left until the countdown ends; set by UpdateUI and counted down in Update.
    /// </summary>
    private float m_nLeftTimeBase;
    /// <summary>
    /// Time gathered since the last one-second tick.
    /// </summary>
    private float m_fDeltaTime;

    /// <summary>
    /// Set once the first reveal coroutine has finished, so later refreshes do not start it again.
    /// </summary>
    private bool isShow;

    private List<AwardInfo> m_lstAward = new List<AwardInfo>();   /// 领取的 奖励

    private UIPanel m_panel;

    void Awake()
    {
        m_panel = transform.GetComponent<UIPanel>();
        Transform trans = transform.FindChild("MainPanel");
        ExButton btnClose = trans.FindChild("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(OnBtnClose));
        GameObject maskObj = transform.FindChild("sprite_mask").gameObject;
        UIEventListener.Get(maskObj).onClick = OnClose;

        m_uiTextureState = trans.FindChild("TextureState").GetComponent<UITexture>();
        m_awardItem1 = trans.FindChild("AwardItem1").GetComponent<ItemIconObject>();
        m_awardItem2 = trans.FindChild("AwardItem2").GetComponent<ItemIconObject>();
        m_btnAward = trans.FindChild("btnAward").GetComponent<ExButton>();
        m_btnAward.onClick.Add(new EventDelegate(onBtnAward));
        // Starts gray, so a click before any data arrives only shows the not-yet-time tip.
        m_btnAward.isGrayModel = true;
        m_uiLabelLeftTime = trans.FindChild("leftTime/value").GetComponent<UILabel>();

        m_citySalary1 = trans.FindChild("CitySalary1").GetComponent<CitySalary>();
        m_citySalary2 = trans.FindChild("CitySalary2").GetComponent<CitySalary>();
        m_citySalary3 = trans.FindChild("CitySalary3").GetComponent<CitySalary>();

        m_goNoAward = trans.FindChild("NoAward").gameObject;
        m_goNoAward.SetActive(false);

        m_goLeftTime = trans.FindChild("leftTime").gameObject;

        // Every registration here has a matching UnRegist in OnDestroy; keep both lists in step.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIToScreen);

        EventDispatcher.GameWorld.Regist("worldPrizeNotifyPrize", OnGetWorldPrizeEvent);
        EventDispatcher.GameWorld.Regist("strActCityPrefecterBox", OnBoxAwardInfo);
        EventDispatcher.GameWorld.Regist("worldPrizeAward", OnGetPrizeSucessEvent);
        EventDispatcher.GameWorld.Regist("worldPrizeDrawPrize", OnPrizeAwardInfo);
        EventDispatcher.GameWorld.Regist("strOccupyCityRoleSet", OnGetWorldPrizeEvent);     /// 城市 占有 改变
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIToScreen);

        EventDispatcher.GameWorld.UnRegist("worldPrizeNotifyPrize", OnGetWorldPrizeEvent);
        EventDispatcher.GameWorld.UnRegist("strActCityPrefecterBox", OnBoxAwardInfo);
        EventDispatcher.GameWorld.UnRegist("worldPrizeAward", OnGetPrizeSucessEvent);
        EventDispatcher.GameWorld.UnRegist("worldPrizeDrawPrize", OnPrizeAwardInfo);
        EventDispatcher.GameWorld.UnRegist("strOccupyCityRoleSet", OnGetWorldPrizeEvent);     /// 城市 占有 改变
    }

    void Update()
    {
        if (m_nLeftTimeBase > 0)
        {
            m_fDeltaTime += Time.deltaTime;

            // Ticks once more than a second has gathered and subtracts the whole amount gathered
            // (for example 1.02), so frame timing does not make the countdown drift. The label
            // shows whole seconds.
            if (m_fDeltaTime > 1.0f)
            {
                m_nLeftTimeBase -= m_fDeltaTime;
                m_uiLabelLeftTime.text = Utils.FormatTimeBySec((int)m_nLeftTimeBase);
                m_fDeltaTime = 0;
            }
        }
        else if (m_nLeftTimeBase < 0)
        {
            // Once the countdown passes zero, the prize data is queried again; UpdateUI, run by
            // the resulting prize event, computes a new countdown.
            CData.playerInfo.QueryWorldPrize();
        }
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // Ignores load notices for other panels.
        if (nPanelID != CUIIDDefine.UI_SALARY_PANEL)
        {
            return null;
        }

        CData.playerInfo.QueryWorldPrize();
        // The panel stays invisible until DoWaitingforUpdateUI raises alpha after the first prize
        // data arrives.
        m_panel.alpha = 0;

        return null;
    }
    private object OnShowUIToScreen(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_BIG_MAP_PANEL)
        {
            // Opening the big map hides this panel without destroying it.
            gameObject.SetActive(false);
        }
       
        return null;
    }
  
    private object OnGetWorldPrizeEvent(params object[] objs)
    {
        // A fresh prize state clears rewards gathered earlier, so they are not shown with a later
        // claim.
        m_lstAward.Clear();
        CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_SALARY_PANEL);
        UpdateUI();
        CUIManager.singleton.HidePanelLoadingPanel();

        if (!isShow)
        {
            StartCoroutine(DoWaitingforUpdateUI());
        }

        return null;
    }

    private object OnBoxAwardInfo(params object[] objs)
    {
        List<AwardInfo> awList = EventDispatcher.GetParamValue<List<AwardInfo>>(0, objs);
        // Rewards only accumulate here; OnGetPrizeSucessEvent shows them.
        m_lstAward.AddRange(awList);
        return null;
    }
    private object OnPrizeAwardInfo(params object[] objs)
    {
        List<AwardInfo> awList = EventDispatcher.GetParamValue<List<AwardInfo>>(0, objs);
        m_lstAward.AddRange(awList);
        return null;
    }
    private object OnGetPrizeSucessEvent(params object[] objs)
    {
        // Shows the rewards collected since the claim was sent, then queries again so the panel
        // redraws with the new amounts.
        if (m_lstAward.Count > 0)
        {
            CUIPanelContral.ShowAwardPanelByCustom(m_lstAward, string.Empty);
        }
        CData.playerInfo.QueryWorldPrize();

        return null;
    }

    void OnBtnClose()
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void OnClose(GameObject go)
    {
        OnBtnClose();
    }

    void onBtnAward()
    {
        // Cleared before the request so that only rewards from this claim are collected.
        m_lstAward.Clear();
        // Gray means UpdateUI found nothing claimable, so the click only shows a tip.
        if (m_btnAward.isGrayModel)
        {
            CUIPanelContral.ShowTipByKey("salary_award_not_time");
        }
        else
        {
            CData.playerInfo.GetWorldPrize(1, 0);
        }
    }

    void UpdateUI()
    {
        CPeerageTypeUnitConfig cPeerageConfig = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
        // Without a peerage config for the player's title, nothing is redrawn, including the
        // countdown.
        if (cPeerageConfig == null)
        {
            return;
        }
        // Turned back on at each refresh because the no-award branch below hides it.
        Utils.SetActiveSafety(m_btnAward.gameObject, true);

        CResManager.singleton.LoadPeerageIconUIRes(m_uiTextureState, cPeerageConfig.nIcon, string.Empty);

        CWorldPrizeData worldPrizeData = CData.cityInfo.GetSalaryPrizeByType(1, 0);

        /// 城主普通收益
        if (null == worldPrizeData)
        {
            // With no normal salary record, the button is gray and the base award for type 63 is
            // shown as a preview. When no such config exists, the items, countdown and button are
            // hidden and the no-award note is shown instead.
            m_btnAward.isGrayModel = true;
            CAwardUnitConfig normalAwardConfig = CConfig.Award.GetUniqueAwardByTypeID(NORMAL_SALARY_AWARD_TYPE, CData.playerInfo.GetActivePrivilegeTypeID(3));
            if (null != normalAwardConfig)
            {
                /// 显示道具数据                    
                m_awardItem1.SetData(normalAwardConfig.award0, 0, normalAwardConfig.awardValue0);
                m_awardItem2.SetData(normalAwardConfig.award1, 0, normalAwardConfig.awardValue1);
                m_goLeftTime.SetActive(true);
            }
            else
            {
                m_awardItem1.gameObject.SetActive(false);
                m_awardItem2.gameObject.SetActive(false);
                m_goLeftTime.SetActive(false);
                m_goNoAward.SetActive(true);
                m_btnAward.gameObject.SetActive(false);
            }            
        }
        else
        {
            m_goLeftTime.SetActive(true);
            CAwardUnitConfig normalAwardConfig = worldPrizeData.GetAwardConfig();
            if (null != normalAwardConfig)
            {
                if (worldPrizeData.nAmount > 0)  /// 可以领取城主的 补助奖励次数
                {
                    m_btnAward.isGrayModel = false;
                    // Shown amounts are the per-claim values times the claim count; for example,
                    // an awardValue0 of 100 with nAmount 3 shows 300.
                    m_awardItem1.SetData(normalAwardConfig.award0, 0, normalAwardConfig.awardValue0 * worldPrizeData.nAmount);
                    m_awardItem2.SetData(normalAwardConfig.award1, 0, normalAwardConfig.awardValue1 * worldPrizeData.nAmount);
                }
                else /// 不可领取
                {
                    m_btnAward.isGrayModel = true;
                    /// 显示道具数据                    
                    m_awardItem1.SetData(normalAwardConfig.award0, 0, normalAwardConfig.awardValue0);
                    m_awardItem2.SetData(normalAwardConfig.award1, 0, normalAwardConfig.awardValue1);
                }
                m_awardItem1.gameObject.SetActive(true);
                m_awardItem2.gameObject.SetActive(true);
            }
        }
        
        System.DateTime serverTime = Utils.GetServerTime();
        // Seconds until 23:59:59 server time; at 22:30:15 this is 1*3600 + 29*60 + 44 = 5384.
        int horus = 23 - serverTime.Hour;
        int minuts = 59 - serverTime.Minute;
        int seconds = 59 - serverTime.Second;
        m_nLeftTimeBase = horus * 3600 + minuts * 60 + seconds;
        m_uiLabelLeftTime.text = Utils.FormatTimeBySec((int)m_nLeftTimeBase);
        m_uiLabelLeftTime.gameObject.SetActive(true);

     
        int nIndex = 0;
        Dictionary<int, int> lstData = CData.cityInfo.GetTotalOccupationCity();
        // Cities fill slots 1 to 3 in the dictionary's enumeration order; any city after the third
        // is not shown.
        foreach (KeyValuePair<int,int>pair in lstData)
        {
            if(nIndex == 0)
            {
                m_citySalary1.ShowInfo(CData.cityInfo.GetSalaryPrizeByType(2, pair.Key), pair.Key);
                // Slot numbers are 1-based.
                m_citySalary1.m_cityIndex = 1;
                nIndex++;
            }
            else if(nIndex == 1)
            {
                m_citySalary2.ShowInfo(CData.cityInfo.GetSalaryPrizeByType(2, pair.Key), pair.Key);
                m_citySalary2.m_cityIndex = 2;
                nIndex++;
            }
            else if(nIndex == 2)
            {
                m_citySalary3.ShowInfo(CData.cityInfo.GetSalaryPrizeByType(2, pair.Key), pair.Key);
                m_citySalary3.m_cityIndex = 3;
                nIndex++;
            }
        }

        // Slots not filled by a city are cleared with a null prize and city 0.
        if (nIndex == 0)
        {
            m_citySalary1.ShowInfo(null, 0);
            m_citySalary2.ShowInfo(null, 0);
            m_citySalary3.ShowInfo(null, 0);
        }
        else if (nIndex == 1)
        {
            m_citySalary2.ShowInfo(null, 0);
            m_citySalary3.ShowInfo(null, 0);
        }
        else if (nIndex == 2)
        {
            m_citySalary3.ShowInfo(null, 0);
        }

        m_citySalary1.ShowFunOpen();
        m_citySalary2.ShowFunOpen();
        m_citySalary3.ShowFunOpen();
    }

    private System.Collections.IEnumerator DoWaitingforUpdateUI()
    {
        // Reveals the panel 0.1 seconds after the first refresh, then marks it as shown so later
        // refreshes skip this step.
        yield return new WaitForSeconds(0.1f);
        
        m_panel.alpha = 1;
        isShow = true;
    }
}
