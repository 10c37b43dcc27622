/*
 * Shows one stage name on a progress track, with a selection marker. Selecting swaps in a
 * highlighted name, and isComplete records the displayed name in strSaveName so that deselecting
 * restores it. Assigning null data clears the text and the marker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TreasureActiveStep : MonoBehaviour 
{
    UILabel txtDuplicateLevel;
    GameObject goSelect;

    CDuplicateTypeUnitConfig saveConfig;
    /// <summary>
    /// Stays empty until isComplete runs with data set, so deselecting before that leaves the label
    /// blank.
    /// </summary>
    String strSaveName = String.Empty;

    void Awake()
    {
        txtDuplicateLevel = transform.FindChild("txtDuplicate").GetComponent<UILabel>();
        goSelect = transform.FindChild("sprSelect").gameObject;
        goSelect.SetActive(false);

        ClearDisplay();
    }

    public CDuplicateTypeUnitConfig data
    {
        get
        {
            return saveConfig;
        }
        set
        {
            saveConfig = value;
            if (saveConfig != null)
            {
                
            }
            else
            {
                ClearDisplay();
            }
        }
    }

    public void ClearDisplay()
    {
        txtDuplicateLevel.text = String.Empty;

        goSelect.SetActive(false);
    }

    public Boolean isSelect
    {
        set
        {
            goSelect.SetActive(value);

            // Selecting reads the name from data, so data must be assigned before the step is
            // selected.
            if (value)
                txtDuplicateLevel.text = "[ffd97d]" + saveConfig.strName; 
            else
                txtDuplicateLevel.text = strSaveName;
        }
    }

    public Boolean isComplete
    {
        set
        {
            if (saveConfig != null)
            {
                if (value)
                {
                    txtDuplicateLevel.text = "[8e87cf]" + saveConfig.strName;
                }
                else
                {
                    txtDuplicateLevel.text = "[8e87cf]" + saveConfig.strName;
                }

                strSaveName = txtDuplicateLevel.text;
            }
        }
    }

    /// <summary>
    /// Unlike the list row and the detail panel, this match skips the first TreasureActiveMap award
    /// entry (index 0).
    /// </summary>
    private Boolean CheckBossDuplicate()
    {
        if (saveConfig != null)
        {
            List<CAwardUnitConfig> awardConfigList = CConfig.Award.GetAwardByTypeID(EAwardType.TreasureActiveMap);
            for (Int32 i = 0; i < awardConfigList.Count; ++i)
            {
                if (awardConfigList[i].data1 == saveConfig.nID && i > 0)
                    return true;
            }
        }

        return false;
    }
}
