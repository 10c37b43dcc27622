/*
 * Drives one talent row on the role grow-up screen. SetData splits a packed talent type ID into a
 * talent ID and a level. It then fills the name, level, lock tip and next-level costs from config
 * and player data, and shows or hides the add button and the max-level mark. CreateUI looks up
 * child widgets lazily and runs from both Awake and SetData, so SetData also works before Awake.
 * Press, release and Update together form a hold-to-repeat loop on the add button. Press and
 * release each try one upgrade, and while the button is held Update tries again every nMaxDelay
 * seconds.
 */
using UnityEngine;

public class RoleGrowUpSubTalentInfoCell : MonoBehaviour
{
    /// <summary>
    /// Time of the last press or repeat; 0 means the button is not held, and Update only repeats
    /// while this is above 0.
    /// </summary>
    private float nPressTime = 0f;
    /// <summary>
    /// Seconds between automatic repeats while the add button is held.
    /// </summary>
    private float nMaxDelay = 0.5f;
    //===========================================
    private UITalentIconObject          m_talentIcon;           //天赋Icon
    private UILabel                     m_labelTalentName;      //天赋名字
    private UILabel                     m_labelTalentLevel;     //天赋等级 
    private UILabel                     m_labelLockedTip;       //解锁文字
    private UILabel                     m_labelNextTip;         //天赋下阶需求
    private GameObject                  m_goMaxLevel;           //满级标志
    private UIImageItemObject           m_costMoney;            //花费金钱
    private UIImageItemObject           m_costTalent;           //花费天赋点
    private ExDragButton                m_btnAdd;               //添加按钮
    private ExDragButton                m_btnTalentInfo;        //天赋属性值
    //===========================================
    private int                         m_saveTalentTypeID = 0; //保存天赋类型ID
    /// <summary>
    /// 0 means unlocked; any other value is the star count shown in the lock tip.
    /// </summary>
    private int                         m_saveTalentLockedStar = 0; //保存解锁星级
    //===========================================
    /// <summary>
    /// 星级达到解锁星级，开启天赋名字变大变色
    /// </summary>
    private TweenScale                  m_twNameScale;
    private TweenColor                  m_twNameColor;
    /// <summary>
    /// 升级时，天赋天赋等级变大变色
    /// </summary>
    private TweenScale                  m_twLevelScale;
    private TweenColor                  m_twLevelColor;

