/*
 * Shows the loss view for a treasure challenge: improvement tips laid out by count, the current
 * step's name and the attempts left. Its buttons exit, continue, change roles and buy more
 * attempts. Awake caches widgets, wires the buttons and registers for the query and buy events,
 * which OnDestroy unregisters. Start then requests fresh left-life and challenge info through
 * duplicate data. Both event handlers only redraw the attempts label, so the count refreshes when
 * a query answers or a purchase succeeds.
 */
using UnityEngine;


public class FightResultPanelSubLoseTreasure : MonoBehaviour
{
    private const int MAX_LOSE_TIP = 3;
    private const int TIP_WIDTH = 175;

    private Vector3 vPosInit = Vector3.zero;
    private GameObject[] goLoseTip = new GameObject[MAX_LOSE_TIP];

    private UILabel lblLastTime = null;

    private UILabel lblDuplicateName = null;


    void Awake()
    {
        for (int i = 0; i < MAX_LOSE_TIP; i++)
        {
            string strName = string.Format("Strength{0:d}", (i + 1));
            goLoseTip[i] = this.transform.FindChild(strName).gameObject;
        }
        vPosInit = goLoseTip[0].transform.localPosition;

        lblLastTime = this.transform.FindChild("ActiveLastTimes/txtLastTimes").GetComponent<UILabel>();

        lblDuplicateName = this.transform.FindChild("txtDuplicateName").GetComponent<UILabel>();

        ExButton btnExit = this.transform.FindChild("btnExit").GetComponent<ExButton>();
        btnExit.onClick.Add(new EventDelegate(OnBtnExitClick));

        ExButton btnGo = this.transform.FindChild("btnContinue").GetComponent<ExButton>();
        btnGo.onClick.Add(new EventDelegate(OnBtnGoClick));


        ExButton lbnADDTime = this.transform.FindChild("ActiveLastTimes/txtLastTimes/btnADD").GetComponent<ExButton>();
        lbnADDTime.onClick.Add(new EventDelegate(onBtnADDTimeClick));

        ExButton lblChange = this.transform.FindChild("btnChange").GetComponent<ExButton>();
        lblChange.onClick.Add(new EventDelegate(OnBtnChangeClick));

        // These registrations must stay paired with the UnRegist calls in OnDestroy and use the
        // same handler methods.
        EventDispatcher.GameWorld.Regist("strTypeQueryTreasureChallengeDuplicate", OnQueryActiveInfoEvent);

        // 增加购买成功回调
        EventDispatcher.GameWorld.Regist("strTypeBuyTreasureChallengeTimes", OnBuyTimesSuccess);
    }

    private void Start()
    {
        CData.duplicate.QueryTreasureActiveLeftLife();
        // 试练血量是根据角色变动的，故需要重新查询该探索的信息
        CData.duplicate.QueryTreasureActive();
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strTypeQueryTreasureChallengeDuplicate", OnQueryActiveInfoEvent);
        // 增加购买成功回调
        EventDispatcher.GameWorld.UnRegist("strTypeBuyTreasureChallengeTimes", OnBuyTimesSuccess);
    }

