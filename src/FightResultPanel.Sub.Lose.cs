/*
 * Builds the loss screen: up to three improvement tips, chosen by the functions the player has
 * unlocked and centred by count, plus an optional first-charge prompt. Awake caches the tip
 * objects, the prompt container and its role icon, and wires the prompt's button. UpdateUI then
 * toggles and positions the tips, decides whether to show the prompt and fires the tween-finish
 * event. The prompt appears only when GetFirstChargeBtnShowStatus allows it, first pay is not
 * locked in config, and the first-charge panel has not already been auto-shown.
 */
using UnityEngine;

public class FightResultPanelSubLose : MonoBehaviour
{
    /// <summary>
    /// The tip slots map to the children Strength1..3, and TIP_WIDTH is the horizontal step between
    /// visible tips.
    /// </summary>
    private const int MAX_LOSE_TIP = 3;
    private const int TIP_WIDTH = 170;

    private GameObject m_goContainer = null;
    private GameObject goLoseTip = null;

    private GameObject m_goLoseContainer = null;
    private GameObject goLose1 = null;
    private UIRoleIconObject uiRoleIcon1 = null;

    private GameObject[] m_goLoseTip = new GameObject[MAX_LOSE_TIP];
    private Vector3 m_vPosLoseInit = Vector3.zero;

    void Awake()
    {
        m_goContainer = this.transform.FindChild("Container").gameObject;
        goLoseTip = m_goContainer.transform.FindChild("LoseTip").gameObject;
        for (int i = 0; i < MAX_LOSE_TIP; i++)
        {
            string strName = string.Format("Strength{0:d}", (i + 1));
            m_goLoseTip[i] = m_goContainer.transform.FindChild(strName).gameObject;
        }
        m_vPosLoseInit = m_goLoseTip[0].transform.localPosition;

        m_goLoseContainer = this.transform.FindChild("LoseContainer").gameObject;
        goLose1 = m_goLoseContainer.transform.FindChild("LoseTip1").gameObject;
        uiRoleIcon1 = goLose1.transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
        ExButton btn1 = goLose1.transform.FindChild("BtnGo").GetComponent<ExButton>();
        btn1.onClick.Add(new EventDelegate(OnBtnGo1Click));
        // The prompt container starts hidden, and only UpdateUI turns it on.
        Utils.SetActiveSafety(m_goLoseContainer, false);
    }

    public void UpdateUI()
    {
        m_goLoseTip[0].SetActive(CData.playerInfo.IsFunOpen((int)ENUM_FunOpenType.S_FUNOPEN_EQUIP));  // 强化
        m_goLoseTip[1].SetActive(CData.playerInfo.IsFunOpen((int)ENUM_FunOpenType.S_FUNOPEN_HORSE)); // 坐骑
        m_goLoseTip[2].SetActive(CData.playerInfo.IsFunOpen((int)ENUM_FunOpenType.S_FUNOPEN_COST)); // 宝石

        // Counts the tips just enabled, since activeSelf reflects the SetActive calls above.
        int nCount = 0;
        for (int i = 0; i < MAX_LOSE_TIP; i++)
        {
            if (m_goLoseTip[i].activeSelf)
            {
                nCount++;
            }
        }

        // 左间距为n * TIP_WIDTH / 2
        float fOffsetX = m_vPosLoseInit.x;
        // Centres the visible tips around x = 0, with the first at -(n-1)*TIP_WIDTH/2. Three tips
        // go to -170, 0 and 170, two to -85 and 85, and a single tip sits at 0.
        if (nCount != 1)
        {
            fOffsetX = (nCount - 1) * TIP_WIDTH * -1 / 2.0f;
        }
        else
        {
            fOffsetX = 0.0f;
        }

        for (int i = 0; i < MAX_LOSE_TIP; i++)
        {
            if (m_goLoseTip[i].activeSelf)
            {
                // Only x changes, so y and z keep each tip's authored position.
                m_goLoseTip[i].transform.localPosition = new Vector3(fOffsetX, m_goLoseTip[i].transform.localPosition.y, m_goLoseTip[i].transform.localPosition.z);
                fOffsetX += TIP_WIDTH;
            }
        }

        // 新增列表展示动画，请需要做完展示动画的事件寄存
        if ( GetFirstChargeBtnShowStatus() && !CConfig.Config.isLockedFirstPay && !CGlobalData.isHasAutoShowFirstChargePanel )
        {
            // The prompt's role icon takes its role type from config each time the prompt is
            // shown.
            Utils.SetActiveSafety(m_goLoseContainer, true);
            uiRoleIcon1.roleType = CConfig.Config.GetFirstLoseTipRoleTypeID();
        }
        // Dispatched on every call, whether or not the prompt was shown.
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultTweenFinish);
    }

    /// <summary>
    /// Returns false for replays, for the newbie-guide duplicate and during a forced newbie guide.
    /// Otherwise it returns false only when both first-charge flags and both repeat-charge flags
    /// come back true, and true in every other case.
    /// </summary>
    bool GetFirstChargeBtnShowStatus()
    {
        if (CData.fight.GetFightReplay() == true)
        {
            return false;
        }

        if (CData.fight.GetDuplicateID() == CConfig.Config.newbieGuideDuplicateID)
        {
            return false;
        }

        //引导战斗不显示引导按钮
        if (CNewbieGuideManager.singleton.IsInNewbieGuideForce())
        {
            return false;
        }
        //领取过vip6特权礼包或者vip1特权礼包没达到直充额度
        bool bCanGetGift = false;
        bool bCanFirstBuy = true;
        // The helpers fill these flags by ref; the starting values are what remain if a helper
        // leaves a flag untouched.
        Utils.GetFirstChargeStatus(ref bCanGetGift, ref bCanFirstBuy);

        bool bCanRepeatbuy = false;
        bool repeatbuyCanbuy = true;
        Utils.GetRepeatChargeStatus(ref bCanRepeatbuy, ref repeatbuyCanbuy);

        if (bCanGetGift && bCanFirstBuy && bCanRepeatbuy && repeatbuyCanbuy)
        {
            return false;
        }
        return true;
    }

    private void OnBtnGo1Click()
    {
        // Setting this flag also stops later UpdateUI calls from offering the prompt. The rest
        // queues the FirstPay panel to open after the scene loads and then returns to the main
        // scene.
        CGlobalData.isHasAutoShowFirstChargePanel = true;
        CUIManager.singleton.ClearRecoverScenePanelByType(UI_TYPE.UI_TYPE_NORMAL);
        CUIManager.singleton.CheckInRecoverScenePanel((int)UI_PANEL_TYPE.FirstPay, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
        CUIManager.singleton.RecordLoadPanelBySceneLoaded((int)UI_PANEL_TYPE.FirstPay, 0);
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultrReturnMainScene);
    }

    private void OnBtnGo2Click()
    {
        CUIManager.singleton.ClearRecoverScenePanelByType(UI_TYPE.UI_TYPE_NORMAL);
        CUIManager.singleton.CheckInRecoverScenePanel((int)UI_PANEL_TYPE.FirstPay, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
        CUIManager.singleton.RecordLoadPanelBySceneLoaded((int)UI_PANEL_TYPE.SubPanelPayVipGift, CConfig.Config.GetFirstLoseTipVipLev());
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultrReturnMainScene);
    }
}