    void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// 设置天赋的类型ID
    /// </summary>
    /// <param name="nTalentTypeID">天赋类型</param>
    /// <param name="nLockedStar">解锁星级（0为已解锁状态，其他为未解锁状态）</param>
    public void SetData(int nTalentTypeID, int nLockedStar = 0)
    {
        //策划需求 每个等级变化升阶时极光显示
        //预先保存
        int nSavePreTalentID = m_saveTalentTypeID / 1000;
        // The previous ID is decoded before m_saveTalentTypeID is overwritten below, because the
        // old level is needed to detect a level-up.
        int nSavePreTalentLevel = m_saveTalentTypeID % 1000;
        //判断将要升阶是否相同
        int nTalentID = nTalentTypeID / 1000;
        // The new ID is decoded the same way: 12006 gives talent 12 at level 6.
        int nTalentLevel = nTalentTypeID % 1000;
        //保存天赋类型ID
        m_saveTalentTypeID = nTalentTypeID;
        m_saveTalentLockedStar = nLockedStar;
        bool isNeedTween = false;
        // Tweens only when the previous ID was non-zero, the talent is the same and the level
        // rose. 12005 then 12006 tweens. A first call (previous 0), a switch from talent 12 to 13,
        // or a refresh at the same level does not.
        if (nSavePreTalentID > 0 && nSavePreTalentID == nTalentID && nTalentLevel > nSavePreTalentLevel)
        {
            isNeedTween = true;
        }

        // Needed here because SetData may run before Awake has created the widget references.
        CreateUI();

        // The max-level mark is cleared up front; only the branch with no next-level cost turns it
        // back on.
        Utils.SetActiveSafety(m_goMaxLevel, false);
        //根据天赋类型ID获取天赋基础配置
        CRoleTalentUnitConfig config = CConfig.RoleTalent.GetConfigByID(nTalentID);
        // If the talent config is missing, the rest of the row keeps whatever the previous call
        // showed.
        if (config != null)
        {
            //设置天赋Icon
            m_talentIcon.SetData(m_saveTalentTypeID, CGlobalData.nowSelectRoleID);
            if (nLockedStar == 0)
            {
                m_talentIcon.isLocked = false;
                m_labelLockedTip.text = string.Empty;
                // Unlocked rows place the name at y -30, while locked rows use -47.
                Vector3 pos = new Vector3(90, -30, 0);
                //天赋名字
                m_labelTalentName.text = config.strName;
                m_labelTalentName.color = CommonDefine.COL_FONT_NORMAL;
                m_labelTalentName.transform.localPosition = pos;
                //天赋等级
                m_labelTalentLevel.text = CConfig.CString.FormatStr("comm_level_en", nTalentLevel);
                m_labelTalentLevel.color = CommonDefine.COL_FONT_NORMAL;
                //设置位置
                m_labelTalentLevel.transform.localPosition = new Vector3(m_labelTalentName.width + 5, -3, 0);

                if (isNeedTween)
                {
                    if (m_twNameScale != null)
                    {
                        m_twNameScale.enabled = true;
                        Utils.StartUITween(m_twNameScale);
                    }
                    if (m_twNameColor != null)
                    {
                        m_twNameColor.enabled = true;
                        Utils.StartUITween(m_twNameColor);
                    }

                    if (m_twLevelScale != null)
                    {
                        m_twLevelScale.enabled = true;
                        Utils.StartUITween(m_twLevelScale);
                    }
                    if (m_twLevelColor != null)
                    {
                        m_twLevelColor.enabled = true;
                        Utils.StartUITween(m_twLevelColor);
                    }
                }

                //天赋花钱以及需求条件
                CRoleTalentCostUnitConfig costConfig = CConfig.RoleTalentCost.GetConfigByInfo(config.nCostType, nTalentLevel + 1);
                // Costs are looked up for level + 1, the next level. When no such row exists, or
                // the talent level has reached the max role level, the row switches to the
                // max-level state instead.
                if (costConfig != null && nTalentLevel < CConfig.LevUp.GetMaxRoleLevel())
                {
                    m_costMoney.gameObject.SetActive(true);
                    m_costMoney.SetItemType(1, costConfig.nReqMoney, string.Empty);
                    // The amount uses the tip colour when the player can afford it and the warning
                    // colour otherwise; the talent-point cost below follows the same rule.
                    if (CData.playerInfo.nMoney >= costConfig.nReqMoney)
                    {
                        m_costMoney.SetAmountColor(CommonDefine.COL_FONT_TIP);
                    }
                    else
                    {
                        m_costMoney.SetAmountColor(CommonDefine.COL_FONT_WARRING);
                    }
                    CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
                    // When the role level is too low, the requirement text is shown and the add
                    // button hidden. If the role is not found, the button stays visible.
                    if (roleData != null && costConfig.nReqLevel > roleData.nLevel)
                    {
                        m_labelNextTip.text = CConfig.CString.FormatStr("str_talent_role_level_need", costConfig.nReqLevel);
                        m_btnAdd.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_labelNextTip.text = string.Empty;
                        m_btnAdd.gameObject.SetActive(true);
                    }
                    // The talent-point cost row appears only for costs above 1. A cost of exactly
                    // 1 is not displayed, but OnBtnADDClick still checks it.
                    if (costConfig.nReqTelentPoint > 1)
                    {
                        m_costTalent.gameObject.SetActive(true);
                        m_costTalent.SetItemType(23, costConfig.nReqTelentPoint, string.Empty);
                        if (CData.playerInfo.nTalent >= costConfig.nReqTelentPoint)
                        {
                            m_costTalent.SetAmountColor(CommonDefine.COL_FONT_TIP);
                        }
                        else
                        {
                            m_costTalent.SetAmountColor(CommonDefine.COL_FONT_WARRING);
                        }
                    }
                    else
                    {
                        m_costTalent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // No next level is available, so both costs and the add button are hidden and
                    // the max-level mark is shown.
                    m_costMoney.gameObject.SetActive(false);
                    m_costTalent.gameObject.SetActive(false);
                    m_btnAdd.gameObject.SetActive(false);
                    m_goMaxLevel.SetActive(true);
                    m_labelNextTip.text = string.Empty;
                }
            }
            else
            {
                // In the locked state the name is greyed and moved to y -47, the level text is
                // cleared, and the lock tip shows the required star count.
                m_talentIcon.isLocked = true;
                m_labelLockedTip.text = CConfig.CString.FormatStr("str_talent_locked_tip", nLockedStar);
                Vector3 pos = new Vector3(90, -47, 0);
                //天赋名字
                m_labelTalentName.text = config.strName;
                m_labelTalentName.color = CommonDefine.COL_FONT_GRAY;
                m_labelTalentName.transform.localPosition = pos;
                //天赋等级
                m_labelTalentLevel.text = string.Empty;
                m_costMoney.gameObject.SetActive(false);
                m_btnAdd.gameObject.SetActive(false);
                m_goMaxLevel.SetActive(false);
                m_labelNextTip.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 获取天赋类型ID
    /// </summary>
    /// <returns></returns>
    public int GetTalentTypeID()
    {
        return m_saveTalentTypeID;
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    public void UpdateDisplay()
    {
        // Passes the saved values back in, so the previous and new IDs are equal and the level-up
        // tween does not play on a plain refresh.
        SetData(m_saveTalentTypeID, m_saveTalentLockedStar);
    }

    /// <summary>
    /// Each lookup runs only while its field is null, so repeated calls from Awake and SetData do
    /// not look the widgets up again.
    /// </summary>
    private void CreateUI()
    {
        if (m_talentIcon == null)
        {
            m_talentIcon = transform.FindChild("TalentIcon").GetComponent<UITalentIconObject>();
        }
        if (m_labelTalentName == null)
        {
            m_labelTalentName = transform.FindChild("txtTalentName").GetComponent<UILabel>();
            m_labelTalentName.text = string.Empty;
        }
        if (m_labelTalentLevel == null)
        {
            m_labelTalentLevel = transform.FindChild("txtTalentName/txtTalentLevel").GetComponent<UILabel>();
            m_labelTalentLevel.text = string.Empty;
        }
        if (m_labelLockedTip == null)
        {
            m_labelLockedTip = transform.FindChild("txtUnlockTip").GetComponent<UILabel>();
            m_labelLockedTip.text = string.Empty;
        }
        if (m_labelNextTip == null)
        {
            m_labelNextTip = transform.FindChild("txtNextNeed").GetComponent<UILabel>();
            m_labelNextTip.text = string.Empty;
        }
        if (m_costMoney == null)
        {
            m_costMoney = transform.FindChild("MoneyCost").GetComponent<UIImageItemObject>();
            m_costMoney.gameObject.SetActive(false);
        }
        if (m_costTalent == null)
        {
            m_costTalent = transform.FindChild("TalentPointCost").GetComponent<UIImageItemObject>();
            m_costTalent.gameObject.SetActive(false);
        }
        if (m_btnAdd == null)
        {
            m_btnAdd = transform.FindChild("btnADD").GetComponent<ExDragButton>();
            // These handlers feed the hold-to-repeat loop driven by nPressTime and Update.
            m_btnAdd.onPressEvent = OnPressEvent;
            m_btnAdd.onReleaseEvent = OnReleaseEvent;
            m_btnAdd.tipsDisplayModel = ExDragButton.emExDragButtonTipsDisplayModel.Max;
        }
        if (m_btnTalentInfo == null)
        {
            // Taken from this row's own GameObject rather than a child.
            m_btnTalentInfo = gameObject.GetComponent<ExDragButton>();
        }
        if (m_goMaxLevel == null)
        {
            m_goMaxLevel = transform.FindChild("sprSuccess").gameObject;
            m_goMaxLevel.SetActive(false);
        }

        // Each tween may be absent, since they are null-checked. Found tweens are disabled at once
        // so they play only when SetData detects a level-up.
        if (m_twNameScale == null)
        {
            m_twNameScale = transform.FindChild("txtTalentName").GetComponent<TweenScale>();
            if (m_twNameScale != null)
            {
                m_twNameScale.enabled = false;
            }
        }
        if (m_twNameColor == null)
        {
            m_twNameColor = transform.FindChild("txtTalentName").GetComponent<TweenColor>();
            if (m_twNameColor != null)
            {
                m_twNameColor.enabled = false;
            }
        }
        if (m_twLevelScale == null)
        {
            m_twLevelScale = transform.FindChild("txtTalentName/txtTalentLevel").GetComponent<TweenScale>();
            if (m_twLevelScale != null)
            {
                m_twLevelScale.enabled = false;
            }
        }
        if (m_twLevelColor == null)
        {
            m_twLevelColor = transform.FindChild("txtTalentName/txtTalentLevel").GetComponent<TweenColor>();
            if (m_twLevelColor != null)
            {
                m_twLevelColor.enabled = false;
            }
        }
    }

    private void OnPressEvent()
    {
        // Stamps the press time for Update's repeat check and makes one immediate attempt.
        nPressTime = Time.time;
        OnBtnADDClick();

    }

    private void OnReleaseEvent()
    {
        // Clearing the stamp stops Update from repeating, and the release also makes one more
        // attempt.
        nPressTime = 0;
        OnBtnADDClick();
    }

    void Update()
    {
        // Example: a press at t=10.0 fires the first repeat on the first frame after 10.5.
        // Re-stamping then places the next repeat just after 11.0.
        if (nPressTime > 0 && Time.time - nPressTime > this.nMaxDelay)
        {
            nPressTime = Time.time;
            OnBtnADDClick(true);
        }
    }
    /// <summary>
    /// 点击增加天赋等级按钮
    /// </summary>
    /// <param name="isAutoJump"></param>
    private void OnBtnADDClick(bool isAutoJump = false)
    {
        // Uses the saved ID, so the attempt always targets what SetData last displayed.
        int nTalentID = m_saveTalentTypeID / 1000;
        int nTalentLevel = m_saveTalentTypeID % 1000;
        CRoleTalentUnitConfig talentConfig = CConfig.RoleTalent.GetConfigByID(nTalentID);
        if (talentConfig != null)
        {
            CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
            if (roleData != null)
            {
                // The requirements are those of the next level, matching the costs shown in
                // SetData.
                CRoleTalentCostUnitConfig costConfig = CConfig.RoleTalentCost.GetConfigByInfo(talentConfig.nCostType, nTalentLevel + 1);
                if (costConfig != null)
                {
                    // Checks run in order: role level, then talent points, then money. The first
                    // failure shows a tip or buy panel and returns. During auto-repeat, a failure
                    // also clears nPressTime so the loop stops.
                    if (roleData.nLevel < costConfig.nReqLevel)
                    {
                        CUIPanelContral.ShowTipByKey("err_talent_level_not_enought");
                        if (isAutoJump)
                        {
                            nPressTime = 0;
                        }
                        return;
                    }
                    if (CData.playerInfo.nTalent < costConfig.nReqTelentPoint)
                    {
                        // 购买天赋
                        CUIPanelContral.ShowTalentPointBuyPanel();
                        if (isAutoJump)
                        {
                            nPressTime = 0;
                        }
                        return;
                    }

                    if (CData.playerInfo.nMoney < costConfig.nReqMoney)
                    {
                        // 购买铜钱
                        CUIPanelContral.ShowMoneyBuyPanel();
                        if (isAutoJump)
                        {
                            nPressTime = 0;
                        }
                        return;
                    }
                    // Reached only after all three checks pass. The full packed ID, including the
                    // current level, is sent for the selected role.
                    CData.role.UpgradeRoleTalent(CGlobalData.nowSelectRoleID, m_saveTalentTypeID);
                }
            }
        }
    }
}
