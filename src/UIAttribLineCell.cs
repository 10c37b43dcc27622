/*
 * Shows one attribute line: a title label (txtTitle), an optional change label (txtADD) with an
 * optional flag sprite, and this object's own UISprite used as a state arrow. CreateUI finds these
 * lazily and is called again by Awake, SetData and SetDescInfo, so both setters work even before
 * Awake. SetData has two modes chosen by IsCompModel: plain mode writes the base value in the
 * title and the signed change in the coloured add label, while comparison mode puts the change in
 * the title, picks an arrow sprite, and greys the line when the selected role's profession type
 * doesn't match the attack attribute. SetDescInfo shows free text and hides the change widgets.
 */
using UnityEngine;

/// <summary>
/// 属性条目
/// </summary>
public class UIAttribLineCell : MonoBehaviour
{
    /// <summary>
    /// Must be set through IsCompModel before SetData, which reads it to pick the layout; false
    /// means plain mode.
    /// </summary>
    private bool m_isCompModel = false;

    private UILabel m_labelAttribInfo = null;//属性描述

    private UILabel m_labelAttribADD = null;//追加属性数值显示
    private UISprite m_sprStateArrow = null;//状态变迁箭头
    /// <summary>
    /// Looked up only when txtADD exists, as it is that label's child.
    /// </summary>
    private UISprite m_sprAddFlagArrow = null;//追加属性箭头

    void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// 设置属性描述
    /// </summary>
    public void SetData(CAttribChangeInfoData attData, string strADD = "", string strBaseColor = "", bool hasColon = true)
    {
        CreateUI();

        if (attData != null)
        {
            string strAttribName = attData.strAttribName;

            if (m_isCompModel == false)//非对比模式下显示
            {
                string strData = attData.GetBaseAttribDesc();

                // strBaseColor is put before the name, and strADD is joined with the base value to
                // form the second argument.
                string strResult = CConfig.CString.FormatStr("str_equip_attrib_desc", strBaseColor + strAttribName, Utils.FormatString(strADD, strData));

                m_labelAttribInfo.text = strResult;

                if (m_labelAttribADD != null)
                {
                    // NGUI colour markup: positive changes are tinted [a2ff00] and negative ones
                    // [ff3131]; a zero change hides and clears the label.
                    if (attData.nDataChange != 0)
                    {
                        string strDataChange = attData.GetChangeAttribDesc();

                        m_labelAttribADD.gameObject.SetActive(true);
                        m_labelAttribADD.text = attData.nDataChange > 0 ? Utils.FormatString("[a2ff00]", strDataChange) : Utils.FormatString("[ff3131]", strDataChange);
                    }
                    else
                    {
                        m_labelAttribADD.gameObject.SetActive(false);
                        m_labelAttribADD.text = string.Empty;
                    }

                    if (m_sprAddFlagArrow != null)
                    {
                        // The flag follows the sign: j1 above zero, j2 below zero, jNone at zero;
                        // it is updated only when the add label exists.
                        m_sprAddFlagArrow.spriteName = attData.nDataChange > 0 ? "j1" : (attData.nDataChange < 0 ? "j2" : "jNone");
                    }
                }
            }
            else//变迁中显示
            {
                string strDataChange = attData.GetChangeAttribDesc();
                string strData = attData.GetBaseAttribDesc();

                if (m_labelAttribADD != null)
                {
                    // Comparison mode hides the separate add label; it returns below only to show
                    // the profession-mismatch tip.
                    m_labelAttribADD.gameObject.SetActive(false);
                    m_labelAttribADD.text = string.Empty;
                }

                bool bFork = false;

                // m_isCompModel is always true in this branch, so only the arrow's presence
                // matters; j0 stays when there is no selected role or the change is zero.
                if (m_sprStateArrow != null && m_isCompModel == true)
                {
                    m_sprStateArrow.spriteName = "j0";

                    CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
                    if (roleData != null)
                    {   //是否分叉
                        // A fork is profession type 2 with the physical-attack name or type 1 with
                        // the magic-attack name, compared against localised strings; it gives the
                        // j3 arrow, a red tip in the add label and grey title text below.
                        if (roleData.nProfressType == 2 && attData.strAttribName == CConfig.CString.GetStr("attPhysicalAttack"))
                        {
                            bFork = true;

                            if (m_labelAttribADD != null)
                            {
                                m_labelAttribADD.gameObject.SetActive(true);
                                m_labelAttribADD.text = Utils.FormatString("[ff3131]", CConfig.CString.GetStr("tips_equipment_not_adaptation_magic"));
                            }
                        }
                        else if (roleData.nProfressType == 1 && attData.strAttribName == CConfig.CString.GetStr("attMagicAttack"))
                        {
                            bFork = true;

                            if (m_labelAttribADD != null)
                            {
                                m_labelAttribADD.gameObject.SetActive(true);
                                m_labelAttribADD.text = Utils.FormatString("[ff3131]", CConfig.CString.GetStr("tips_equipment_not_adaptation_physical"));
                            }
                        }

                        if (bFork == true)
                        {
                            m_sprStateArrow.spriteName = "j3";
                        }
                        else
                        {
                            if (attData.nDataChange > 0)
                            {
                                m_sprStateArrow.spriteName = "j1";
                            }
                            else if (attData.nDataChange < 0)
                            {
                                m_sprStateArrow.spriteName = "j2";
                            }
                        }
                    }
                }

                // The arrow is resized to its new sprite by MakePixelPerfect, and its current
                // scale is saved and restored around that call.
                Vector3 vScale = m_sprStateArrow.transform.localScale;
                m_sprStateArrow.MakePixelPerfect();
                m_sprStateArrow.transform.localScale = vScale;


                // Outside a fork the change is coloured by sign, with "+" added before positive
                // values, and a zero change shows the base value uncoloured; a fork shows the same
                // texts in [747474] grey.
                if (bFork == false)
                {
                    if (attData.nDataChange > 0)
                    {
                        m_labelAttribInfo.text = CConfig.CString.FormatStr("str_equip_attrib_desc", strBaseColor + strAttribName, Utils.FormatString("[a2ff00]", strADD, "+", strDataChange));
                    }
                    else if (attData.nDataChange < 0)
                    {
                        m_labelAttribInfo.text = CConfig.CString.FormatStr("str_equip_attrib_desc", strBaseColor + strAttribName, Utils.FormatString("[ff3131]", strADD, strDataChange));
                    }
                    else
                    {
                        m_labelAttribInfo.text = CConfig.CString.FormatStr("str_equip_attrib_desc", strBaseColor + strAttribName, Utils.FormatString(strADD, strData));
                    }
                }
                else
                {
                    if (attData.nDataChange > 0)
                    {
                        m_labelAttribInfo.text = CConfig.CString.FormatStr("str_equip_attrib_desc", strBaseColor + strAttribName, Utils.FormatString("[747474]", strADD, "+", strDataChange));
                    }
                    else if (attData.nDataChange < 0)
                    {
                        m_labelAttribInfo.text = CConfig.CString.FormatStr("str_equip_attrib_desc", strBaseColor + strAttribName, Utils.FormatString("[747474]", strADD, strDataChange));
                    }
                    else
                    {
                        m_labelAttribInfo.text = CConfig.CString.FormatStr("str_equip_attrib_desc", strBaseColor + strAttribName, Utils.FormatString("[747474]", strADD, strData));
                    }
                }
            }
        }
        else
        {
            // Null data clears the title and hides the add label but leaves both arrow sprites
            // unchanged.
            m_labelAttribInfo.text = string.Empty;

            if (m_labelAttribADD != null)
            {
                m_labelAttribADD.text = string.Empty;
                m_labelAttribADD.gameObject.SetActive(false);
            }
        }


    }

