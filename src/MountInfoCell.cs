/*
 * One selectable cell in the mount list. SetData caches a mount config and picks the owned,
 * current or locked look. It also computes m_isCanOperate, which gates OnButtonBuyClick and
 * decides the state OnButtonSetClick sends. Clicking the cell dispatches strMountSelect with the
 * cell and its config, unless the cell is already selected. SetData must run before the buy or set
 * handlers, which read the cached config and costs.
 */
using UnityEngine;

public class MountInfoCell : MonoBehaviour
{
    ExButton m_buttonMount;
    UITexture m_select;
    UITexture m_sprMountBg;
    UITexture m_bg;
    UILabel m_txtName;
    UILabel m_txtGrayName;
    UISprite m_sprFlag;
    UILabel m_txtDesc;
    int m_nCostType;
    int m_nCost;
    bool m_isCanOperate;
    bool m_isShowNow = false;
    CMountUnitConfig m_mountConfig;

    void Awake()
    {
        // Every child is looked up by name. If a child is missing, FindChild returns null and the
        // GetComponent call throws.
        this.m_buttonMount = this.transform.GetComponent<ExButton>();
        m_buttonMount.onClick.Add(new EventDelegate(this.OnButtonMountClick));
        this.m_select = this.transform.FindChild("select").GetComponent<UITexture>();
        this.m_sprMountBg = this.transform.FindChild("sprMount").GetComponent<UITexture>();
        this.m_bg = this.transform.FindChild("BgTexture").GetComponent<UITexture>();
        this.m_txtName = this.transform.FindChild("name").GetComponent<UILabel>();
        this.m_txtGrayName = this.transform.FindChild("name2").GetComponent<UILabel>();
        this.m_sprFlag = this.transform.FindChild("sprFlag").GetComponent<UISprite>();
        this.m_txtDesc = this.transform.FindChild("Label").GetComponent<UILabel>();
    }

