/*
 * Displays one corps member row and opens that member's details when clicked. CreateUI binds each
 * label and the row's own button only if it is not yet bound. It is called from both Awake and the
 * data setter, so data can be assigned before Awake runs. The setter picks one colour prefix for
 * all five labels and disables the button on the player's own row. Clicking another member stores
 * that member's ID globally and fires an event for another panel to handle.
 */
using UnityEngine;

/// <summary>
/// 军团管理的成员信息
/// </summary>
public class CorpManageMemberCell : MonoBehaviour {
    private UISprite sprBackground;
    private UILabel txtMemberName;
    private UILabel txtMemberLevel;
    private UILabel txtMemberScore;
    private UILabel txtMemberPosition;
    private UILabel txtMemberLastLogin;

    private ExButton btnManage;

    private CCorpsMemberUnitData saveData;

    void Awake()
    {
        CreateUI();
    }

    void CreateUI()
    {
        if (sprBackground == null)
        {
            sprBackground = GetComponent<UISprite>();
        }

        if (txtMemberName == null)
        {
            txtMemberName = transform.FindChild("txtUserName").GetComponent<UILabel>();
            txtMemberName.text = string.Empty;
        }

        if (txtMemberLevel == null)
        {
            txtMemberLevel = transform.FindChild("txtUserLevel").GetComponent<UILabel>();
            txtMemberLevel.text = string.Empty;
        }

        if (txtMemberScore == null)
        {
            txtMemberScore = transform.FindChild("txtScore").GetComponent<UILabel>();
            txtMemberScore.text = string.Empty;
        }

        if (txtMemberPosition == null)
        {
            txtMemberPosition = transform.FindChild("txtPosition").GetComponent<UILabel>();
            txtMemberPosition.text = string.Empty;
        }

        if (txtMemberLastLogin == null)
        {
            txtMemberLastLogin = transform.FindChild("txtLastLogin").GetComponent<UILabel>();
            txtMemberLastLogin.text = string.Empty;
        }

        // The click handler is added only when the button is first found, so repeated CreateUI
        // calls do not stack handlers.
        if (btnManage == null)
        {
            btnManage = GetComponent<ExButton>();
            btnManage.onClick.Add(new EventDelegate(OnBtnManageClick));
        }
    }

    public CCorpsMemberUnitData data
    {
        get { return saveData; }
        set
        {
            CreateUI();

            saveData = value;
            if (saveData != null)
            {
                // Offline grey overrides both the own-row highlight and the normal colour. The
                // button state depends only on whether the row is the player's.
                string temp = "[e7e7e7]";
                if (saveData.nUserID == CData.playerInfo.nAccountID)
                {
                    temp = "[ffd97d]";
                    btnManage.isEnabled = false;
                }
                else
                {
                    temp = "[e7e7e7]";
                    btnManage.isEnabled = true;
                }
                if (saveData.isOffline)
                {
                    temp = "[747474]";
                }

                txtMemberName.text = temp + saveData.strUserName;
                txtMemberLevel.text = temp + CConfig.CString.FormatStr("comm_level_ex_cn", saveData.nLevel);
                txtMemberScore.text = temp + saveData.nAllDonate;
                txtMemberPosition.text = temp + CStringUtils.GetCorpPosition(saveData.nPosition);

                // Offline members show their offline text, and online members show the localized
                // online status.
                if (saveData.isOffline)
                {
                    txtMemberLastLogin.text = temp + saveData.GetOffLineString();
                }
                else
                {
                    txtMemberLastLogin.text = temp + CConfig.CString.GetStr("status_online");
                }
            }
        }
    }

    private void OnBtnManageClick()
    {
        // The player's own row is ignored here as well, even though its button is already
        // disabled.
        if (saveData != null && saveData.nUserID != CData.playerInfo.nAccountID)
        {
            // The selection is passed through global state, so any listener for the event has to
            // read nowSelectCorpMemberID, which is set just before the dispatch.
            CGlobalData.nowSelectCorpMemberID = saveData.nUserID;

            EventDispatcher.GameWorld.DispatchEvent("strShowCorpMemberInfo");
        }
    }
}
