/*
 * Renders one opponent row in the can-fight list: name, score, force, up to three role icons and a
 * battle button. UI lookups run once, guarded by m_bCreateUI, from Awake or from the first
 * SetData, whichever comes first. SetData stores the entry for the two click handlers. On the
 * player's own entry the battle button is hidden and both handlers return early.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpResBossSubScoreBattleInfoCell : MonoBehaviour {

    UILabel m_labelUserName = null;
    UILabel m_labelUserScore = null;
    UILabel m_labelUserForce = null;
    ExButton m_btnUserInfo = null;
    ExButton m_btnBattle = null;
    UILabel m_labelCDTime = null;
    bool m_bCreateUI = false;

    CCorpsResourceCanFightUnitData m_saveData = null;
    List<UIRoleIconObject> m_roleList = new List<UIRoleIconObject>();

    void Awake() {
        // SetData can run before Awake; in that case the UI already exists and this is skipped.
        if (m_bCreateUI == false) {
            CreateUI();
        }
    }

    public void SetData( CCorpsResourceCanFightUnitData unitData ) {
        m_saveData = unitData;

        if (m_bCreateUI == false) {
            CreateUI();
        }

        m_labelUserName.text = m_saveData.strUserName;
        m_labelUserForce.text = m_saveData.nForce.ToString();
        m_labelUserScore.text = m_saveData.nScore.ToString();


        // Icon i shows role i only when the entry has that many roles and the role's type ID is
        // positive. With two roles the third icon is hidden, and a role with type ID 0 hides its
        // slot too.
        for ( int i=0; i<m_roleList.Count; i++ ) {
            if ( i < m_saveData.roleList.Count && m_saveData.roleList[i].nRoleTypeID > 0 ) {
                Utils.SetActiveSafety(m_roleList[i], true);
                m_roleList[i].roleType = m_saveData.roleList[i].nRoleTypeID;
                m_roleList[i].roleLevel = m_saveData.roleList[i].nRoleLev;
                m_roleList[i].roleRank = m_saveData.roleList[i].nRoleRank;
            } else {
                Utils.SetActiveSafety(m_roleList[i], false);
            }
        }
        // The player's own row has no battle button.
        if ( m_saveData.nUserID == CData.playerInfo.nAccountID ) {
            Utils.SetActiveSafety(m_btnBattle, false);
        } else {
            Utils.SetActiveSafety(m_btnBattle, true);
        }
    }

    void CreateUI() {
        m_bCreateUI = true;
        Utils.AttachComponentByPath<ExButton>(ref m_btnUserInfo, transform, "BaseRankInfo/BtnRoleInfo", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelUserName, transform, "BaseRankInfo/BtnRoleInfo/txt", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelUserScore, transform, "BaseRankInfo/txtScore", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelUserForce, transform, "BaseRankInfo/txtForce", false, true);
        Utils.AttachComponentByPath<ExButton>(ref m_btnBattle, transform, "BtnBattle", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelCDTime, transform, "BtnBattle/txtTips", false, true);

        Utils.UIOnClick(m_btnUserInfo.gameObject, OnBtnUserInfoClickEvent);
        Utils.UIOnClick(m_btnBattle.gameObject, OnBtnBattleClickEvent);

        // Icons are kept in order from roleFace1 to roleFace3, so list position i pairs with
        // roleList[i] in SetData.
        for ( int i=1; i<=3; i++ ) {
            string strRoleName = "BaseRankInfo/roleFace"+i;
            UIRoleIconObject roleIcon = transform.FindChild(strRoleName).GetComponent<UIRoleIconObject>();
            if ( roleIcon != null ) {
                m_roleList.Add(roleIcon);
            }
        }
        // Clears the texts so a row not yet filled shows nothing.
        m_labelUserName.text = string.Empty;
        m_labelUserScore.text = string.Empty;
        m_labelUserForce.text = string.Empty;
        m_labelCDTime.text = string.Empty;
        m_btnBattle.isGrayModel = false;

    }

    void OnBtnUserInfoClickEvent(GameObject go) {
        if (m_saveData != null ) {
            // Clicking the player's own name queries nothing.
            if ( m_saveData.nUserID == CData.playerInfo.nAccountID ) {
                return;
            }
            CData.role.QueryOtherPlayerInfo(m_saveData.nUserID, m_saveData.strUserName);
        }
        
    }

    void OnBtnBattleClickEvent(GameObject go) {
        if ( m_saveData != null ) { 
            // The player's own row starts no fight.
            if ( m_saveData.nUserID == CData.playerInfo.nAccountID ) {
                return;
            }

            // Starts the fight against this entry's user ID.
            CData.corps.EnterCorpResBossFightPlayer(m_saveData.nUserID);
        }

    }

}
