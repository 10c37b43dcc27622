/*
 * Shows one pending join application (name, level and force) with accept and reject buttons. Each
 * button sends the player's own corps ID and the applicant's user ID to the corps data layer.
 * Nothing is sent while no data is assigned.
 */
using UnityEngine;

/// <summary>
/// 军团管理申请信息的信息
/// </summary>
public class CorpManageApplyDetailCell : MonoBehaviour {
	private UILabel txtMemberName;
    private UILabel txtMemberLevel;
    private UILabel txtMemberForce;

    private ExButton btnYes;
    private ExButton btnCancel;

    private CCorpsApplyDetailUnitData saveData;

    void Awake()
	{
		txtMemberName = transform.FindChild("txtUserName").GetComponent<UILabel>();
        txtMemberLevel = transform.FindChild("txtUserLevel").GetComponent<UILabel>();
        txtMemberForce = transform.FindChild("txtForce/value").GetComponent<UILabel>();

        // Both handlers are added once in Awake and read saveData at click time, so the buttons
        // always act on the applicant currently assigned.
        btnCancel = transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClick));
        btnYes = transform.FindChild("btnYes").GetComponent<ExButton>();
        btnYes.onClick.Add(new EventDelegate(OnBtnYesClick));
    }

    public CCorpsApplyDetailUnitData data
	{
		get { return saveData; }
		set 
		{
			saveData = value;
			// A null value clears the stored data so the buttons do nothing, but the labels keep
			// the last applicant's text.
			if(saveData != null)
			{
				txtMemberName.text = saveData.strUserName;
                txtMemberLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", saveData.nLevel);
                txtMemberForce.text = saveData.nForce.ToString();
            }
		}
	}

    private void OnBtnCancelClick()
    {
        if (saveData != null)
        {
            CData.corps.VerifyRefuseApplyJoin(CData.playerInfo.nCorpsID, saveData.nUserID);
        }
    }

    private void OnBtnYesClick()
    {
        if (saveData != null)
        {
            CData.corps.VerifyPassApplyJoin(CData.playerInfo.nCorpsID, saveData.nUserID);
        }
    }
}
