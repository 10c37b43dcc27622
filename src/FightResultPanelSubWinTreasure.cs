/*
 * Shows the win screen of a treasure-activity stage: the awards from the stage just cleared, and a
 * preview of the next stage's buff text, enemy icons and required force. Awake caches every widget
 * by child path and wires the three buttons, so UpdateUI only works after Awake has run. UpdateUI
 * reads the shared step from CData.duplicate, fills the award side, then increments that step and
 * looks up the next stage's config. The continue button reuses the incremented step. When the next
 * step has no config, the fight preview and the continue and change buttons are hidden, and the
 * award layer and exit button are moved to the centre.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubWinTreasure : MonoBehaviour
{

    GameObject goAwardContainer;
    GameObject goFightContainer;
    GameObject goTitle;
    GameObject goNoTitle;
    UILabel lblAwardTip;
    UILabel lblFightTip;
    UILabel lblFightForce;
    ExButton btnChange;
    ExButton btnContinue;
    ExButton btnExit;
    /// <summary>
    /// Award slots are named AwardItem1 to AwardItem6 under AwardContainer, one-based, while the
    /// monster and style children below are zero-based.
    /// </summary>
    const int MAX_AWARD_ITEM_AMOUNT = 6;
    const int MAX_MONSTER_AMOUNT = 3;
    const int MAX_STYLE_AMOUNT = 3;
    ItemIconObject[] arrAwardItem = new ItemIconObject[MAX_AWARD_ITEM_AMOUNT];
    List<UILabel> lstLblFightStyle = new List<UILabel>();
    List<UIRoleIconObject> lstImgFightMonster = new List<UIRoleIconObject>();
    int nCurDuplicateID;
    /// <summary>
    /// Local position the award container moves to when there is no next stage and it is shown
    /// alone.
    /// </summary>
    readonly Vector3 posLayerCenter = new Vector3(220, 0, 0);

    void Awake()
    {
        goAwardContainer = transform.FindChild("AwardContainer").gameObject;
        goFightContainer = transform.FindChild("FightContainer").gameObject;
        goTitle = goAwardContainer.transform.FindChild("AwardItemTitle").gameObject;
        goNoTitle = goAwardContainer.transform.FindChild("NoAwardItemTitle").gameObject;
        lblAwardTip = goAwardContainer.transform.FindChild("Tip").GetComponent<UILabel>();
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            // "{0:d}" formats i + 1, so i = 0 gives "AwardItem1".
            string strItemPath = string.Format("AwardItem{0:d}", i + 1);
            arrAwardItem[i] = goAwardContainer.transform.FindChild(strItemPath).GetComponent<ItemIconObject>();
        }
        lblFightTip = goFightContainer.transform.FindChild("Tip").GetComponent<UILabel>();
        lblFightForce = goFightContainer.transform.FindChild("DuplicateMonster/txtForce/value").GetComponent<UILabel>();
        for (int i = 0; i < MAX_MONSTER_AMOUNT; i++)
        {
            // Yields HudRoleFace0 to HudRoleFace2. A missing child makes FindChild return null,
            // and the GetComponent call then throws.
            string strMonsterPath = "DuplicateMonster/HudRoleFace" + i.ToString();
            UIRoleIconObject roleIcon = goFightContainer.transform.FindChild(strMonsterPath).GetComponent<UIRoleIconObject>();
            lstImgFightMonster.Add(roleIcon);
        }
        for (int i = 0; i < MAX_STYLE_AMOUNT; i++)
        {
            string strMonsterPath = "DuplicateStyle/StyleText" + i.ToString();
            UILabel lblStyle = goFightContainer.transform.FindChild(strMonsterPath).GetComponent<UILabel>();
            lstLblFightStyle.Add(lblStyle);
        }

        btnChange = transform.FindChild("btnChange").GetComponent<ExButton>();
        btnChange.onClick.Add(new EventDelegate(OnBtnChangeClick));

        btnContinue = transform.FindChild("btnContinue").GetComponent<ExButton>();
        btnContinue.onClick.Add(new EventDelegate(OnBtnContinueClick));

        btnExit = transform.FindChild("btnExit").GetComponent<ExButton>();
        btnExit.onClick.Add(new EventDelegate(OnBtnExitClick));

    }

    void OnDestroy()
    {
    }

    public void UpdateUI(List<AwardInfo> lstAwardInfo)
    {
        CData.duplicate.QueryTreasureActiveLeftLife();
        goAwardContainer.SetActive(true);
        goFightContainer.SetActive(true);
        // Read before the increment further down, so this ID is the stage just cleared and feeds
        // the pass tip.
        nCurDuplicateID = CData.duplicate.treasureActiveDuplicateStep;

        CDuplicateTypeUnitConfig duplicateTypeNowConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nCurDuplicateID);
        if (duplicateTypeNowConfig != null)
        {
            lblAwardTip.text = CConfig.CString.FormatStr("fightTreasurePassTip", duplicateTypeNowConfig.strName);
        }

        // Every slot is hidden first so that slots filled by an earlier call with more awards do
        // not stay visible.
        for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            arrAwardItem[i].gameObject.SetActive(false);
        }
        int nPosX = -240 + (MAX_AWARD_ITEM_AMOUNT - (lstAwardInfo.Count > MAX_AWARD_ITEM_AMOUNT ? MAX_AWARD_ITEM_AMOUNT : lstAwardInfo.Count)) * 96 / 2;
        // Only the first six awards are shown. Any further entries in the list are dropped.
        for (int i = 0; i < lstAwardInfo.Count && i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            arrAwardItem[i].gameObject.SetActive(true);
            arrAwardItem[i].SetData(lstAwardInfo[i].awardTypeID, 0, lstAwardInfo[i].awardValue);
            nPosX += 96;
        }

        // An empty award list swaps the normal title for the "no award" title.
        if (lstAwardInfo.Count <= 0)
        {
            goTitle.gameObject.SetActive(false);
            goNoTitle.gameObject.SetActive(true);
        }
        else
        {
            goTitle.gameObject.SetActive(true);
            goNoTitle.gameObject.SetActive(false);
        }

        // Advancing the shared step here means each call to UpdateUI moves it on by one.
        // OnBtnContinueClick then enters the stage at this new value.
        CData.duplicate.treasureActiveDuplicateStep++;
        CDuplicateTypeUnitConfig duplicateTypeConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.treasureActiveDuplicateStep);
        if (duplicateTypeConfig != null)
        {
            List<CMonsterTypeUnitConfig> lstMonsterConfig = CConfig.MonsterType.GetMonsterInDuplicateData(duplicateTypeConfig.nID);
            lblFightTip.text = CConfig.CString.FormatStr("fightTreasureNextTip", duplicateTypeConfig.strName);
            CDuplicateInfoUnitConfig duplicateInfoConfig = CConfig.DuplicateInfo.GetDuplicateInfoByID(duplicateTypeConfig.nID);
            if (duplicateInfoConfig != null)
            {
                int i = 0;
                // Buff text is '#'-separated, one piece per label. For example, "A#B" fills the
                // first two labels and hides the third. Pieces beyond three are ignored.
                string[] arrStrBuffInfo = duplicateInfoConfig.strBuffInfo.Split(new char[] { '#' });
                for (i = 0; i < lstLblFightStyle.Count; i++)
                {
                    if (i < arrStrBuffInfo.Length)
                    {
                        lstLblFightStyle[i].gameObject.SetActive(true);
                        // "[e7e7e7]" is NGUI colour markup that tints the label text light grey.
                        lstLblFightStyle[i].text = "[e7e7e7]" + arrStrBuffInfo[i];
                    }
                    else
                    {
                        lstLblFightStyle[i].gameObject.SetActive(false);
                    }
                }
                // Each '#' piece of strBuff is parsed as an integer role type for icon i. A
                // non-numeric piece makes int.Parse throw. The icon's level comes from the i-th
                // monster config of the next stage, so both lists are read in parallel.
                string[] arrStrBuff = duplicateInfoConfig.strBuff.Split(new char[] { '#' });
                for (i = 0; i < lstImgFightMonster.Count; i++)
                {
                    if (i < arrStrBuff.Length)
                    {
                        lstImgFightMonster[i].roleType = int.Parse(arrStrBuff[i]);
                        CMonsterDataUnitConfig monsterDataConfig = CConfig.MonsterData.GetMonsterTypeByID(lstMonsterConfig[i].nMonsterID);
                        lstImgFightMonster[i].roleLevel = monsterDataConfig.nLevel;
                    }
                    else
                    {
                        // Unused icon slots get role type 0.
                        lstImgFightMonster[i].roleType = 0;
                    }
                }
                // Shows the next stage's required force.
                lblFightForce.text = duplicateTypeConfig.nNeedForce.ToString();

            }
        }
        else
        {
            // No config for the next step means there is no further stage. Only the award layer
            // and the exit button remain.
            Utils.SetActiveSafety(goFightContainer, false);
            Utils.SetActiveSafety(btnContinue, false);
            Utils.SetActiveSafety(btnChange, false);
            Utils.SetActiveSafety(btnExit, true);

            Utils.SetActiveSafety(goAwardContainer, true);
            goAwardContainer.transform.localPosition = posLayerCenter;
            Vector3 pos = btnExit.transform.localPosition;
            // Centres the exit button horizontally and keeps its height and depth.
            btnExit.transform.localPosition = new Vector3(0, pos.y, pos.z);
        }
    }
    void OnTweenAwardFinish()
    {
        // Hides the award layer once its tween ends.
        goAwardContainer.SetActive(false);
    }
    void OnTweenFightFinish()
    {
        // Broadcast on the GameWorld dispatcher. The string must match the listener's registration
        // exactly.
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
    }
    void OnBtnChangeClick()
    {
        CUIPanelContral.ShowTreasureActiveRoleSelectPanel();
    }
    void OnBtnContinueClick()
    {
        // Enters the stage at the already incremented step, with the stored bought buff and the
        // stored role list.
        CData.duplicate.EnterTreasureActiveDuplicate(CData.duplicate.treasureActiveDuplicateStep, CData.duplicate.treasureActiveBuyBuff, CData.role.GetTreasureActiveRoleList());
    }
    void OnBtnExitClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
    }
}
