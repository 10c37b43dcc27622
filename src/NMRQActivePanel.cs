using UnityEngine;

/// <summary>
/// The Nanman invasion (activity 3011, panel 1554). Each section (config.csv 115: its last stage;
/// five stages a section) shows the stage reached since the last reset; its next stage is fought
/// with the heroes picked, and the stages cleared before are won by the auto battle (config.csv
/// 113/114: from that VIP level or player level), whose awards the WipePanel (NMRQActiveWipe)
/// lists. A section opens at its first stage's level once the one before was passed. The day's
/// resets (config.csv 112) take every section back to its start; with none left, one is bought.
/// </summary>
public class NMRQActivePanel : MonoBehaviour
{
    const int MAX_POINT = CommonDefine.MAX_CUR_MAN_ZU_DUPLICATE_POINT;

    GameObject[] goPoint = new GameObject[MAX_POINT];
    UILabel[] lblProcess = new UILabel[MAX_POINT];
    UILabel[] lblLock = new UILabel[MAX_POINT];
    GameObject[] goBattle = new GameObject[MAX_POINT];
    GameObject[] goAutoBattle = new GameObject[MAX_POINT];
    UILabel txtResetTimes = null;

    void Awake()
    {
        Transform trsMain = transform.FindChild("MainPanel");
        for (int i = 0; i < MAX_POINT; i++)
        {
            Transform trsPoint = trsMain.FindChild("Point" + (i + 1));
            goPoint[i] = trsPoint.gameObject;
            trsPoint.FindChild("txtName").GetComponent<UILabel>().text = CConfig.CString.GetStr(CStringDefine.FIGHT_NMRQ_BUY_TYPE_PRE + (i + 1));
            lblProcess[i] = trsPoint.FindChild("txtProcess").GetComponent<UILabel>();
            lblLock[i] = trsPoint.FindChild("txtLock").GetComponent<UILabel>();
            goBattle[i] = trsPoint.FindChild("BtnBattle").gameObject;
            UIEventListener.Get(goBattle[i]).onClick = OnClickBattle;
            goAutoBattle[i] = trsPoint.FindChild("BtnAutoBattle").gameObject;
            UIEventListener.Get(goAutoBattle[i]).onClick = OnClickAutoBattle;
        }
        txtResetTimes = trsMain.FindChild("ActiveReset/txtTimes").GetComponent<UILabel>();
        UIEventListener.Get(trsMain.FindChild("ActiveReset/BtnReset").gameObject).onClick = OnClickReset;

        EventDispatcher.GameWorld.Regist("strActManZuQueryStep", OnUpdateStep);
        EventDispatcher.GameWorld.Regist("strActManZuResetStep", OnUpdateStep);
        EventDispatcher.GameWorld.Regist("strActManZuBuyTimes", OnUpdateStep);
        EventDispatcher.GameWorld.Regist("strActManZuAutoBattle", OnAutoBattle);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strActManZuQueryStep", OnUpdateStep);
        EventDispatcher.GameWorld.UnRegist("strActManZuResetStep", OnUpdateStep);
        EventDispatcher.GameWorld.UnRegist("strActManZuBuyTimes", OnUpdateStep);
        EventDispatcher.GameWorld.UnRegist("strActManZuAutoBattle", OnAutoBattle);
    }

    // Shown again (opened, or back from a fight): the progress and the heroes' life are asked for.
    void OnEnable()
    {
        CData.duplicate.QueryNMRQStep();
        CData.duplicate.QueryNMRQLeftLife();
    }

    object OnUpdateStep(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    // The sweep moved the section on: its progress is asked for again.
    object OnAutoBattle(params object[] objs)
    {
        CData.duplicate.QueryNMRQStep();
        return null;
    }

    int GetResetLeftTimes()
    {
        return CConfig.Config.GetNMRQMaxTimes() + CData.duplicate.nNMRQBuyTimes - CData.duplicate.nNMRQResetTimes;
    }

    // The section's first stage; 0 for a section the config has not.
    int GetFirstDuplicateID(int nIndex)
    {
        int nLast = CConfig.Config.GetNMRQWipeDuplicateID(nIndex);
        return nLast > 0 ? nLast - CommonDefine.NMRQ_POINT_STEP_AMOUNT + 1 : 0;
    }

    // The stage to fight next in the section (past its last once the section is passed).
    int GetNextDuplicateID(int nIndex)
    {
        int nStep = CData.duplicate.GetNMRQDuplicateIDByPoint(nIndex);
        return nStep > 0 ? nStep + 1 : GetFirstDuplicateID(nIndex);
    }

    void UpdateUI()
    {
        txtResetTimes.text = CConfig.CString.FormatStr(CStringDefine.FIGHT_NMRQ_RESET_TIMES, GetResetLeftTimes());
        for (int i = 0; i < MAX_POINT; i++)
        {
            int nFirst = GetFirstDuplicateID(i);
            goPoint[i].SetActive(nFirst > 0);
            if (nFirst <= 0)
            {
                continue;
            }
            int nLast = CConfig.Config.GetNMRQWipeDuplicateID(i);
            int nStep = CData.duplicate.GetNMRQDuplicateIDByPoint(i);
            lblProcess[i].text = string.Format("{0:d}/{1:d}", nStep > 0 ? nStep - nFirst + 1 : 0, CommonDefine.NMRQ_POINT_STEP_AMOUNT);

            CDuplicateTypeUnitConfig cfg = CConfig.DuplicateType.GetDuplicateTypeByID(nFirst);
            string strLock = string.Empty;
            if (null != cfg && CData.playerInfo.nLev < cfg.nLevReq)
            {
                strLock = CConfig.CString.FormatStr(CStringDefine.FIGHT_NMRQ_LEV_LIMIT, cfg.nLevReq);
            }
            else if (i > 0 && CData.duplicate.GetNMRQHighestDuplicateID() < CConfig.Config.GetNMRQWipeDuplicateID(i - 1))
            {
                strLock = CConfig.CString.GetStr(CStringDefine.FIGHT_NMRQ_PASS_LIMIT);
            }
            CData.duplicate.bNMRQUnLockFlag[i] = strLock.Length == 0;
            lblLock[i].gameObject.SetActive(!CData.duplicate.bNMRQUnLockFlag[i]);
            lblLock[i].text = strLock;

            bool bCanFight = CData.duplicate.bNMRQUnLockFlag[i] && nStep < nLast;
            goBattle[i].SetActive(bCanFight);
            goAutoBattle[i].SetActive(bCanFight && (CData.playerInfo.nVip >= CConfig.Config.GetNMRQWipeFreeVip(i)
                || CData.playerInfo.nLev >= CConfig.Config.GetNMRQWipeFreeLev(i)));
        }
    }

    void OnClickBattle(GameObject go)
    {
        int nIndex = System.Array.IndexOf(goBattle, go);
        CData.duplicate.nNMRQFightType = nIndex + 1;
        CData.duplicate.nNMRQFightDuplicateID = GetNextDuplicateID(nIndex);
        CUIPanelContral.ShowNMRQRoleSelectPanel();
    }

    void OnClickAutoBattle(GameObject go)
    {
        CData.duplicate.QueryAutoNMRQ(System.Array.IndexOf(goAutoBattle, go) + 1);
    }

    void OnClickReset(GameObject go)
    {
        if (GetResetLeftTimes() > 0)
        {
            CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.GetStr("fightNMRQResetNot"), CData.duplicate.QueryResetNMRQ, null);
        }
        else
        {
            CUIPanelContral.ShowNMRQBattleTimeBuyPanel();
        }
    }
}
