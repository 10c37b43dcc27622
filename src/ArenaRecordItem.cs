/*
 * Shows one entry of the player's arena battle record. Awake caches child widgets by path and
 * wires the role-info and replay buttons. UpdateData stores the record and fills in the opponent
 * name, time, win or loss text and face. It marks the rank change with a coloured number and
 * arrow, or with a no-change marker. Both button handlers read the stored record and do nothing
 * while it is null. Visibility goes through the SetVisiable and IsVisiable extension pair rather
 * than SetActive.
 */
using MyExtensionMethod;
using Network;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ArenaRecordItem : MonoBehaviour, ICell<stArenaRankRecSub>
{
    private UILabel txtUserName;
    private UILabel txtRecordTime;
    private UILabel txtStateAmount;
    private UILabel txtWinFlag;
    private UISprite sprArrow;
    private UITexture userFace;
    private GameObject goNoChange;
    private ExButton btnRoleInfo;
    private ExButton btnRecord;
    /// <summary>
    /// The last record given to UpdateData. Null means the cell is hidden and clicks are ignored.
    /// </summary>
    private stArenaRankRecSub saveData;

    private void Awake()
    {
        this.txtUserName = base.transform.FindChild("BtnRoleInfo/txt").GetComponent<UILabel>();
        this.txtRecordTime = base.transform.FindChild("txtBattleTime").GetComponent<UILabel>();
        this.txtStateAmount = base.transform.FindChild("txtRank/value").GetComponent<UILabel>();
        this.txtWinFlag = base.transform.FindChild("txtWinFlag").GetComponent<UILabel>();
        this.userFace = base.transform.FindChild("UserFace/icon").GetComponent<UITexture>();
        this.sprArrow = base.transform.FindChild("txtRank/sprFlag").GetComponent<UISprite>();
        // The arrow and the no-change marker start hidden; UpdateData shows at most one of them.
        this.sprArrow.gameObject.SetActive(false);
        this.goNoChange = base.transform.FindChild("txtNoChange").gameObject;
        this.goNoChange.SetActive(false);
        this.btnRoleInfo = base.transform.FindChild("BtnRoleInfo").GetComponent<ExButton>();
        this.btnRoleInfo.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnBtnInfoClick)));
        this.btnRecord = base.transform.FindChild("btnRecord").GetComponent<ExButton>();
        this.btnRecord.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnBtnRecordClick)));
    }

    private void OnBtnInfoClick()
    {
        if (this.saveData != null)
        {
            // Picks the ID that is not the local account: when the target is the local player, the
            // record's user ID is queried. The name passed is always szTargetName.
            long roleId = (this.saveData.n64TargetID == CData.playerInfo.nAccountID) ? this.saveData.n64UserID : this.saveData.n64TargetID;
            CData.role.QueryArenaPlayerInfo(roleId, this.saveData.szTargetName);
        }
    }

    private void OnBtnRecordClick()
    {
        if (this.saveData != null)
        {
            // An ucArenaFlag of 1 selects the target ID for the report; any other value uses the
            // user ID. Either is paired with the battle time.
            long roleID = (this.saveData.ucArenaFlag == 1) ? this.saveData.n64TargetID : this.saveData.n64UserID;
            CUIPanelContral.ShowFightReportArenaPanel(roleID, this.saveData.nTime);
        }
    }

    public void UpdateData(stArenaRankRecSub data)
    {
        this.saveData = data;
        if (this.saveData != null)
        {
            this.SetVisible(true);
            this.txtUserName.text = this.saveData.szTargetName;
            this.txtRecordTime.text = CData.arena.GetRecordTime(this.saveData.nTime);
            // New rank minus old rank. For example, old 8 and new 5 give -3, which shows
            // "[a2ff00]3" with sprite "j1".
            int nRankChange = this.saveData.nRank - this.saveData.nOldRank;
            if (this.saveData.ucWinFlag != 0)
            {
                this.txtWinFlag.text = CConfig.CString.GetStr("arena_record_flag_win");
            }
            else
            {
                this.txtWinFlag.text = CConfig.CString.GetStr("arena_record_flag_lost");
            }
            CResManager.singleton.LoadRoleFaceHUDUIRes(this.userFace, this.saveData.nTargetLookface, string.Empty, true, false, false);
            if (nRankChange < 0)
            {
                // NGUI colour prefix followed by the change with its sign removed.
                this.txtStateAmount.text = "[a2ff00]" + (-nRankChange).ToString();
                this.sprArrow.gameObject.SetActive(true);
                this.sprArrow.spriteName = "j1";
                this.goNoChange.SetActive(false);
            }
            else if (nRankChange > 0)
            {
                // A positive change gets the red prefix; for example, 5 to 9 shows "[ff3131]4"
                // with sprite "j2".
                this.txtStateAmount.text = "[ff3131]" + nRankChange;
                this.sprArrow.gameObject.SetActive(true);
                this.sprArrow.spriteName = "j2";
                this.goNoChange.SetActive(false);
            }
            else
            {
                // No change hides the arrow, clears the number and shows the no-change marker.
                this.sprArrow.gameObject.SetActive(false);
                this.txtStateAmount.text = string.Empty;
                this.goNoChange.SetActive(true);
            }
        }
        else
        {
            // A null record hides the whole cell.
            this.SetVisible(false);
        }
    }

    public void SetVisible(bool isVisible)
    {
        base.gameObject.SetVisiable(isVisible);
    }

    public bool activeSelf
    {
        get
        {
            return base.gameObject.IsVisiable();
        }
    }
}
