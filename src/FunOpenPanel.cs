/*
 * Announces a newly unlocked feature, then either hands off to the newbie guide, shows the next
 * unlocked feature, or closes. InitScreen fills the panel from the player's latest new function
 * and stores its ID in nFunOpenID. The mask click reads that ID to decide what happens next. For a
 * few features, InitScreen also asks the server for boss data right away.
 */
using UnityEngine;

public class FunOpenPanel : MonoBehaviour
{
    GameObject goMask;
    Transform m_mainPanel;
    GameObject goNextFunOpen;
    UILabel txtFunName;
    UILabel txtFunDesc;
    UITexture imgFunOpen;

    UILabel txtNextFunOpenName;
    UILabel txtNextFunOpenOffical;
    UITexture imgNextFunOpen;

    Transform m_normPos;
    /// <summary>
    /// ID of the feature currently shown; OnHiddenDone uses it to check for a matching newbie
    /// guide.
    /// </summary>
    int nFunOpenID;

	#region MonoBehavior

    void Awake()
    {
        m_normPos = transform.Find("NormPos");
        // The clickable mask is a child of a same-named object, hence the repeated path segment.
        goMask = transform.FindChild("sprMask/sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;
        m_mainPanel = transform.FindChild("MainPanel");

        txtFunName = m_mainPanel.FindChild("txtFunName").GetComponent<UILabel>();
        txtFunDesc = m_mainPanel.FindChild("txtFunDesc").GetComponent<UILabel>();

        imgFunOpen = m_mainPanel.FindChild("imgFunOpen").GetComponent<UITexture>();

        imgFunOpen.gameObject.SetActive(false);

        goNextFunOpen = m_mainPanel.FindChild("NextFunOpen").gameObject;
        txtNextFunOpenName = goNextFunOpen.transform.FindChild("txtFunName").GetComponent<UILabel>();
        txtNextFunOpenOffical = goNextFunOpen.transform.FindChild("txtOffical").GetComponent<UILabel>();
        imgNextFunOpen = goNextFunOpen.transform.FindChild("imgFunOpen").GetComponent<UITexture>();

        goNextFunOpen.gameObject.SetActive(false);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
    }

	void Start()
	{
		CSoundManager.singleton.PlayFunOpenEffect();
	}
	#endregion

	#region click event
    void OnClickMaskEvent(GameObject go)
    {
        OnHiddenDone();
    }
	void OnHiddenDone()
	{
		// If a guide is tied to this feature, the guide is triggered and the panel closes.
		// Otherwise, while the player still reports a new function, the panel refills itself
		// instead of closing.
		if (CNewbieGuideManager.singleton.IsExistNewbieGuideFunOpen(nFunOpenID))
        {
            EventDispatcher.GameWorld.DispatchEvent("NewbieGuideFunOpenTrigger");
            CUIManager.singleton.DestroyUI(gameObject);
        }
		else
		{
	        if (CData.playerInfo.IsNewFunOpen())
	        {
	            InitScreen();
	        }
	        else
	        {
	            CUIManager.singleton.DestroyUI(gameObject);
	        }
		}
	}
    #endregion

    #region event handler
    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nPanelID == CUIIDDefine.UI_FUN_OPEN_PANEL)
        {
            InitScreen();
        }

        return null;
    }

	object OnShowUIEvent(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

		if (nPanelID == CUIIDDefine.UI_FUN_OPEN_PANEL)
		{
			CSoundManager.singleton.PlayFunOpenEffect();
		}

		return null;
	}
    #endregion

    #region private method

	/// <summary>
	/// 初始化显示面板数据
	/// </summary>
    void InitScreen()
    {
        try
        {
            // A funcOpenType of 0 places the panel at the NormPos marker; any other value centres
            // it at the origin.
            m_mainPanel.localPosition = (CGlobalData.funcOpenType == 0) ?
                m_normPos.localPosition : Vector3.zero;
            if (CData.playerInfo.IsNewFunOpen())
            {
                nFunOpenID = CData.playerInfo.GetLastNewFunOpenID();
                CFunOpenUnitConfig config = CConfig.FunOpen.GetFunOpenConfigUnit(nFunOpenID);
                if (config != null)
                {
                    txtFunName.text = CConfig.CString.FormatStr("fun_open_title", config.strFunName);
                    txtFunDesc.text = config.strDesc;
                    imgFunOpen.gameObject.SetActive(true);
                    CResManager.singleton.LoadFuncIconRes(imgFunOpen, config.nIcon);
			
					// Runs only when a config was found for the ID.
					CheckFunMessage(nFunOpenID);
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

	/// <summary>
	/// Only the corp boss and world boss features trigger queries, status first and then info;
	/// every other ID does nothing.
	/// </summary>
	void CheckFunMessage(int nFunOpenID)
	{
		switch (nFunOpenID)
		{
			case CFunOpenConfig.FUN_TYPE_CORP_BOSS:
				CData.duplicate.QueryCorpBossStatus();
				CData.duplicate.QueryCorpBossInfo();
				break;
            case CFunOpenConfig.FUN_TYPE_WORLD_BOSS:
                CData.duplicate.QueryWorldBossStatus();
                CData.duplicate.QueryWorldBossInfo();
                break;
			default:
				break;
		}
	}
    #endregion
}
