/*
 * Fills one row of the box reward list. Awake caches the texture, the name label and a hidden
 * award template. ShowCityAward then sets the row's text and icon from its index and lays out one
 * award clone per non-zero config value.
 */
using UnityEngine;
using System.Collections.Generic;

public class LairdBoxPanelItem : MonoBehaviour {
    UITexture m_cityTexture;

    UILabel m_cityName;

    CommonAward m_awardItem;
    void Awake()
    {
        m_cityTexture = transform.FindChild("TextureCity").GetComponent<UITexture>();
        m_cityName = transform.FindChild("cityName").GetComponent<UILabel>();

        m_awardItem = transform.FindChild("Award").GetComponent<CommonAward>();
        // Hidden template that ShowCityAward clones once per award.
        m_awardItem.gameObject.SetActive(false);
    }

    public void ShowCityAward(int nIndex, CConfigUnitConfig config)
    {
        // A null entry leaves the row with the template's text and icon and no awards.
        if (config == null)
        {
            return;
        }

        string strName = m_cityName.text;
        // The level text goes in front of whatever the label already holds, which for a fresh
        // clone is the template's text.
        m_cityName.text = CConfig.CityType.GetCityLevelText(nIndex) + strName;

        CResManager.singleton.LoadCityIconUIRes(m_cityTexture, nIndex);

        // Non-zero values from nData1 to nData5 are kept in field order and zeros are skipped,
        // e.g. 0, 7, 9, 0, 0 gives [7, 9].
        List<int> positionList = new List<int>();
        if (config.nData1 != 0)
        {
            positionList.Add(config.nData1);
        }
        if (config.nData2 != 0)
        {
            positionList.Add(config.nData2);
        }
        if (config.nData3 != 0)
        {
            positionList.Add(config.nData3);
        }
        if (config.nData4 != 0)
        {
            positionList.Add(config.nData4);
        }
        if (config.nData5 != 0)
        {
            positionList.Add(config.nData5);
        }

        for (int i = 0; i < positionList.Count; i++ )
        {
            CommonAward item = NGUITools.AddChild(gameObject, m_awardItem.gameObject).GetComponent<CommonAward>();
            item.gameObject.SetActive(true);

            // Each award sits 80 units right of the previous one, so [7, 9] lands at the
            // template's x and at x + 80.
            item.transform.localPosition = new Vector3(m_awardItem.transform.localPosition.x + i * 80, m_awardItem.transform.localPosition.y);
            item.InitAward(positionList[i], 1);
        }
    }
}
