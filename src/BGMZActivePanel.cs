using UnityEngine;

/// <summary>
/// Main screen of the eight-gate maze (activity 3010): the fights left today, the road of eight
/// steps with the gates taken in this run, the gates offered for the next step, and the buttons
/// that go on (the choose panel), buy a run or sweep.
/// </summary>
public class BGMZActivePanel : MonoBehaviour {

    private const int MAX_BGMZ_DUPLICATE = CommonDefine.MAX_BGMZ_STEP;

    private UILabel uiLabelLeftTimes;
    private UILabel uiLabelPrecent;
    private UILabel uiLabelBtnEnter;
    private BGMZDupliteItem[] uiRoadItem = new BGMZDupliteItem[MAX_BGMZ_DUPLICATE];
    private FightHudMainPanelSubTopInfoBGMZDoor[] uiDoor = new FightHudMainPanelSubTopInfoBGMZDoor[CommonDefine.MAX_BGMZ_CHOOSE_DUPLICATE_AMOUNT];

    void Awake() {
        Transform transMain = this.transform.FindChild("MainPanel");
        uiLabelLeftTimes = transMain.FindChild("LabelLeftTimes").GetComponent<UILabel>();
        uiLabelPrecent = transMain.FindChild("LabelProgress").GetComponent<UILabel>();
        transMain.FindChild("LabelDoorTip").GetComponent<UILabel>().text = CConfig.CString.GetStr("baguamizhen_men");

        // 八步路径
        for (int nIndex = 0; nIndex < MAX_BGMZ_DUPLICATE; ++nIndex) {
            string strPath = string.Format("Road/Duplicate{0:d}", nIndex + 1);
            uiRoadItem[nIndex] = transMain.FindChild(strPath).GetComponent<BGMZDupliteItem>();
        }
        // 可选的门
        for (int nIndex = 0; nIndex < uiDoor.Length; ++nIndex) {
            string strPath = string.Format("Door{0:d}", nIndex + 1);
            uiDoor[nIndex] = transMain.FindChild(strPath).GetComponent<FightHudMainPanelSubTopInfoBGMZDoor>();
        }

        GameObject goBtnEnter = Utils.FindChildByPath(transMain.gameObject, "BtnEnter", true);
        uiLabelBtnEnter = Utils.FindChildComponentByPath<UILabel>(goBtnEnter, "Label", true);
        Utils.UIOnClick(goBtnEnter, OnClickBtnEnter, true);
        Utils.UIOnClick(transMain.gameObject, "BtnSweep", OnClickBtnSweep, true);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("strActBGMZreadyQuery", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("strActBGMZNotifyDuplicate", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("actBGMZBuyTimeSuccess", OnBuyTimeSuccess);
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("strActBGMZreadyQuery", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("strActBGMZNotifyDuplicate", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("actBGMZBuyTimeSuccess", OnBuyTimeSuccess);
    }

    private object OnLoadUIComplete(params object[] objs) {
        int nPID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPID == CUIIDDefine.UI_BGMZ_ACTIVE_PANEL_ID) {
            CData.duplicate.QueryBGMZAleadyJoin();
        }
        return null;
    }

    private object OnUpdateUI(params object[] objs) {
        UpdateUI();
        return null;
    }

    /// <summary>
    /// A run bought: the fights left are asked again.
    /// </summary>
    private object OnBuyTimeSuccess(params object[] objs) {
        CData.duplicate.QueryBGMZAleadyJoin();
        return null;
    }

    private bool IsInRun() {
        int nCount = CData.duplicate.lstBGMZDuplicateID.Count;
        return nCount > 0 && nCount < MAX_BGMZ_DUPLICATE;
    }

    private void UpdateUI() {
        int nCount = CData.duplicate.lstBGMZDuplicateID.Count;
        uiLabelLeftTimes.text = CConfig.CString.FormatStr("fightBGMZLeftTimes", CData.duplicate.nBGMZTimes);
        uiLabelPrecent.text = CConfig.CString.FormatStr("baguamizhen_current_process", string.Format("{0:d}/{1:d}", nCount, MAX_BGMZ_DUPLICATE));
        uiLabelBtnEnter.text = CConfig.CString.GetStr(IsInRun() ? "baguamizhen_jixu" : "baguamizhen_jinru");

        // A step taken shows its gate's type; a step ahead stays unknown.
        for (int nIndex = 0; nIndex < MAX_BGMZ_DUPLICATE; ++nIndex) {
            int nDupID = nIndex < nCount ? CData.duplicate.lstBGMZDuplicateID[nIndex] : 0;
            CBGMZInfoUnitConfig info = CConfig.BGMZInfo.GetBGMZInfoByID(nDupID);
            Transform transItem = uiRoadItem[nIndex].transform;
            transItem.FindChild("wen").gameObject.SetActive(null == info);
            UISprite uiSpriteType = transItem.FindChild("type").GetComponent<UISprite>();
            uiSpriteType.gameObject.SetActive(null != info);
            if (null != info) {
                uiSpriteType.spriteName = "s" + info.nType;
            }
        }

        // The gates offered for the next step, one a door; a door with none is hidden.
        for (int nIndex = 0; nIndex < uiDoor.Length; ++nIndex) {
            int nDupID = nIndex < CData.duplicate.lstBGMZCanFightDuplicateID.Count ? CData.duplicate.lstBGMZCanFightDuplicateID[nIndex] : 0;
            uiDoor[nIndex].gameObject.SetActive(nDupID != 0);
            if (nDupID != 0) {
                uiDoor[nIndex].UpdateUI(nDupID);
            }
        }
    }

    /// <summary>
    /// A run in progress goes on; a new one needs a fight left today, else one is bought.
    /// </summary>
    void OnClickBtnEnter(GameObject go) {
        if (IsInRun() || CData.duplicate.nBGMZTimes > 0) {
            CUIPanelContral.ShowBGMZChoosePanel();
        } else {
            CUIPanelContral.ShowBGMZTimeBuyPanel();
        }
    }

    void OnClickBtnSweep(GameObject go) {
        if (!IsInRun() && CData.duplicate.nBGMZTimes <= 0) {
            CUIPanelContral.ShowBGMZTimeBuyPanel();
            return;
        }
        CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.GetStr("baguamizhen_saodang_queren"), delegate() {
            CUIPanelContral.ShowBGMZSweepPanel();
        });
    }
}
