/*
 * Runs the newbie-guide screen where the player picks one of three roles and enters a name. When
 * the dispatcher reports that this panel has loaded, it loads the role faces and tips, replays the
 * role tweens, fills a random name and picks a random role one second later. A role pick
 * highlights one selector, sets the title sprite, dispatches an avatar event and restarts a
 * description that Update types out one character per timer tick. Confirming sends gender, role
 * type and name to CNewbieGuideManager and blocks resending until an error event or a reload
 * clears the flag; the recruit event closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DramaChooseNamePanel : MonoBehaviour
{
    private const int DEFAULT_IMG_DEPTH = 1;
    private const int TOP_IMG_DEPTH = 2;

    /// <summary>
    /// Values 1 to 3 match role slots 1 to 3 and newbieGuideRoleTypeID1 to 3. NONE means nothing is
    /// chosen yet, and it blocks confirming.
    /// </summary>
    private enum ROLE_SELECT_TYPE
    {
        ROLE_SELECT_TYPE_NONE = 0,
        ROLE_SELECT_TYPE_ZY = 1,
        ROLE_SELECT_TYPE_ZF = 2,
        ROLE_SELECT_TYPE_CL = 3,
    };

    /// <summary>
    /// Number of description labels (RoleDesc1 to RoleDesc5) that the role text is split across.
    /// Text left over after the fifth line is not kept.
    /// </summary>
    private const int MAX_ROLE_DESC_LINE = 5;
    /// <summary>
    /// Interval handed to timerRoleDesc.Startup. Update adds one character each time the timer
    /// reports its next tick.
    /// </summary>
    private const float DEFAULT_ROLE_DESC_TIME = 0.08f;

    private UITexture imgBg;

    private UISprite sprMask;

    private UISprite sprRoleSelect1;
    private UISprite sprRoleSelect2;
    private UISprite sprRoleSelect3;
    private UITexture imgRole1;
    private UITexture imgRole2;
    private UITexture imgRole3;
    private UISprite sprRoleTitle;
    private UILabel[] lblRoleDesc = new UILabel[MAX_ROLE_DESC_LINE];
    private UILabel lblRoleTip1;
    private UILabel lblRoleTip2;
    private UILabel lblRoleTip3;
    private GameObject objRole1;
    private GameObject objRole2;
    private GameObject objRole3;

    private UIInput inputName;
    private UILabel labelNameTip;

    /// <summary>
    /// Current role choice. It starts as NONE, so confirming is refused until RandomSelectRole or a
    /// role click sets it.
    /// </summary>
    private ROLE_SELECT_TYPE nRoleSelectType = ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_NONE;

    /// <summary>
    /// Set when a name request is sent, and OnBtnEnterGameClick ignores clicks while it is true. It
    /// is cleared by the three error events and by the panel loading again.
    /// </summary>
    private bool bChooseNameDoing = false;

    private void Awake()
    {
        Transform trPanelMain = transform.FindChild("PanelMain");

        Utils.AttachComponentByPath(ref imgBg, transform, "bg");

        sprMask = trPanelMain.FindChild("Mask").GetComponent<UISprite>();
        sprMask.gameObject.SetActive(false);

        Transform trRole = trPanelMain.FindChild("role");

        objRole1 = trRole.FindChild("role1").gameObject;
        objRole2 = trRole.FindChild("role2").gameObject;
        objRole3 = trRole.FindChild("role3").gameObject;

        imgRole1 = trRole.FindChild("role1/roleicon").GetComponent<UITexture>();
        imgRole2 = trRole.FindChild("role2/roleicon").GetComponent<UITexture>();
        imgRole3 = trRole.FindChild("role3/roleicon").GetComponent<UITexture>();

        sprRoleSelect1 = trRole.FindChild("role1/select").GetComponent<UISprite>();
        sprRoleSelect2 = trRole.FindChild("role2/select").GetComponent<UISprite>();
        sprRoleSelect3 = trRole.FindChild("role3/select").GetComponent<UISprite>();

        sprRoleTitle = trRole.FindChild("RoleTitle").GetComponent<UISprite>();

        // The format adds 1 to the zero-based index, so i = 0 finds the label named RoleDesc1.
        for(int i = 0;i<MAX_ROLE_DESC_LINE;i++)
        {
            string tmpName = string.Format("RoleDesc{0:d}", i + 1);

            lblRoleDesc[i] = trRole.FindChild(tmpName).GetComponent<UILabel>();
        }

        lblRoleTip1 = trRole.FindChild("role1/tip").GetComponent<UILabel>();
        lblRoleTip2 = trRole.FindChild("role2/tip").GetComponent<UILabel>();
        lblRoleTip3 = trRole.FindChild("role3/tip").GetComponent<UILabel>();

        trRole.FindChild("role1/rolebg").GetComponent<ExButton>().onClick.Add(new EventDelegate(this.OnBtnRole1Click));
        trRole.FindChild("role2/rolebg").GetComponent<ExButton>().onClick.Add(new EventDelegate(this.OnBtnRole2Click));
        trRole.FindChild("role3/rolebg").GetComponent<ExButton>().onClick.Add(new EventDelegate(this.OnBtnRole3Click));

        Transform trHero = trPanelMain.FindChild("hero");

        inputName = trHero.FindChild("Input").GetComponent<UIInput>();
        labelNameTip = trHero.FindChild("BG/Label").GetComponent<UILabel>();

        trHero.FindChild("btnRandom").GetComponent<ExButton>().onClick.Add(new EventDelegate(this.OnBtnRandomClick));
        trHero.FindChild("btnOK").GetComponent<ExButton>().onClick.Add(new EventDelegate(this.OnBtnEnterGameClick));

        // Every handler registered here is unregistered in OnDestroy; a new event needs a matching
        // line in both places.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChooseNameLengthLimit", OnNewbieGuideNameLengthLimit);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChooseNameIllegal", OnNewbieGuideNameLengthIllegal);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChooseNameRepeat", OnNewbieGuideNameLengthRepeat);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideGeneralsRecruitFlag", OnNewbieGuideGeneralsRecruit);
        EventDispatcher.GameWorld.Regist("operaChooseNameConfirm", OnOperaChooseNameConfirm);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChooseNameLengthLimit", OnNewbieGuideNameLengthLimit);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChooseNameIllegal", OnNewbieGuideNameLengthIllegal);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChooseNameRepeat", OnNewbieGuideNameLengthRepeat);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideGeneralsRecruitFlag", OnNewbieGuideGeneralsRecruit);
        EventDispatcher.GameWorld.UnRegist("operaChooseNameConfirm", OnOperaChooseNameConfirm);
    }

    private void OnDisable()
    {
        // Each time this object is disabled, it asks for the single role avatar to be hidden.
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
    }

    private void InitRole()
    {
        // A face loads only when its role type is found in config; a missing one leaves that
        // texture unchanged.
        CRoleTypeUnitConfig tUnitConfig = CConfig.RoleType.GetRoleTypeByID(CConfig.Config.newbieGuideRoleTypeID1);
        if (tUnitConfig != null)
        {
            CResManager.singleton.LoadRoleFaceUIRes(imgRole1, tUnitConfig.nLookFace, string.Empty, false, false);
        }

        CRoleTypeUnitConfig tUnitConfig2 = CConfig.RoleType.GetRoleTypeByID(CConfig.Config.newbieGuideRoleTypeID2);
        if (tUnitConfig2 != null)
        {
            CResManager.singleton.LoadRoleFaceUIRes(imgRole2, tUnitConfig2.nLookFace, string.Empty, false, false);
        }

        CRoleTypeUnitConfig tUnitConfig3 = CConfig.RoleType.GetRoleTypeByID(CConfig.Config.newbieGuideRoleTypeID3);
        if (tUnitConfig3 != null)
        {
            CResManager.singleton.LoadRoleFaceUIRes(imgRole3, tUnitConfig3.nLookFace, string.Empty, false, false);
        }

        lblRoleTip1.text = CConfig.CString.GetStr("new_role_desc_1");
        lblRoleTip2.text = CConfig.CString.GetStr("new_role_desc_2");
        lblRoleTip3.text = CConfig.CString.GetStr("new_role_desc_3");

        labelNameTip.text = CConfig.CString.GetStr("str_role_name_tip");

        TweenAlpha tAlpha1 = objRole1.GetComponent<TweenAlpha>();
        TweenAlpha tAlpha2 = objRole2.GetComponent<TweenAlpha>();
        TweenAlpha tAlpha3 = objRole3.GetComponent<TweenAlpha>();

        TweenPosition tPos1 = objRole1.GetComponent<TweenPosition>();
        TweenPosition tPos2 = objRole2.GetComponent<TweenPosition>();
        TweenPosition tPos3 = objRole3.GetComponent<TweenPosition>();

        // Each tween is rewound before playing, so the fade and slide restart from their start on
        // every load rather than from where the last run stopped.
        if (null != tAlpha1)
        {
            tAlpha1.ResetToBeginning();
            tAlpha1.PlayForward();
        }
        if (null != tAlpha2)
        {
            tAlpha2.ResetToBeginning();
            tAlpha2.PlayForward();
        }
        if (null != tAlpha3)
        {
            tAlpha3.ResetToBeginning();
            tAlpha3.PlayForward();
        }
        if (null != tPos1)
        {
            tPos1.ResetToBeginning();
            tPos1.PlayForward();
        }
        if (null != tPos2)
        {
            tPos2.ResetToBeginning();
            tPos2.PlayForward();
        }
        if (null != tPos3)
        {
            tPos3.ResetToBeginning();
            tPos3.PlayForward();
        }

        // Cancelling first keeps at most one random pick pending, so two loads within a second
        // still pick only once.
        CancelInvoke("RandomSelectRole");

        Invoke("RandomSelectRole", 1.0f);
    }

    private void RandomSelectRole()
    {
        // Random.Range with int bounds excludes the upper bound, so nValue is 1, 2 or 3, and 1
        // falls to the default branch and selects role 1. This sets the choice directly, without
        // SelectRole's same-choice check, so it replaces any role clicked during the first second.
        int nValue = UnityEngine.Random.Range(0, 3) + 1;

        switch(nValue)
        {
            case 2:
                nRoleSelectType = ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZF;
                sprRoleTitle.spriteName = "z2";
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleNewbieGuide", CConfig.Config.newbieGuideRoleTypeID2);
                break;
            case 3:
                nRoleSelectType = ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_CL;
                sprRoleTitle.spriteName = "z3";
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleNewbieGuide", CConfig.Config.newbieGuideRoleTypeID3);
                break;
            default:
                nRoleSelectType = ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZY;
                sprRoleTitle.spriteName = "z1";
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleNewbieGuide", CConfig.Config.newbieGuideRoleTypeID1);
                break;
        }

        sprRoleSelect1.gameObject.SetActive(nRoleSelectType == ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZY);
        sprRoleSelect2.gameObject.SetActive(nRoleSelectType == ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZF);
        sprRoleSelect3.gameObject.SetActive(nRoleSelectType == ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_CL);

        SelectRoleDesc();
    }

    private void SelectRole(ROLE_SELECT_TYPE nIndex)
    {
        if (nIndex == ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_NONE)
            return;

        // Clicking the role already chosen returns here, so the avatar event and the typing
        // restart are not repeated.
        if (nRoleSelectType == nIndex)
            return;

        nRoleSelectType = nIndex;

        // All three selectors are hidden before the chosen one is shown, so only one highlight is
        // ever active.
        sprRoleSelect1.gameObject.SetActive(false);
        sprRoleSelect2.gameObject.SetActive(false);
        sprRoleSelect3.gameObject.SetActive(false);
        switch (nRoleSelectType)
        {
            case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZY:
                sprRoleSelect1.gameObject.SetActive(true);
                sprRoleTitle.spriteName = "z1";
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleNewbieGuide", CConfig.Config.newbieGuideRoleTypeID1);
                break;
            case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZF:
                sprRoleSelect2.gameObject.SetActive(true);
                sprRoleTitle.spriteName = "z2";
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleNewbieGuide", CConfig.Config.newbieGuideRoleTypeID2);
                break;
            case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_CL:
                sprRoleSelect3.gameObject.SetActive(true);
                sprRoleTitle.spriteName = "z3";
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleNewbieGuide", CConfig.Config.newbieGuideRoleTypeID3);
                break;
            default:
                break;
        }

        SelectRoleDesc();
    }

    private string[] strRoleDesc = new string[MAX_ROLE_DESC_LINE];
    private CTimer timerRoleDesc = new CTimer();

    private void SelectRoleDesc()
    {
        string tmpStr = string.Empty;

        switch (nRoleSelectType)
        {
            case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZY:
                tmpStr = CConfig.CString.GetStr("newbieGuideRoleDesc1");
                break;
            case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZF:
                tmpStr = CConfig.CString.GetStr("newbieGuideRoleDesc2");
                break;
            case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_CL:
                tmpStr = CConfig.CString.GetStr("newbieGuideRoleDesc3");
                break;
            default:
                break;
        }

        // Clearing first means a role switch in the middle of typing discards the rest of the old
        // text.
        for (int i = 0; i < MAX_ROLE_DESC_LINE; i++)
        {
            lblRoleDesc[i].text = string.Empty;
            strRoleDesc[i] = string.Empty;
        }

        for (int i = 0; i < MAX_ROLE_DESC_LINE; i++)
        {
            lblRoleDesc[i].text = tmpStr;

            string tmpGetStr = lblRoleDesc[i].processedText;
            strRoleDesc[i] = tmpGetStr;

            lblRoleDesc[i].text = string.Empty;

            if (string.IsNullOrEmpty(tmpStr))
                break;

            tmpStr = tmpStr.Remove(0, tmpGetStr.Length);

            if (string.IsNullOrEmpty(tmpStr))
                break;
        }

        // Restarting the timer makes typing begin again from the first line.
        timerRoleDesc.Startup(DEFAULT_ROLE_DESC_TIME);
    }

    private void OnBtnRole1Click()
    {
        SelectRole(ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZY);
    }

    private void OnBtnRole2Click()
    {
        SelectRole(ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZF);
    }

    private void OnBtnRole3Click()
    {
        SelectRole(ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_CL);
    }

    private void RandomName()
    {
        // Replaces whatever the player typed with a name from CConfig.Name.
        inputName.value = CConfig.Name.GetNewFemaleName();
    }

    private void OnBtnRandomClick()
    {
        RandomName();
    }

    private void OnBtnEnterGameClick()
    {
        // Clicks are dropped silently while a request is pending, when the name is empty or when
        // no role is chosen; only an over-long name shows a tip.
        if (bChooseNameDoing)
            return;

        if (string.IsNullOrEmpty(inputName.value))
            return;

        if (nRoleSelectType == ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_NONE)
            return;

        // 16 is the limit passed to Utils.CheckWordLengthValid. The same tip key is shown when
        // syncNewbieGuideChooseNameLengthLimit arrives.
        if (!Utils.CheckWordLengthValid(inputName.value, 16))
        {
            CUIPanelContral.ShowTipByKey("operaChooseNameLengthErr");
            return;
        }

        int nNewbieGuideHeroTypeID = 0;
        // The gender value is always 1; only the role type ID changes with the selection.
        int nNewbieGuideGender = 1;

        switch (nRoleSelectType)
        {
            case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZY:
                nNewbieGuideHeroTypeID = CConfig.Config.newbieGuideRoleTypeID1;
                break;
            case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZF:
                nNewbieGuideHeroTypeID = CConfig.Config.newbieGuideRoleTypeID2;
                break;
            case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_CL:
                nNewbieGuideHeroTypeID = CConfig.Config.newbieGuideRoleTypeID3;
                break;
            default:
                nNewbieGuideHeroTypeID = CConfig.Config.newbieGuideRoleTypeID1;
                break;
        }
        // Set just before the request so that a second click cannot send it again. It stays set
        // until an error event or a reload of this panel clears it.
        bChooseNameDoing = true;

        CNewbieGuideManager.singleton.AckNewbieGuideChooseName(nNewbieGuideGender, nNewbieGuideHeroTypeID, inputName.value);
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // Loads of other panels are ignored; for this panel it resets the pending flag and starts
        // the role and name setup.
        if (nPanelID != CUIIDDefine.UI_NEWBIE_GUIDE_CHOOSE_NAME_PANEL_ID)
            return null;

        bChooseNameDoing = false;

        InitRole();

        RandomName();

        return null;
    }

    private object OnShowUIEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);


        // When this panel is shown, it dispatches the avatar event again for the current role; if
        // no role has been chosen yet, nothing is sent.
        if (nPanelID == CUIIDDefine.UI_NEWBIE_GUIDE_CHOOSE_NAME_PANEL_ID)
        {
            switch (nRoleSelectType)
            {
                case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZY:
                    EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleNewbieGuide", CConfig.Config.newbieGuideRoleTypeID1);
                    break;
                case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_ZF:
                    EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleNewbieGuide", CConfig.Config.newbieGuideRoleTypeID2);
                    break;
                case ROLE_SELECT_TYPE.ROLE_SELECT_TYPE_CL:
                    EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleNewbieGuide", CConfig.Config.newbieGuideRoleTypeID3);
                    break;
                default:
                    break;
            }
        }

        return null;
    }

    private object OnNewbieGuideNameLengthLimit(params object[] objs)
    {
        // Each of the three error handlers clears the pending flag, so the player can change the
        // name and confirm again.
        bChooseNameDoing = false;
        CUIPanelContral.ShowTipByKey("operaChooseNameLengthErr");

        return null;
    }

    private object OnNewbieGuideNameLengthIllegal(params object[] objs)
    {
        bChooseNameDoing = false;
        CUIPanelContral.ShowTipByKey("operaChooseNameIllegal");

        return null;
    }

    private object OnNewbieGuideNameLengthRepeat(params object[] objs)
    {
        bChooseNameDoing = false;
        CUIPanelContral.ShowTipByKey("operaChooseNameRepeat");

        return null;
    }

    private object OnOperaChooseNameConfirm(params object[] objs)
    {
        return null;
    }

    private object OnNewbieGuideGeneralsRecruit(params object[] objs)
    {
        // Treated as completion: it destroys this panel, tells CFightStage that the name choice is
        // done, then calls QueryDuplicateEstablish on CData.role.
        CloseUI();

        CFightStage.singleton.ActionChooseNameDone();

        CData.role.QueryDuplicateEstablish();

        return null;
    }

    private void CloseUI()
    {
        CUIManager.singleton.DestroyUI(this.gameObject);
    }

    private void Update()
    {
        // On each tick it appends the next character of the first line that still has text, so
        // lines fill strictly in order. Once every line is empty, the timer is cleared and typing
        // stops.
        if(timerRoleDesc.ToNextTime())
        {
            bool bClearFlag = true;
            for (int i = 0; i < MAX_ROLE_DESC_LINE; i++)
            {
                if (!string.IsNullOrEmpty(strRoleDesc[i]))
                {
                    lblRoleDesc[i].text += strRoleDesc[i].Substring(0, 1);
                    strRoleDesc[i] = strRoleDesc[i].Remove(0, 1);

                    bClearFlag = false;
                    break;
                }
            }

            if (bClearFlag)
            {
                timerRoleDesc.Clear();
            }
        }
    }
}
