/*
 * Fills a title label and up to six attribute lines for one fate compose config. The panel uses
 * two instances: a "now" view called with isShowName true and a "next" view called with false.
 * Each call first hides every line. A weapon equipment fate then shows a single description line.
 * Any other fate compares attribute sets with CAttribData.CompAttribData and writes one line per
 * result. The title is only rewritten on some paths, so it can keep text from an earlier call.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class RoleMarriageAttribInfo : MonoBehaviour
{
    const int MAX_ROLE_AMOUNT = 6;
    const int MAX_ROLE_SHOW_AMOUNT = 3;
    private UILabel m_labelTitle;
    private List<UILabel> txtAttribs = new List<UILabel>();

    void Awake()
    {
        m_labelTitle = this.transform.FindChild("txtTitle").GetComponent<UILabel>();
        // The object must have children txtActive1 to txtActive6. List index i holds
        // txtActive(i+1), and every line starts hidden.
        for (int i = 1; i <= MAX_ROLE_AMOUNT; i++)
        {
            string strAttName = "txtActive" + i;
            UILabel txtAttrib = this.transform.FindChild(strAttName).GetComponent<UILabel>();
            txtAttrib.gameObject.SetActive(false);
            txtAttribs.Add(txtAttrib);
        }
    }

    #region interface
    public void SetAttrib(CRoleFateComposeUnitConfig fateConfig, bool isShowName=true)
    {
        // Lines are hidden before the null check, so a null config leaves this view empty but
        // keeps the old title.
        ResetAttribInfo();
        if (fateConfig == null) return;
        bool isWeapon = false;
        // For type 2 the item behind nCompose2 decides whether this is a weapon fate. An unknown
        // item shows nothing.
        if (fateConfig.nType == 2)
        {
            CItemUpgradeStarUnitConfig itemConfig = CConfig.ItemUpgradeStar.GetItemConfig(fateConfig.nCompose2);
            if (itemConfig == null) return;
            isWeapon = CConfig.RoleOriginal.isWeapon(itemConfig.nItemTypeID);
            // In the view called without names, weapon fates show nothing at all.
            if (!isShowName && isWeapon)
            {
                return;
            }
        }
        int nAttrib_id = fateConfig.nAattr_id;
        CAttribUnitData attribData = new CAttribUnitData();
        // lastAttribData holds this config's own attributes; attribData stays a fresh,
        // uninitialized instance for the comparison.
        CAttribUnitData lastAttribData = new CAttribUnitData();
        lastAttribData.InitBytAttribID(nAttrib_id);
        if (isWeapon)
        {
            int nStar = fateConfig.GetStar();
            // The title changes only for a one-star fate with no next stage whose condition 0 is
            // satisfied; otherwise the earlier title stays.
            if (nStar == 1 && fateConfig.nNext_id == 0 && fateConfig.isSatisfy(0))
            {
                m_labelTitle.text = CConfig.CString.FormatStr("roleFateAttributePreview");
            }
            CAttribUnitConfig atrib = CConfig.Attrib.GetAttrubByID(nAttrib_id);
            if (atrib != null)
            {
                txtAttribs[0].gameObject.SetActive(true);
                // One line only: the attribute's description behind the label color tag, then
                // return.
                txtAttribs[0].text = "[5fd1ff]" + atrib.strDesc;
            }
            return;
        }
        bool isMaxLevel = false;
        // A five-star fate the player already owns gets the attribute preview title and skips the
        // lookup below.
        if (fateConfig.GetStar() == 5 && CData.role.isHaveFateByID(fateConfig.nID))
        { 
            m_labelTitle.text = CConfig.CString.FormatStr("roleFateAttributePreview");
            isMaxLevel = true;
        }
        else
        {
            m_labelTitle.text = CConfig.CString.FormatStr("roleFateLevelPreview");
        }

        if (!isMaxLevel)
        {
            // Looks up the config whose ID is one below this one. Only in the named view does it
            // replace lastAttribData with that config's attributes.
            CRoleFateComposeUnitConfig nextFateConfig = CConfig.RoleFateCompose.GetFateByID(fateConfig.nID - 1);
            if (isShowName && nextFateConfig != null)
            {
                lastAttribData = new CAttribUnitData().InitBytAttribID(nextFateConfig.nAattr_id);
            }
        }
        
        List<CAttribChangeInfoData> attribList = CAttribData.CompAttribData(attribData, lastAttribData, false);
        for (int i = 0; i < attribList.Count; i++)
        {
            // Results beyond the six labels are dropped.
            if(i < txtAttribs.Count)
            {
                string strName = Utils.FormatString(new object[] { "[5fd1ff]", attribList[i].strAttribName, "[-]" });
                string strlevel = attribList[i].GetLastAttribDesc(string.Empty, string.Empty);
                txtAttribs[i].gameObject.SetActive(true);
                if (isShowName)
                {
                    // At one star the value slot is filled with 0 instead of the level
                    // description.
                    if (fateConfig.GetStar() == 1)
                    {
                        txtAttribs[i].text = CConfig.CString.FormatStr("str_equip_attrib_desc", new object[] { strName, 0 });
                    }
                    else
                    {
                        txtAttribs[i].text = CConfig.CString.FormatStr("str_equip_attrib_desc", new object[] { strName, strlevel });
                    }
                }
                else
                {
                    // The unnamed view shows only the level description text.
                    txtAttribs[i].text = strlevel;
                }
            }
        }
    }
    
    #endregion

    #region other function
    void ResetAttribInfo()
    {
        for (int i = 0; i < txtAttribs.Count; i++)
        {
            txtAttribs[i].gameObject.SetActive(false);
        }
    }
    #endregion
}
