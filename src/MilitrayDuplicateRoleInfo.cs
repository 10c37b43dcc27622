/*
 * Shows the role chosen for the military duplicate (portrait, name, star row and force) inside the
 * main panel. Widgets are looked up lazily: m_bCreateUI stays true until CreateUI has run, and
 * each entry point runs CreateUI first, so calls from the main panel work even before this
 * component's Awake. Name and stars are drawn by UpdateUI, and force only when the strGetRoleForce
 * event fires. A strMiliDupEstablishSync event is forwarded to the main panel, whose refresh calls
 * back into UpdateUI.
 */
using System.Collections.Generic;
using UnityEngine;

public class MilitrayDuplicateRoleInfo : MonoBehaviour {
	UIRoleIconObject m_roleFace;
    UILabel txtRoleName;
	UILabel txtRoleFight;
	/// <summary>
	/// Seven star slots, Star1 to Star7; SetRoleStar shows the first nStar of them.
	/// </summary>
	UISprite[] starList = new UISprite[7];

    bool m_bCreateUI = true;


    /// <summary>
    /// Returns the component already on go, adding one if it is absent; a null go gives null.
    /// </summary>
    public static MilitrayDuplicateRoleInfo Get(GameObject go)
    {
        if (go == null) return null;

        MilitrayDuplicateRoleInfo action = go.GetComponent<MilitrayDuplicateRoleInfo>();

        if (action == null)
        {
            action = go.AddComponent<MilitrayDuplicateRoleInfo>();
        }
        return action;
    }

	void Awake()
	{
        if (m_bCreateUI)
        {
            CreateUI();
        }

        EventDispatcher.GameWorld.Regist("strMiliDupEstablishSync",UpdateUI);
        EventDispatcher.GameWorld.Regist("strGetRoleForce",OnEventGetRoleForce);
	}

	void OnDestroy()
	{
        EventDispatcher.GameWorld.UnRegist("strMiliDupEstablishSync", UpdateUI);
        EventDispatcher.GameWorld.UnRegist("strGetRoleForce", OnEventGetRoleForce);
	}

	void CreateUI()
	{
        Utils.AttachComponentByPath<UIRoleIconObject>(ref m_roleFace, transform, "RoleFace");
        Utils.AttachComponentByPath<UILabel>(ref txtRoleName, transform, "sprRoleInfo/txtRoleName");
		Utils.AttachComponentByPath<UILabel>(ref txtRoleFight, transform, "sprFight/txtFight");

		for (int i = 0; i < 7; i++) {
			string strPath = "sprRoleInfo/StarList/Star" + (i + 1);
            Utils.AttachComponentByPath<UISprite>(ref starList[i], transform, strPath);
            // Stars start hidden until SetRoleStar runs.
            Utils.SetActiveSafety(starList[i], false);
		}

        Utils.UIOnClick(this.gameObject, "btnChange", OnBtnChangePanel);

        m_bCreateUI = false;
	}

    public void UpdateUI() {
        if (m_bCreateUI) {
            CreateUI();
        }

        long nRoleId = CData.duplicate.GetMilitrayDuplicateRoleId();
        // With role ID 0, nothing is updated.
        if (nRoleId != 0) {
			CRoleUnitData roleData = CData.role.GetRoleByID(nRoleId);
            m_roleFace.roleID = nRoleId;
            // Stays 0 when the role data is not loaded, which hides all stars while the name keeps
            // its previous text.
            int nStar = 0;
            //获取名称
            if(roleData != null) {
                txtRoleName.text = CStringUtils.GetRoleName(roleData.nTypeID, 2, roleData.nRank);
                nStar = roleData.RoleStar;
            }

            //更新星级
            SetRoleStar(nStar);


        }
    }

    object OnEventGetRoleForce(params object[] objs)
	{

        if (m_bCreateUI)
        {
            CreateUI();
        }

        long nRoleId = CData.duplicate.GetMilitrayDuplicateRoleId();

        if(nRoleId != 0)
        {
            CRoleUnitData roleData = CData.role.GetRoleByID(nRoleId);
            m_roleFace.roleID = nRoleId;
            if (roleData != null)
            {
                // Force is computed without phalanx bonus, matching the establish type of the main
                // panel's role query.
                int nForce = roleData.GetRoleForceAndPhalanxForce(CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
                txtRoleFight.text = nForce.ToString();
            }
        }
        return null;
	}

    //秀星星
    void SetRoleStar(int nStar) {
        for (int i = 0; i < starList.Length; i++) {
            // For example, nStar 3 shows Star1 to Star3 and hides Star4 to Star7, and any value
            // above 7 shows all seven.
            Utils.SetActiveSafety(starList[i], (i < nStar));
        }
    }

    void OnBtnChangePanel(GameObject go)
    {
        // The global mode and default selection must be set before the selection panel opens, so
        // it opens in duplicate mode with the current role preselected.
        CGlobalData.roleBattleSelectPanelOpenModel = (int)ROLE_BATTLE_SELECT_PANEL_OPEN_MODE.ROLE_BATTLE_SELECT_PANEL_OPEN_MODE_MILITRAY_DUPLICATE;
        List<long> roleIdList = new List<long>();
        roleIdList.Add(CData.duplicate.GetMilitrayDuplicateRoleId());
        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = roleIdList;

        CUIPanelContral.ShowBattleRoleSelectPanel();
    }

    /// <summary>
    /// Event-handler overload of UpdateUI: instead of drawing, it asks the main panel to refresh,
    /// and that refresh reaches the public UpdateUI.
    /// </summary>
    object UpdateUI(params object[] objs)
    {
        EventDispatcher.GameWorld.DispatchEvent("strMilitrayDuplicateMainPanelUpdateUI");
        return null;
    }
}
