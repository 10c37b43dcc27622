/*
 * Shows the next function the player will unlock. An entry icon carries its name and requirement,
 * and a details popup toggles to show the title, description, reward text and unlock condition.
 * UpdateModule asks the config for the next function to open and hides the whole entry when there
 * is none. It reruns on title-change and function-open-sync events, and OnDestroy removes both
 * handlers. The unlock text comes from the first requirement that is set, checked in this order:
 * role level, title level, stage, corps level, then office right.
 */
using UnityEngine;
using MyExtensionMethod;

public class MainHUDMainPanelSubOpenFunc : MonoBehaviour
{
    private UITexture m_iconLeft;
    private UILabel m_title;
    private UILabel m_desc;
    private UILabel m_unlockcondition;
    private UILabel m_awardInfo;
    private GameObject m_funcDesc;
    private ExButton m_mask;

    private UILabel m_entranceFunName;
    private UILabel m_entranceFunDesc;

    void Awake()
    {
        Transform trans = transform;
        // Each Find fills its field from a child path. FuncDesc is the popup, and Text holds the
        // entry labels.
        trans.Find(ref m_iconLeft, "Icon");
        trans.Find(ref m_funcDesc, "FuncDesc");
        trans.Find(ref m_title, "FuncDesc/Title");
        trans.Find(ref m_unlockcondition, "FuncDesc/UnlockCondition");
        trans.Find(ref m_awardInfo, "FuncDesc/AwardInfo");
        trans.Find(ref m_desc, "FuncDesc/Desc");
        trans.Find(ref m_mask, "FuncDesc/Mask");
        trans.Find(ref m_entranceFunName, "Text/txtFunName");
        trans.Find(ref m_entranceFunDesc, "Text/txtFunDesc");
        m_mask.onClick.Add(new EventDelegate(OnMaskClick));
        m_iconLeft.GetComponent<ExButton>().onClick.Add(new EventDelegate(OnLeftIconClick));
        // The popup starts hidden. Clicking the icon opens it, and clicking the mask closes it.
        m_funcDesc.SetActive(false);
        EventDispatcher.GameWorld.Regist("change_title_value", OnChange);
        EventDispatcher.GameWorld.Regist("strFunOpenSync", OnChange);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("change_title_value", OnChange);
        EventDispatcher.GameWorld.UnRegist("strFunOpenSync", OnChange);
    }

    private object OnChange(params object[] objs)
    {
        UpdateModule();
        return null;
    }

    void OnMaskClick()
    {
        m_funcDesc.SetActive(false);
    }

    void OnLeftIconClick()
    {
        // The icon only opens the popup; closing goes through the mask.
        if (!m_funcDesc.activeSelf)
        {
            m_funcDesc.SetActive(true);
        }
    }

    public void UpdateModule()
    {
        CFunOpenUnitConfig conifg = CConfig.FunOpen.GetNextOpenConfig();
        if (conifg == null)
        {
            gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        CResManager.singleton.LoadFuncIconRes(m_iconLeft, conifg.nIcon, string.Empty);
        m_title.text = conifg.strFunName;
        m_desc.text = conifg.strDesc;
        // An empty reward text hides the label with alpha 0, so its old text is not cleared.
        if (conifg.strDesc2 == string.Empty)
            m_awardInfo.alpha = 0;
        else
        {
            m_awardInfo.alpha = 1;
            m_awardInfo.text = conifg.strDesc2;
        }
        m_entranceFunName.text = conifg.strFunName;
        //如果设置了玩家达到角色等级解锁
        if (conifg.nUnlockLevel != 0)
        {
            string strLevel = CConfig.CString.FormatStr("str_open_func_lev", conifg.nUnlockLevel);
            m_unlockcondition.text = CConfig.CString.FormatStr("fun_open_tips_unlock", strLevel);
            m_entranceFunDesc.text = strLevel;
        }
        //如果设置了玩家达到爵位等级解锁
        else if (conifg.nUnlockTitleLevel != 0)
        {
            CPeerageTypeUnitConfig peerageUnit = CConfig.PeerageType.GetPeerageUnitConfig(conifg.nUnlockTitleLevel);
            // If no title config is found, both condition labels keep their earlier text.
            if (peerageUnit != null)
            {
                m_unlockcondition.text = CConfig.CString.FormatStr("fun_open_tips_unlock", peerageUnit.GetPeerageName());
                m_entranceFunDesc.text = CConfig.CString.FormatStr("peerage_privilege_info_title", peerageUnit.GetPeerageName());
            }
        }
        //如果设置了玩家达到关卡解锁
        else if(conifg.nUnlockDuplicateID != 0)
        {
            CDuplicateTypeUnitConfig dConfig = CConfig.DuplicateType.GetDuplicateTypeByID(conifg.nUnlockDuplicateID);
            if(dConfig != null)
            {
                // ChapterID % 100 keeps the last two digits, so chapter 1203 with index 5 is
                // formatted as 3 and 5.
                string dLeve = CConfig.CString.FormatStr("str_open_func_duplicate", (dConfig.ChapterID % 100), dConfig.nDuplicateIndex);
                m_unlockcondition.text = CConfig.CString.FormatStr("fun_open_tips_unlock", dLeve);
                m_entranceFunDesc.text = dLeve;
            }

        }
        //军团等级
        else if(conifg.nUnlockCorpLevel > 0)
        {
            string dLeve = CConfig.CString.FormatStr("str_open_func_corp",conifg.nUnlockCorpLevel);
            m_unlockcondition.text = CConfig.CString.FormatStr("fun_open_tips_unlock", dLeve);
            m_entranceFunDesc.text = dLeve;
        }
        //官职
        else if (conifg.nUnlockTitleRight > 0)
        {
            string dLeve = CConfig.CString.FormatStr("str_open_func_privilage",CConfig.TitleRight.GetPrivilageName(conifg.nUnlockTitleRight));
            m_unlockcondition.text = CConfig.CString.FormatStr("fun_open_tips_unlock", dLeve);
            m_entranceFunDesc.text = dLeve;
        }
    }
}
