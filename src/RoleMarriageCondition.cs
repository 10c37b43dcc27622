/*
 * Shows a title and up to six condition lines for one fate compose config. The title depends on
 * the star count: above one it reads as an upgrade, otherwise as an activation condition. A fate
 * already at its last level gets a single max-level line instead of conditions. Other fates get
 * one line per string from the condition getter that matches their nType (1, 2 or 3).
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleMarriageCondition : MonoBehaviour
{
    const int MAX_ROLE_AMOUNT = 6;
    UILabel txtTitle;
    List<UILabel> txtAttribs = new List<UILabel>();

    void Awake()
    {
        txtTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        // The object must have children txtActive1 to txtActive6, all hidden at first.
        for (int i = 1; i <= MAX_ROLE_AMOUNT; i++)
        {
            string strAttName = "txtActive" + i;
            UILabel txtAttrib = transform.FindChild(strAttName).GetComponent<UILabel>();
            txtAttrib.gameObject.SetActive(false);
            txtAttribs.Add(txtAttrib);
        }
    }

    #region interface
    public void SetAttrib(CRoleFateComposeUnitConfig fateConfig)
    {
        // Unlike RoleMarriageAttribInfo, a null config returns before the reset, so the previous
        // lines stay visible.
        if (fateConfig == null) return;
        ResetAttribInfo();
        int nStar = fateConfig.GetStar();
        if (nStar > 1)
        {
            txtTitle.text = CConfig.CString.FormatStr("roleFateUpLevel");
        }
        else
        {
            txtTitle.text = CConfig.CString.FormatStr("roleFateCondition");
        }
        
        // A five-star fate the player owns has no further condition, so only the max-level line is
        // shown.
        if (nStar == 5 && CData.role.isHaveFateByID(fateConfig.nID))
        {
            txtAttribs[0].text = CConfig.CString.FormatStr("role_fate_max_level");
            txtAttribs[0].gameObject.SetActive(true);
            return;
        }

        if (fateConfig.nType == 1)
        {
            List<string> carryAttribs = fateConfig.GetRoleFateConditionAll();
            // Each string fills the next label in order. The getter must return at most six
            // strings, because there are only six labels.
            for (int i = 0; i < carryAttribs.Count; i++)
            {
                txtAttribs[i].text = carryAttribs[i];
                txtAttribs[i].gameObject.SetActive(true);
            }
        }
        else if (fateConfig.nType == 2)
        {
            // A satisfied one-star equipment fate with no next stage is also treated as max level.
            if (nStar == 1 && fateConfig.isSatisfy(0) && fateConfig.nNext_id == 0)
            {
                txtAttribs[0].text = CConfig.CString.FormatStr("role_fate_max_level");
                txtAttribs[0].gameObject.SetActive(true);
                return;
            }
            List<string> carryAttribs = fateConfig.GetEquipFateConditionAll();
            for (int i = 0; i < carryAttribs.Count; i++)
            {
                txtAttribs[i].text = carryAttribs[i];
                txtAttribs[i].gameObject.SetActive(true);
            }
        }
        else if (fateConfig.nType == 3)
        {
            List<string> carryAttribs = fateConfig.GetSoulFateConditionAll();
            for (int i = 0; i < carryAttribs.Count; i++)
            {
                txtAttribs[i].text = carryAttribs[i];
                txtAttribs[i].gameObject.SetActive(true);
            }
        }
    }
    #endregion

    #region other function
    /// <summary>
    /// Only hides the labels; their text stays until it is overwritten.
    /// </summary>
    void ResetAttribInfo()
    {
        for (int i = 0; i < txtAttribs.Count; i++)
        {
            txtAttribs[i].gameObject.SetActive(false);
        }
    }
    #endregion
}
