/*
 * Shows one row of a three-slot formation screen and sends slot and detail clicks on to other
 * panels. SetData stores the row type and formation data, writes the three bonus labels, rebuilds
 * the list of general IDs, then fills each slot. A slot looks up a config by row and position, and
 * the player's title decides whether it is open (clickable, showing a general or an add sprite) or
 * locked (greyed, with unlock text). The row background turns white when at least one slot is open
 * and black otherwise. Awake caches the slot objects, so it must run before SetData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面: 列阵信息
/// </summary>
public class PhalanxInfo : MonoBehaviour {
    /// <summary>
    /// for 属性详情按钮
    /// </summary>
    private ExButton m_btnDetail;

    /// <summary>
    /// for 列阵背景
    /// </summary>
    private UISprite m_sprPhalanxBg;

    /// <summary>
    /// for 列阵1
    /// </summary>
    private GameObject m_role1 = null;

    /// <summary>
    /// for 列阵2
    /// </summary>
    private GameObject m_role2 = null;

    /// <summary>
    /// for 列阵3
    /// </summary>
    private GameObject m_role3 = null;

    /// <summary>
    /// that m_stPhalanx
    /// </summary>
    public CPhalanxData m_stPhalanx { get; set; }

    /// <summary>
    /// for 列阵是否解锁
    /// </summary>
    private bool m_isUnLock = false;

    /// <summary>
    /// for 排列列阵中的角色集合
    /// </summary>
    private List<CPhalanxUnitData> m_phalanxSubList = new List<CPhalanxUnitData>();

    /// <summary>
    /// for 功能类型列表
    /// </summary>
    private List<long> m_idList = new List<long>();

    /// <summary>
    /// for 列阵类型
    /// </summary>
    private int m_nType = 1;
    /// <summary>
    /// Read-only view of the row type last passed to SetData; it is 1 until SetData runs.
    /// </summary>
    public int nType { 
        get
        {
            return m_nType;
        }
    }

    //Awake
    private void Awake()
    {
        // OnBtnRoleClick turns a clicked slot into a position from its sibling index, so Role1 to
        // Role3 must stay the first three children of TeamInfo, in this order.
        m_role1 = transform.FindChild("TeamInfo/Role1").gameObject;
        m_role2 = transform.FindChild("TeamInfo/Role2").gameObject;
        m_role3 = transform.FindChild("TeamInfo/Role3").gameObject;
        m_btnDetail = transform.FindChild("exAttr/button").GetComponent<ExButton>();
        // The detail button sends this row's type and assigned units to whichever panel listens
        // for the attribute event.
        m_btnDetail.onClick.Add(new EventDelegate(OnBtnDetailClick));
        m_sprPhalanxBg = transform.FindChild("TeamInfo").GetComponent<UISprite>();
    }

    /// <summary>
    /// for 列阵属性详情
    /// </summary>
    private void OnBtnDetailClick()
    {
        // m_phalanxSubList holds only this row's units that have a non-zero general ID, as
        // SetUpperData collected them.
        EventDispatcher.GameWorld.DispatchEvent("strPhalanxShowAttrPanel", m_nType, m_phalanxSubList);
    }

    /// <summary>
    /// for 列阵点击
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnRoleClick(GameObject go)
    {
        // The slot's position is its sibling index plus one. For example, Role2 at index 1 gives
        // position 2.
        int pos = go.transform.GetSiblingIndex() + 1;

        long nId = 0;
        // The list holds only this row's units, so matching on nPos is enough. There is no break,
        // so the last match wins, and an empty slot leaves nId at 0.
        for (int i = 0; i < m_phalanxSubList.Count; i++)
        {
            if (pos == m_phalanxSubList[i].nPos)
            {
                nId = m_phalanxSubList[i].n64GeneralsID;
            }
        }

        // Passes the list of every assigned general ID from the whole formation, not just this
        // row's.
        CUIPanelContral.ShowPhalanxRoleSelectPanel(m_nType, pos, nId, m_idList);
    }

    /// <summary>
    /// for 设置功能类型列表
    /// </summary>
    public void SetIDList()
    {
        // Without formation data the list is neither cleared nor rebuilt, so it keeps the IDs from
        // the previous call.
        if (null != m_stPhalanx)
        {
            m_idList.Clear();
            // lstPhalanxNodes is not filtered by nRow here, so IDs from all rows are collected and
            // zero IDs are skipped.
            for (int n = 0; n < m_stPhalanx.lstPhalanxNodes.Count; n++)
            {
                long nId = m_stPhalanx.lstPhalanxNodes[n].n64GeneralsID;
                if (0 != nId)
                {
                    m_idList.Add(nId);
                }
            }
        }
    }

    /// <summary>
    /// for 设置列阵数据
    /// </summary>
    /// <param name="phalanx"></param>
    public void SetData(int type, CPhalanxData phalanx = null)
    {
        // SetUpperData only appends to m_phalanxSubList, so clearing first stops a second SetData
        // call from listing units twice.
        m_phalanxSubList.Clear();
        m_nType = type;
        m_stPhalanx = phalanx;
        m_isUnLock = false;

        // 设置相应属性
        if (1 == type)
        {
            // Types 1 to 3 each read their own row's physical, magic and nRow1Intitate-style
            // values. Any other type leaves the three labels as they were.
            SetForce(CData.phalanx.phalanxForceData.nRow1AddPhysicalForce, CData.phalanx.phalanxForceData.nRow1AddMagicForce, CData.phalanx.phalanxForceData.nRow1Intitate);
        }
        else if (2 == type)
        {
            SetForce(CData.phalanx.phalanxForceData.nRow2AddPhysicalForce, CData.phalanx.phalanxForceData.nRow2AddMagicForce, CData.phalanx.phalanxForceData.nRow2Intitate);
        }
        else if (3 == type)
        {
            SetForce(CData.phalanx.phalanxForceData.nRow3AddPhysicalForce, CData.phalanx.phalanxForceData.nRow3AddMagicForce, CData.phalanx.phalanxForceData.nRow3Intitate);
        }

        // 设置ID列表
        SetIDList();

        // 设置列阵上角色数据
        SetUpperData();
    }

    /// <summary>
    /// for 设置属性
    /// </summary>
    /// <param name="nPhysicalForce"></param>
    /// <param name="nMagicForce"></param>
    public void SetForce(int nPhysicalForce = 0, int nMagicForce = 0, int nXianShou = 0)
    {
        // Each of the three labels works the same way. A zero value is formatted under one colour
        // tag. A non-zero value is formatted with a different tag and passed as "+value" with its
        // own tag, so 5 becomes "+5".
        UILabel lblPhysicalForce = transform.FindChild("exAttr/dot1/Label").GetComponent<UILabel>();
        if (null != lblPhysicalForce)
        {
            string strOriPhysical = "[747474]"+ CConfig.CString.FormatStr("str_phalanx_physical_force",nPhysicalForce);
            string strAddPhysical = "[5fd1ff]" + CConfig.CString.FormatStr("str_phalanx_physical_force", "[ffd97d]+" + nPhysicalForce);
            lblPhysicalForce.text = nPhysicalForce == 0 ? strOriPhysical : strAddPhysical;
        }

        UILabel lblMagicForce = transform.FindChild("exAttr/dot2/Label").GetComponent<UILabel>();
        if (null != lblMagicForce)
        {
            string strOriMagic = "[747474]" + CConfig.CString.FormatStr("str_phalanx_magic_force", nMagicForce);
            string strAddMagic = "[5fd1ff]" + CConfig.CString.FormatStr("str_phalanx_magic_force", "[ffd97d]+" + nMagicForce);
            lblMagicForce.text = nMagicForce == 0 ? strOriMagic : strAddMagic;
        }

        UILabel lblXianShouJi = transform.FindChild("exAttr/dot3/Label").GetComponent<UILabel>();
        if (null != lblXianShouJi)
        {
            string strOriSU = "[747474]" + CConfig.CString.FormatStr("str_phalanx_xianshouzhi", nXianShou);
            string strAddSU = "[5fd1ff]" + CConfig.CString.FormatStr("str_phalanx_xianshouzhi", "[ffd97d]+" + nXianShou);
            lblXianShouJi.text = (nXianShou == 0) ? strOriSU : strAddSU;
        }
    }

    /// <summary>
    /// for 设置列阵上角色数据
    /// </summary>
    private void SetUpperData()
    {
        // A null formation is treated as an empty list, so all three slots are still drawn with
        // blank units.
        List<CPhalanxUnitData> temList = (null != m_stPhalanx) ? m_stPhalanx.lstPhalanxNodes : new List<CPhalanxUnitData>();
        // Slots run from n = 0 to 2 and stand for positions 1 to 3. Each slot takes the first node
        // whose nRow equals the row type and whose nPos equals n + 1.
        for (int n = 0; n < 3; n++)
        {
            CPhalanxUnitData Phalanx = new CPhalanxUnitData();
            for (int i = 0; i < temList.Count; i++)
            {
                if (temList[i].nRow == m_nType && temList[i].nPos == n + 1)
                {
                    Phalanx = temList[i];
                    if (temList[i].n64GeneralsID != 0)
                    {
                        // A matched node with general ID 0 still drives the slot's display but is
                        // not added to the detail list. For example, type 2 with a node (nRow 2,
                        // nPos 3, ID 0) shows slot 3 as empty.
                        m_phalanxSubList.Add(temList[i]);
                    }
                    break;
                }
            }

            bool isUnLock = false;
            // When the chosen unit's nPos is 0, the loop's own slot number is used, so a slot with
            // no matching node still maps to Role1, Role2 or Role3.
            int nPos = (Phalanx.nPos == 0 ) ? n + 1 : Phalanx.nPos;
            if (1 == nPos)
            {
                isUnLock=SetRoleIconData(ref m_role1, nPos, Phalanx);
            }
            else if (2 == nPos)
            {
                isUnLock=SetRoleIconData(ref m_role2, nPos, Phalanx);
            }
            else if (3 == nPos)
            {
                isUnLock=SetRoleIconData(ref m_role3, nPos,Phalanx);
            }

            // 点亮列阵背景图
            if (isUnLock)
            {
                // Set when any slot is open; m_isUnLock was reset to false in SetData.
                m_isUnLock = true;
            }
        }

        if (m_isUnLock)
        {
            m_sprPhalanxBg.color = Color.white;
        }
        else
        {
            m_sprPhalanxBg.color = Color.black;
        }
    }

    /// <summary>
    /// for 设置角色相应数据
    /// </summary>
    /// <param name="role"></param>
    /// <param name="nPos"></param>
    private bool SetRoleIconData(ref GameObject role, int nPos, CPhalanxUnitData subPhalanx = null)
    {
         // The config ID joins row and position, so row 2, position 3 gives 23.
         int nPhalanxID = 10 * m_nType + nPos;

         CPhalanxUnitConfig phalanxConfig = CConfig.Phalanx.GetPhalanxByID(nPhalanxID);
         // If the config or the slot object is missing, the slot is left untouched and counts as
         // locked.
         if ((null != phalanxConfig) && (null != role))
         {
             ExButton btn = role.GetComponent<ExButton>();
             btn.isEnabled = true;
             // The handler is assigned rather than added, so repeated SetData calls do not stack
             // clicks on the slot.
             UIEventListener.Get(btn.gameObject).onClick = OnBtnRoleClick;

             // The slot opens once the player's title is at least the title the config requires.
             if (CData.playerInfo.nTitle >= phalanxConfig.nTitle)
             {
                 btn.isGrayModel = false;
                 // Sprites are shown and hidden by scaling them to one or zero, not by
                 // deactivating them.
                 role.transform.FindChild("sprLock").gameObject.transform.localScale = Vector3.zero;

                 // An ID of 0 or an unknown ID gives no role, which leads to the empty branch with
                 // the add sprite shown.
                 CRoleUnitData role1 = CData.role.GetRoleByID(subPhalanx.n64GeneralsID);
                 UIRoleIconObject iconObj = role.GetComponent<UIRoleIconObject>();
                 if (null != role1)
                 {
                     role.transform.FindChild("sprAdd").gameObject.transform.localScale = Vector3.zero;
                     if (null != iconObj)
                     {
                         iconObj.roleType = role1.nTypeID;
                         iconObj.roleQuality = role1.RoleQuery;
                         iconObj.roleRank = role1.nRank;

                         //显示名字文本
                         role.transform.FindChild("LabelName").gameObject.transform.localScale = Vector3.one;
                         iconObj.roleName = role1.GetRoleFullName();

                         iconObj.roleLevel = role1.nLevel;
                         iconObj.UpdateRoleStar();
                     }
                 }
                 else
                 {
                     //隐藏名字文本
                     role.transform.FindChild("LabelName").gameObject.transform.localScale = Vector3.zero;
                     role.transform.FindChild("sprAdd").gameObject.transform.localScale = Vector3.one;
                     if (null != iconObj)
                     {
                         iconObj.roleType = 0;
                         iconObj.roleQuality = 0;
                         iconObj.roleLevel = 0;
                     }
                 }

                 // Open slots report true whether or not a general sits in them.
                 return true;
             }
             else
             {
                 // Locked slots are greyed and disabled, show the lock sprite, and reuse the name
                 // label for the text naming the title needed to unlock.
                 btn.isGrayModel = true;
                 btn.isEnabled = false;
                 role.transform.FindChild("sprLock").gameObject.transform.localScale = Vector3.one;
                 role.transform.FindChild("sprAdd").gameObject.transform.localScale = Vector3.zero;
                 CPeerageTypeUnitConfig peerage = CConfig.PeerageType.GetPeerageUnitConfig(phalanxConfig.nTitle);
                 if (null != peerage)
                 {
                     role.transform.FindChild("LabelName").GetComponent<UILabel>().text = "[ffd97d]"+ CConfig.CString.FormatStr("str_phalanx_title_unlock", peerage.GetPeerageName(true));
                 }

                 return false;
             }
         }

         return false;
    }
}