    /// <summary>
    /// 设置描术信息
    /// </summary>
    public void SetDescInfo(string strDesc)
    {
        CreateUI();

        // An empty string or the literal "0" blanks the title; strDesc must not be null, since its
        // Length is read.
        if (strDesc.Length > 0 && strDesc != "0")
        {
            m_labelAttribInfo.text = strDesc;
        }
        else
        {
            m_labelAttribInfo.text = string.Empty;
        }

        if (m_labelAttribADD != null)
        {
            m_labelAttribADD.gameObject.SetActive(false);
        }
        // SetData never reactivates this flag sprite, so a cell reused after SetDescInfo keeps it
        // hidden.
        if (m_sprAddFlagArrow != null)
        {
            m_sprAddFlagArrow.gameObject.SetActive(false);
        }

        if (m_sprStateArrow != null)
        {
            m_sprStateArrow.spriteName = "j0";
        }
    }

    /// <summary>
    /// 是否变迁
    /// </summary>
    public bool IsCompModel
    {
        get
        {
            return m_isCompModel;
        }
        set
        {
            this.m_isCompModel = value;
        }
    }

    void CreateUI()
    {
        if (m_labelAttribInfo == null)
        {
            // txtTitle must exist: FindChild returns null when it is missing and GetComponent on
            // null throws, whereas txtADD and its flag are optional and stay null.
            m_labelAttribInfo = transform.FindChild("txtTitle").GetComponent<UILabel>();
            m_labelAttribInfo.text = string.Empty;
        }

        if (m_labelAttribADD == null)
        {
            Transform tfAdd = transform.FindChild("txtADD");

            if (tfAdd != null)
            {
                m_labelAttribADD = tfAdd.GetComponent<UILabel>();

                if (m_labelAttribADD != null)
                {
                    m_labelAttribADD.text = string.Empty;
                }
            }
        }

        if (m_sprAddFlagArrow == null && m_labelAttribADD != null)
        {
            Transform tfSpr = transform.FindChild("txtADD/sprFlag");

            if (tfSpr != null)
            {
                m_sprAddFlagArrow = tfSpr.GetComponent<UISprite>();

                if (m_sprAddFlagArrow != null)
                {
                    m_sprAddFlagArrow.spriteName = "jNone";
                }
            }
        }

        if (m_sprStateArrow == null)
        {
            // The state arrow is the UISprite on this same object, not on a child.
            m_sprStateArrow = this.GetComponent<UISprite>();
        }
    }
}
