/*
 * Level-up popup showing the player's name, face and new level, plus before-and-after rows for
 * strength, forging and role level. On load, InitScreen fills the rows from
 * CGlobalData.savePlayerLevel and the current player data. If a new feature has opened, it also
 * shows the feature panel. On show, OnShowUIEvent plays the sound, loads the face and turns on the
 * effect. Clicking the mask hides the extras and destroys the panel.
 */
using UnityEngine;

public class PlayerLevelUpPanel : MonoBehaviour
{
	GameObject goMask;
    GameObject goLevelInfo;
    GameObject goFunOpen;

	UITexture playerFace;
	UILabel txtUserName;
    UILabel txtUserLevel;

    UILabel txtAttribStrength;
    UILabel txtAttribStrengthTo;
    UILabel txtAttribStrengthLimit;

    UILabel txtAttribForging;
    UILabel txtAttribForgingTo;
    UILabel txtAttribForgingLimit;

    UILabel txtAttribRoleLevel;
    UILabel txtAttribRoleLevelTo;
    UILabel txtAttribRoleLevelLimit;

    GameObject goEffect;

    Transform m_tranSpriteLevel;

	#region MonoBehavior
	void Awake()
	{
		goMask = transform.FindChild("sprMask") . gameObject;
		UIEventListener.Get(goMask) . onClick = OnClickMaskEvent;

        m_tranSpriteLevel = transform.FindChild("PanelMain/PlayerLevel/title1");

        goLevelInfo = transform.FindChild("PanelMain/PlayerLevel").gameObject;
        goFunOpen = transform.FindChild("PanelMain/FunOpen").gameObject;

		playerFace = goLevelInfo.transform.FindChild("UserFace/imgUserFace").GetComponent<UITexture>();
		txtUserName = goLevelInfo.transform.FindChild("UserFace/txtUserName").GetComponent<UILabel>();

        txtAttribStrength = goLevelInfo.transform.FindChild("Attrib/sprStrength/value").GetComponent<UILabel>();
        txtAttribStrengthTo = goLevelInfo.transform.FindChild("Attrib/sprStrength/valueTo").GetComponent<UILabel>();
        // The limit labels sit on the row sprites themselves, the parents of the value labels.
        txtAttribStrengthLimit = goLevelInfo.transform.FindChild("Attrib/sprStrength").GetComponent<UILabel>();

        txtAttribForging = goLevelInfo.transform.FindChild("Attrib/sprForging/value").GetComponent<UILabel>();
        txtAttribForgingTo = goLevelInfo.transform.FindChild("Attrib/sprForging/valueTo").GetComponent<UILabel>();
        txtAttribForgingLimit = goLevelInfo.transform.FindChild("Attrib/sprForging").GetComponent<UILabel>();

        txtAttribRoleLevel = goLevelInfo.transform.FindChild("Attrib/sprRoleLevel/value").GetComponent<UILabel>();
        txtAttribRoleLevelTo = goLevelInfo.transform.FindChild("Attrib/sprRoleLevel/valueTo").GetComponent<UILabel>();
        txtAttribRoleLevelLimit = goLevelInfo.transform.FindChild("Attrib/sprRoleLevel").GetComponent<UILabel>();

        txtUserLevel = goLevelInfo.transform.FindChild("level").GetComponent<UILabel>();

        goEffect = transform.FindChild("UI_ShengJi").gameObject;
        goEffect.SetActive(false);
        goFunOpen.SetActive(false);

		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
	}
	#endregion

	#region click event
	void OnClickMaskEvent(GameObject go)
	{
        // Hides the feature section and effect before destroying the panel.
        goFunOpen.SetActive(false);
        goEffect.SetActive(false);
        CUIManager.singleton.DestroyUI(gameObject);
	}
	#endregion

	#region event handler
	object OnLoadUICompleteEvent(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

		if (nPanelID == CUIIDDefine.UI_PLAYER_LEVEL_UP_PANEL_ID)
		{
			InitScreen();
		}

		return null;
	}
	
	/// <summary>
	/// Sound, face texture and effect wait until the panel is shown on screen, not just loaded.
	/// </summary>
	object OnShowUIEvent(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

		if (nPanelID == CUIIDDefine.UI_PLAYER_LEVEL_UP_PANEL_ID)
		{
			CSoundManager.singleton.PlayLevelUpEffect();
			CResManager.singleton.LoadRoleFaceUIRes(playerFace, CData.playerInfo.nFace);
            goEffect.SetActive(true);
		}

		return null;
	}
	#endregion

	#region private method

	/// <summary>
	/// 初始化升级面板
	/// </summary>
	void InitScreen()
	{
        try
        {
            txtUserName.text = CData.playerInfo.strPlayerName;
            txtUserLevel.text = CData.playerInfo.nLev.ToString();
            // Places the level sprite just right of the level number using the label's width, at a
            // fixed y of 60.
            m_tranSpriteLevel.localPosition = new Vector3(txtUserLevel.transform.localPosition.x + txtUserLevel.width, 60);

            // Number of levels gained since savePlayerLevel was stored; it can be more than one.
            int nPlayerCurLevelDiff = CData.playerInfo.nLev - CGlobalData.savePlayerLevel;

            if (txtAttribStrength != null)
            {
                // The "before" strength undoes the recovery granted per level. For example, with
                // strength 120, a per-level recovery of 20 and a gain of 2 levels, it shows 80
                // rising to 120.
                int strength = CData.playerInfo.nStrength - CConfig.Config.strengthLevelUpRecoverValue * nPlayerCurLevelDiff;
                txtAttribStrength.text = strength.ToString();
            }

            if (txtAttribStrengthTo != null)
            {
                txtAttribStrengthTo.text = CData.playerInfo.nStrength.ToString();
            }

            if (txtAttribStrengthLimit != null)
            {
                txtAttribStrengthLimit.text = CConfig.CString.FormatStr("lv_attrib_strength_limit");
            }

            if (txtAttribForging != null)
            {
                // The forging and role-level rows both show the old saved level and the current
                // level.
                txtAttribForging.text = CGlobalData.savePlayerLevel.ToString();
            }

            if (txtAttribForgingTo != null)
            {
                txtAttribForgingTo.text = CData.playerInfo.nLev.ToString();
            }

            if (txtAttribForgingLimit != null)
            {
                txtAttribForgingLimit.text = CConfig.CString.FormatStr("lv_attrib_forging");
            }

            if (txtAttribRoleLevel != null)
            {
                txtAttribRoleLevel.text = CGlobalData.savePlayerLevel.ToString();
            }

            if (txtAttribRoleLevelTo)
            {
                txtAttribRoleLevelTo.text = CData.playerInfo.nLev.ToString();
            }

            if (txtAttribRoleLevelLimit != null)
            {
                txtAttribRoleLevelLimit.text = CConfig.CString.FormatStr("lv_attrib_role_level");
            }

            if (CData.playerInfo.IsNewFunOpen())
            {
                // Setting funcOpenType to 0 makes FunOpenPanel place itself at its NormPos marker.
                CGlobalData.funcOpenType = 0;
                CUIPanelContral.ShowFunOpenPanel();
            }
        }
        catch (System.Exception ex)
        {
            // Any failure while filling the panel is logged at debug level, and the rest of the
            // setup is skipped.
            Logger.Out(ex.Message, LogLevel.DEBUG, 1);
        }
    }
	#endregion
}
