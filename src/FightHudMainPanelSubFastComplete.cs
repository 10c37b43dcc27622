/*
 * Shows fast-complete buttons during a battle and handles their clicks. When fight data finishes
 * initializing, a replay reveals only the replay button. A task or city-task battle reveals the
 * mission button with its configured cost, but only if the player's VIP level meets the configured
 * minimum. Buttons are hidden and shown by moving them between POS_PANEL_DISABLE_LOAD and the
 * origin, not by deactivating them. A mission click checks the player's EMoney against the cost,
 * then asks task data to fast-complete; a replay click asks to return to the main scene.
 */
using UnityEngine; 


public class FightHudMainPanelSubFastComplete : MonoBehaviour
{
    /// <summary>
    /// Set only when the mission button is revealed; otherwise it stays 0.
    /// </summary>
    int m_nCost;

    UILabel m_labelCost;

    Transform m_transFastCompleteMission;
    Transform m_transFastCompleteReplay;

    void Awake()
    {
        Utils.AttachComponentByPath(ref m_transFastCompleteMission, transform, "BtnFastCompleteMission");
        Utils.AttachComponentByPath(ref m_transFastCompleteReplay, transform, "BtnFastCompleteReplay");
        Utils.AttachComponentByPath(ref m_labelCost, transform, "BtnFastCompleteMission/LabelCost");

        Utils.UIOnClick(gameObject, "BtnFastCompleteMission", OnClickBtnFastCompleteMission);
        Utils.UIOnClick(gameObject, "BtnFastCompleteReplay", OnClickBtnFastCompleteReplay);

        // Both buttons start off-screen; moving one to Vector3.zero shows it.
        m_transFastCompleteMission.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        m_transFastCompleteReplay.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;

        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete); 
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete); 
    }
    object OnFighDataInitComplete(params object[] objs)
    {
        // The early return means a replay never shows the mission button.
        if (CData.fight.GetFightReplay())
        { 
            m_transFastCompleteReplay.localPosition = Vector3.zero;

            return null;
        }

        int nDuplicateType = CData.fight.GetDuplicateType();
        switch (nDuplicateType)
        {
            case _duplicate_type.taskBattle:
                {
                    // Example: VIP 3 against a required level of 3 passes, since the test is >=.
                    if (CData.playerInfo.nVip >= CConfig.Config.nTaskBattleFastCompleteVIPLevel)
                    {
                        m_transFastCompleteMission.localPosition = Vector3.zero;
                        m_nCost = CConfig.Config.nTaskBattleFastCompleteCost;
                        m_labelCost.text = m_nCost.ToString();
                    }
                }
                break;
            case _duplicate_type.cityTask:
                {
                    if (CData.playerInfo.nVip >= CConfig.Config.nCityTaskBattleFastCompleteVipLevel)
                    {
                        m_transFastCompleteMission.localPosition = Vector3.zero;
                        m_nCost = CConfig.Config.nCityTaskBattleFastCompleteCost;
                        m_labelCost.text = m_nCost.ToString();
                    }
                }
                break;
        }
       
       
        return null;
    }

    void OnClickBtnFastCompleteMission(GameObject go)
    {
        // An EMoney balance equal to the cost is enough.
        if (CData.playerInfo.nEMoney >= m_nCost)
        {
            int nDuplicateType = CData.fight.GetDuplicateType();
            switch (nDuplicateType)
            {
                case _duplicate_type.taskBattle:
                    {
                        // Uses the globally selected task ID together with the current battle ID.
                        CData.taskData.FastCompleteNowQuestion(CGlobalData.nowSelectTaskID, CData.fight.GetBattleID());
                    }
                    break;
                case _duplicate_type.cityTask:
                    {
                        CData.taskData.FastCompleteCityTask(CGlobalData.nowSelectTaskID, CData.fight.GetBattleID());
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            CUIPanelContral.ShowTipByKey("emoneyNotEnough");
        }
    }
    void OnClickBtnFastCompleteReplay(GameObject go)
    {
        if (CData.fight.GetFightReplay())
        {
            EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
        }
    }
}
