/*
 * One row of the invite list, showing a friend's face, level and name, and toggling between an
 * invite button and an invited label. The parent list fills it through InitFriendChild and later
 * flips its state by user ID through SetHaveInvite and SetCanInvite. Clicking invite raises the
 * announce panel event with this friend's name and ID.
 */
using UnityEngine;

public class TeamBossInviteChild : MonoBehaviour
{
    private UITexture m_textureFriendIcon;
    private UILabel m_labelLev;
    private UILabel m_labelName;
    private GameObject m_goInviteBtn;
    private GameObject m_goHaveInvite;

    /// <summary>
    /// Set only by InitFriendChild. The parent matches events against it through GetUserID, so a
    /// row that was never initialised reports 0.
    /// </summary>
    private long m_lUserID;
    private string m_strUserName;

    void Awake()
    {
        m_textureFriendIcon = transform.FindChild("FriendFace/icon").GetComponent<UITexture>();
        m_labelLev = transform.FindChild("LevLabel").GetComponent<UILabel>();
        m_labelName = transform.FindChild("NameLabel").GetComponent<UILabel>();
        m_goInviteBtn = transform.FindChild("InviteBtn").gameObject;
        m_goHaveInvite = transform.FindChild("HaveInviteLabel").gameObject;

        UIEventListener.Get(m_goInviteBtn).onClick = OnClickInviteBtn;
    }

    void OnDestroy()
    {
    }

    public void InitFriendChild(CUserRelationUnitData dataRelation, bool bHaveInvite)
    {
        // A null record leaves the previous friend's data and display in place.
        if (dataRelation == null)
        {
            return;
        }
        m_lUserID = dataRelation.targetUserID;
        m_strUserName = dataRelation.strTargetUserName;

        int iLookFace = CConfig.RoleType.GetLookFaceByTypeID(dataRelation.nTargetUserFace);
        // This component's hash code goes into the load event name, so each row gets its own event
        // name.
        CResManager.singleton.LoadRoleFaceHUDUIRes(m_textureFriendIcon, iLookFace, Utils.FormatString("str_ui_role_icon_load_complete_event", this.GetHashCode()), false, true, true);
        m_labelLev.text = "Lv." + dataRelation.nTargetUserLev.ToString();
        m_labelName.text = m_strUserName;
        if (bHaveInvite)
        {
            m_goInviteBtn.SetActive(false);
            m_goHaveInvite.SetActive(true);
        }
        else
        {
            m_goInviteBtn.SetActive(true);
            m_goHaveInvite.SetActive(false);
        }
    }

    void OnClickInviteBtn(GameObject go)
    {
        // Targets the announce panel at this one friend.
        EventDispatcher.GameWorld.DispatchEvent("TeamBossShowAnnouncePanel", m_strUserName, m_lUserID);
    }

    public long GetUserID()
    {
        return m_lUserID;
    }

    public void SetHaveInvite()
    {
        m_goInviteBtn.SetActive(false);
        m_goHaveInvite.SetActive(true);
    }

    public void SetCanInvite()
    {
        m_goInviteBtn.SetActive(true);
        m_goHaveInvite.SetActive(false);
    }
}