    public void UpdateUI()
    {
        goLoseTip[0].SetActive(CData.playerInfo.IsFunOpen((int)ENUM_FunOpenType.S_FUNOPEN_EQUIP));  // 强化
        goLoseTip[1].SetActive(CData.playerInfo.IsFunOpen((int)ENUM_FunOpenType.S_FUNOPEN_HORSE)); // 坐骑
        goLoseTip[2].SetActive(CData.playerInfo.IsFunOpen((int)ENUM_FunOpenType.S_FUNOPEN_COST)); // 宝石

        int nCount = 0;
        for (int i = 0; i < MAX_LOSE_TIP; i++)
        {
            if (goLoseTip[i].activeSelf)
            {
                nCount++;
            }
        }

        // 此处调节脱离失败提示框靠左水平距离
        float fOffsetX = vPosInit.x;
        // Integer division means only 0 or 1 visible tips take this branch, and a lone tip goes to
        // vPosInit.x + 262.5. Otherwise the tips start at (1-n)/2*175, giving -87.5 and 87.5 for
        // two, and -175, 0 and 175 for three.
        if (nCount / 2 == 0)
        {
            fOffsetX = vPosInit.x + ((4 - nCount) / 2.0f) * TIP_WIDTH;
        }
        else
        {
            fOffsetX = (1 - nCount) / 2.0f * TIP_WIDTH;
        }

        for (int i = 0; i < MAX_LOSE_TIP; i++)
        {
            if (goLoseTip[i].activeSelf)
            {
                goLoseTip[i].transform.localPosition = new Vector3(fOffsetX, goLoseTip[i].transform.localPosition.y, goLoseTip[i].transform.localPosition.z);
                fOffsetX += TIP_WIDTH;
            }
        }

        CDuplicateTypeUnitConfig activeDuplictaeStepData = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.treasureActiveDuplicateStep);
        // The name label keeps its previous text when the step has no config entry.
        if (null != activeDuplictaeStepData)
        {
            lblDuplicateName.text = activeDuplictaeStepData.strName;
        }
        // Attempts are drawn now from current data, and again whenever one of the registered
        // events arrives.
        UpdateTimes();
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultTweenFinish);
    }
    private object OnQueryActiveInfoEvent(params object[] objs)
    {
        UpdateTimes();
        return null;
    }

    // 增加购买成功后刷新
    private object OnBuyTimesSuccess(params object[] objs)
    {
        UpdateTimes();
        return null;
    }

    private void UpdateTimes()
    {
        CFunTimesData nTreasureChanllengTimes = CData.playerInfo.GetFunTimesByFunOpenID((int)ENUM_FunOpenType.S_FUNOPEN_TREASURE_CHANLLENGE);
        if (null != nTreasureChanllengTimes)
        {
            // Left attempts = free + bought - used; for example, 3 free, 2 bought and 4 used
            // leaves 1. The label is hidden instead when the function has no times record.
            int nLastTime = (nTreasureChanllengTimes.freeTimes + nTreasureChanllengTimes.buyTimes) - CData.duplicate.treasureActiveUseTimes;
            lblLastTime.text = CConfig.CString.FormatStr("treasure_last_times", nLastTime);
        }
        else
        {
            Utils.SetActiveSafety(lblLastTime, false);
        }
    }

    private void OnBtnExitClick()
    {
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultrReturnMainScene);
    }

    private void OnBtnChangeClick()
    {
        CUIPanelContral.ShowTreasureActiveRoleSelectPanel();
    }

    private void OnBtnGoClick()
    {
        // Nothing happens unless a VIP function config exists for starting the challenge.
        CFunConfigUnitConfig funInfo = Utils.GetHeroVipFunConfigUnit((int)ENUM_FunOpenType.S_FUNOPEN_TREASURE_CHANLLENGE_START);
        if (null != funInfo)
        {
            // Here the remaining count is configured free times plus the duplicate's bought times,
            // minus used times; with none left, the buy panel opens instead of entering.
            int totalTime = CConfig.Config.treasureActiveFreeTimes + CData.duplicate.treasureActiveBuyTimes;
            int leftTime = totalTime - CData.duplicate.treasureActiveUseTimes;
            if (leftTime > 0)
            {
                // Entry reuses the stored step, the bought buff and the current treasure role
                // list.
                CData.duplicate.EnterTreasureActiveDuplicate(CData.duplicate.treasureActiveDuplicateStep, CData.duplicate.treasureActiveBuyBuff, CData.role.GetTreasureActiveRoleList());
            }
            else
            {
                onBtnADDTimeClick();
            }
        }
    }

    private void onBtnADDTimeClick()
    {
        CUIPanelContral.ShowTreasureActiveBattleTimieBuyPanel();
    }
}