    void OnButtonMountClick()
    {
        // A cell that is already selected ignores clicks, so no duplicate select event is sent.
        if (!m_isShowNow)
        {
            MountInfoCell mic = this.GetComponent<MountInfoCell>();
            EventDispatcher.GameWorld.DispatchEvent("strMountSelect", mic, m_mountConfig);
        }
    }
    /// <summary>
    /// 设置选中状态
    /// </summary>
    /// <param name="isTrue"></param>
    public void SetSelectState(bool isTrue)
    {
        // Keeps the flag that blocks re-selection in step with the visible highlight.
        m_isShowNow = isTrue;
        m_select.gameObject.SetActive(isTrue);
    }
    /// <summary>
    /// 购买按钮
    /// </summary>
    public void OnButtonBuyClick()
    {
        if(m_isCanOperate)
        {
            // Cost type 1 is checked against nEMoney. The check uses the config amount, which
            // SetData also stored in m_nCost.
            if(m_nCostType == 1 && CData.playerInfo.nEMoney < m_mountConfig.nCostAmount)
            {
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
                return;
            }
            // A cost of 0 activates the mount straight away, without a confirm panel.
            if (m_nCost == 0)//开启
            {
                CData.mount.SendMsgToGetTheMount(m_mountConfig.nID);
            }
            else
            {
                CGlobalData.strCommonNormalBuyContent = CConfig.CString.FormatStr("str_mount_confirm_buy");
                // Clears the shared parameter list before writing type, cost and ID in that order,
                // which the buy panel then reads. This keeps values from an earlier purchase out.
                CGlobalData.listCommonNormalBuyMessageParamData.Clear();
                CGlobalData.listCommonNormalBuyMessageParamData.Add(m_nCostType);
                CGlobalData.listCommonNormalBuyMessageParamData.Add(m_nCost);
                CGlobalData.listCommonNormalBuyMessageParamData.Add(m_mountConfig.nID);
                CUIPanelContral.ShowMountBuyPanel();
            }
        }
    }
    /// <summary>
    /// 设置按键
    /// </summary>
    public void OnButtonSetClick()
    {
        if(m_isCanOperate)
        {
            // Operable cells request state 1. Every other cell, including the mount in current
            // use, requests state 0.
            CData.mount.SendMsgToSetMountState(m_mountConfig.nID, 1);
        }
        else
        {
            CData.mount.SendMsgToSetMountState(m_mountConfig.nID, 0);
        }
    }
    /// <summary>
    /// 设置坐骑数据
    /// </summary>
    /// <param name="config"></param>
    public void SetData(CMountUnitConfig config, bool isOwn = false, CMountUnitConfig nowMountConfig = null)
    {
        // A null config leaves the cell exactly as it was.
        if(config != null)
        {
            m_nCostType = config.nCostType;
            m_nCost = config.nCostAmount;
            m_mountConfig = config;
            CResManager.singleton.LoadMountFaceUIRes(m_sprMountBg, config.nLookface);
            // The cell is highlighted only when its ID matches the current mount. Without a
            // current mount, it is not highlighted.
            if(nowMountConfig != null)
            {
                if (config.nID == nowMountConfig.nID)
                {
                    this.SetSelectState(true);
                }
                else
                {
                    this.SetSelectState(false);
                }
            }
            else
            {
                this.SetSelectState(false);
            }
            // All four labels are hidden first and then only the relevant ones are shown, so a
            // reused cell keeps no label from its previous mount.
            Utils.SetActiveSafety(m_txtDesc.gameObject, false);
            Utils.SetActiveSafety(m_sprFlag.gameObject, false);
            Utils.SetActiveSafety(m_txtGrayName.gameObject, false);
            Utils.SetActiveSafety(m_txtName.gameObject, false);
            if(isOwn)//拥有坐骑
            {
                m_txtName.text = config.strName;
                Utils.SetActiveSafety(m_txtName.gameObject, true);
                m_sprMountBg.color = Color.white;
                m_bg.color = Color.white;
                // The mount in use shows the flag and is not operable. Any other owned mount
                // becomes operable and shows the "have" text.
                if(config.nID == CSocialRole.controlRole.mountID)//当前使用坐骑
                {
                    m_isCanOperate = false;
                    Utils.SetActiveSafety(m_sprFlag.gameObject, true);
                }
                else//设置按钮
                {
                    m_isCanOperate = true;
                    Utils.SetActiveSafety(m_txtDesc.gameObject, true);
                    m_txtDesc.text = "[ffd97d]" + CConfig.CString.FormatStr("str_mount_have");
                }
            }
            else
            {
                m_txtGrayName.text = "[747474]" + config.strName;
                Utils.SetActiveSafety(m_txtGrayName.gameObject, true);
                // Locked mounts are tinted black and are not operable unless a precondition below
                // allows it.
                m_sprMountBg.color = Color.black;
                m_bg.color = Color.black;
                m_isCanOperate = false;
                //判断当前坐骑是否可以激活，并根据状态决定提示文本
                if(config.nPreCondition == 1)
                {
                    // VIP gate: nVip 5 against nCondition 4 makes the cell operable, and 3 leaves
                    // it blocked. The requirement text is shown either way.
                    if (CData.playerInfo.nVip >= config.nCondition)
                    {
                        m_isCanOperate = true;
                    }
                    else
                    {
                        m_isCanOperate = false;
                    }
                    Utils.SetActiveSafety(m_txtDesc.gameObject, true);
                    m_txtDesc.text = Utils.FormatString("[ff3131]", CConfig.CString.FormatStr("str_mount_need_vip_lev", config.nCondition));
                }
                else if(config.nPreCondition == 2)
                {
                    Utils.SetActiveSafety(m_txtDesc.gameObject, true);
                    m_txtDesc.text = Utils.FormatString("[ff3131]", CConfig.CString.FormatStr("str_mount_first_charge"));
                }
                else if(config.nPreCondition == 3)
                {
                    // The title level must reach nCondition. The text is set only when the peerage
                    // config for that level exists.
                    if (CData.playerInfo.nTitle >= config.nCondition)
                    {
                        m_isCanOperate = true;
                    }
                    Utils.SetActiveSafety(m_txtDesc.gameObject, true);
                    CPeerageTypeUnitConfig peerateInfo = CConfig.PeerageType.GetPeerageUnitConfig(config.nCondition);
                    if(peerateInfo != null)
                    {
                        m_txtDesc.text = Utils.FormatString("[ff3131]", CConfig.CString.FormatStr("str_mount_need_title", string.Empty));
                    }
                }
                else if(config.nPreCondition == 4)
                {
                    // Activity mounts only show a hint and stay not operable.
                    Utils.SetActiveSafety(m_txtDesc.gameObject, true);
                    m_txtDesc.text = Utils.FormatString("[ff3131]", CConfig.CString.FormatStr("str_mount_get_by_active"));
                }
            }
        }
    }
    
}
