/*
 * Shows the player's name, level and experience bar after a world-mission win and fills up to
 * three role slots from the player's own fight roles. Awake collects the children Role_0 to
 * Role_2, hides them and keeps their wrappers in m_lstRoles. UpdateUI fills these wrappers by list
 * index. It has no tween of its own and dispatches the result-tween-finished event as soon as the
 * labels are set.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubWinWorldMission : MonoBehaviour
{
    private void Awake()
    {
        this.CreateUI();
    }

    private void CreateUI()
    {
        for (int i = 0; i < 3; i++)
        {
            string expeditionRoleName = "Role_" + i;
            // Children or wrappers that are missing are skipped. A gap therefore shifts later
            // roles down one index in m_lstRoles, and the list may hold fewer than three.
            GameObject childgo = Utils.FindChildByPath(this.gameObject, expeditionRoleName);
            if (null != childgo)
            {
                Utils.SetActiveSafety(childgo, false);
                FightResultPanelSubWinExpeditionRole subRole = FightResultPanelSubWinExpeditionRole.Get(childgo);
                if (null != subRole)
                {
                    this.m_lstRoles.Add(subRole);
                }
            }
        }
    }

    public void UpdateUI()
    {
        UILabel playerNameValue = Utils.FindChildComponentByPath<UILabel>(this.gameObject, "LabelPlayerName");
        playerNameValue.text = CData.playerInfo.strPlayerName;

        UILabel playerLevelValue = Utils.FindChildComponentByPath<UILabel>(this.gameObject, "LabelPlayerLevel");
        playerLevelValue.text = CConfig.CString.FormatStr("comm_level_en", CData.playerInfo.nLev);
            
        int nLevelExpMax = CConfig.LevUp.GetEXPByType(1, CData.playerInfo.nLev);
        UISprite expSpriteValue = Utils.FindChildComponentByPath<UISprite>(this.gameObject, "SpritePlayerExp");
        // Fill is current experience over the experience for this level, e.g. 150 / 600 gives
        // 0.25.
        expSpriteValue.fillAmount = (float)CData.playerInfo.nExp / (float)nLevelExpMax;

        UILabel playerExpAddValue = Utils.FindChildComponentByPath<UILabel>(this.gameObject, "LabelPlayerExpAdd");
        playerExpAddValue.gameObject.SetActive(false);

        //洗脸
        List<CFightRoleUnitData> lstSelfRole = CData.fight.GetSelfRole();
        if (null != lstSelfRole && lstSelfRole.Count > 0)
        {
            for (int i = 0; i < lstSelfRole.Count; i++)
            {
                CFightRoleUnitData fightRoleData = lstSelfRole[i];
                // Roles are skipped when null, past the number of slots, summoned, attendants, or
                // with ID 0. A skipped role's slot keeps whatever state it already had, because
                // the role and slot indexes stay tied.
                if (null == fightRoleData || i >= this.m_lstRoles.Count || null == this.m_lstRoles[i] || fightRoleData.IsCallRole() || fightRoleData.IsAttendant() || fightRoleData.roleID == 0L)
                {
                    continue;
                }
                this.m_lstRoles[i].UpdateUI(fightRoleData.roleID, 0);
            }

            lstSelfRole.Clear();
        }

        // Sent immediately so listeners can move on without waiting for an animation.
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish", new object[0]);
    }

    private void OnBtnExitClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
    }

    private List<FightResultPanelSubWinExpeditionRole> m_lstRoles = new List<FightResultPanelSubWinExpeditionRole>();
}
