/*
 * Handles the disband button. Disbanding is refused with a tip while the corps has more than one
 * member; otherwise a confirm dialog naming the corps calls DeleteCorp when OK is pressed.
 */
using UnityEngine;

/// <summary>
/// 解散界面
/// </summary>
public class CorpManageSubDeletePage : MonoBehaviour {

    private ExButton btnDelete;

	void Awake () {
        btnDelete = transform.FindChild("btnDelete").GetComponent<ExButton>();
        btnDelete.onClick.Add(new EventDelegate(OnBtnDeleteClick));
    }

    private void OnBtnDeleteClick()
    {
        CCorpsUnitData nowCorpInfo = CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID);
        // If the player's corps info is not found, the click does nothing.
        if (nowCorpInfo != null)
        {
            if(nowCorpInfo.members.Count > 1)
            {
                CUIPanelContral.ShowTipByKey("corp_delete_error");
            }
            else
            {
                string title = CConfig.CString.GetStr("comm_prompt");
                string content = CConfig.CString.FormatStr("corp_delete_tip", "[ffa800]" + nowCorpInfo.strCorpsName + "[-]");
                CUIPanelContral.ShowConfirmDialogWithOKCancel(title, content, CData.corps.DeleteCorp, null);
            }
        }
    }
}
