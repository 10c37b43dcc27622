/*
 * Shows the no-team view of the team boss screen, with a reward icon and buttons to create or
 * quick-join a team. Both buttons act only while the player's team ID is 0, sending a create or
 * join request through CData.duplicate.
 */
using UnityEngine;

public class TeamBossNoTeam : MonoBehaviour
{
    private UITexture m_iconRandomGeneral;

    void Awake()
    {
        m_iconRandomGeneral = transform.FindChild("Award/icon").GetComponent<UITexture>();
        
        Utils.UIOnClick(gameObject, "CreateBtn", OnClickCreateBtn, true);
        Utils.UIOnClick(gameObject, "QuickJoinBtn", OnClickQuickJoinBtn, true);

        gameObject.SetActive(false);
    }

    void OnDestroy()
    {

    }

    public void InitNoTeam()
    {
        CResManager.singleton.LoadItemUIRes(m_iconRandomGeneral, CommonDefine.SPECIAL_TYPE_RANDOM_GENERAL_ICON_ID, string.Empty, false, false);
    }

    void OnClickCreateBtn(GameObject go)
    {
        int iTeamID = CData.duplicate.GetTeamBossMyTeamID();
        if (iTeamID == 0)
        {
            CData.duplicate.CreateDuplicateTeamAsk();
        }
    }

    void OnClickQuickJoinBtn(GameObject go)
    {
        int iTeamID = CData.duplicate.GetTeamBossMyTeamID();
        if (iTeamID == 0)
        {
            // The quick-join request carries team 0 rather than a chosen team.
            CData.duplicate.JoinDuplicateTeamAsk(0, CData.playerInfo.nAccountID);
        }
    }
}
