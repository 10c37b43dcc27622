/*
 * Fills one row of the corps list from a CCorpsUnitData and highlights it when selected. Setting
 * data writes the rank, name, level, member count and master name to the labels. Setting isSelect
 * toggles the highlight sprite. Both setters recolour all five labels through UpdateTextColor.
 * index is only stored for the caller and is not read here.
 */
using UnityEngine;

/// <summary>
/// 军团列表里面的内容处理
/// </summary>
public class CorpListItemCell : MonoBehaviour
{
    private UILabel txtID;
    private UILabel txtCorpName;
    private UILabel txtCorpLevel;
    private UILabel txtCorpMembers;
    private UILabel txtCorpMaster;

    private GameObject sprSelect;

    private CCorpsUnitData saveData;
    private int m_index = 0;

    private bool m_isSelect = false;

    void Awake()
    {
        txtID = transform.FindChild("txtID").GetComponent<UILabel>();
        txtCorpName = transform.FindChild("txtCorpName").GetComponent<UILabel>();
        txtCorpLevel = transform.FindChild("txtCorpLevel").GetComponent<UILabel>();
        txtCorpMembers = transform.FindChild("txtCorpMembers").GetComponent<UILabel>();
        txtCorpMaster = transform.FindChild("txtCorpMaster").GetComponent<UILabel>();
        
        sprSelect = transform.FindChild("sprSelect").gameObject;
        sprSelect.SetActive(false);
    }

    public CCorpsUnitData data
    {
        get { return saveData; }
        set
        {
            saveData = value;
            // A null value is stored, but the labels keep showing the previous row's text.
            if (saveData != null)
            {
                txtID.text = saveData.nRank.ToString();
                txtCorpName.text = saveData.strCorpsName;
                txtCorpLevel.text = CConfig.CString.FormatStr("comm_level_en", saveData.nLevel);
                // The member cap grows linearly with level: the base limit plus (level - 1) times
                // the per-level increase. For example, base 20, increase 2 and level 3 give 20 + 2
                // * 2 = 24, shown as "n/24".
                txtCorpMembers.text = saveData.nMemberNum + "/" + (CConfig.Config.corpBaseMemberLimit + (saveData.nLevel - 1) * CConfig.Config.corpLevelAddMembers);
                txtCorpMaster.text = saveData.strMasterName;

                UpdateTextColor();
            }
        }
    }

    public int index
    {
        get { return m_index; }
        set { m_index = value; }
    }

    public bool isSelect
    {
        set
        {
            sprSelect.SetActive(value);
            m_isSelect = value;
            UpdateTextColor();
        }
    }

    /// <summary>
    /// Every label uses the tip colour while the row is selected and the normal colour otherwise.
    /// </summary>
    void UpdateTextColor()
    {
        txtID.color = m_isSelect ? CommonDefine.COL_FONT_TIP : CommonDefine.COL_FONT_NORMAL;
        txtCorpName.color = m_isSelect ? CommonDefine.COL_FONT_TIP : CommonDefine.COL_FONT_NORMAL;
        txtCorpLevel.color = m_isSelect ? CommonDefine.COL_FONT_TIP : CommonDefine.COL_FONT_NORMAL;
        txtCorpMembers.color = m_isSelect ? CommonDefine.COL_FONT_TIP : CommonDefine.COL_FONT_NORMAL;
        txtCorpMaster.color = m_isSelect ? CommonDefine.COL_FONT_TIP : CommonDefine.COL_FONT_NORMAL;
    }
}
