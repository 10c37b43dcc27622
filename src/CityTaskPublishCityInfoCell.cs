/*
 * Shows one city row for city task publishing: the city icon, the city name followed by an officer
 * title colored by officer index, and a "+N" bonus count. SetData looks up the city in config and
 * fills the three widgets, and it falls back to ClearDisplay when the city id is unknown. The
 * widgets are found once in Awake, so SetData and ClearDisplay must only run after Awake.
 */
using UnityEngine;

public class CityTaskPublishCityInfoCell : MonoBehaviour
{
    private UILabel m_labelCityOffical;
    private UILabel m_labelAddTimes;
    private UITexture m_imgCityIcon;

    /// <summary>
    /// Level whose icon is currently loaded; 0 means none. Because ClearDisplay resets it to 0, the
    /// next SetData reloads the icon.
    /// </summary>
    private int m_saveCityLevel = 0;

    private void Awake()
    {
        CreateUI();
    }

    public void SetData(int nCityID, int nOfficalIndex)
    {
        CCityTypeUnitConfig unitCityConfig = CConfig.CityType.GetCityByID(nCityID);
        if (unitCityConfig != null)
        {
            // The icon depends only on city level, so it is reloaded only when the level changes;
            // two level 3 cities in a row load the texture once.
            if (unitCityConfig.nLevel != m_saveCityLevel)
            {
                m_saveCityLevel = unitCityConfig.nLevel;
                CResManager.singleton.LoadCityIconUIRes(m_imgCityIcon, m_saveCityLevel, false);
            }

            //设定当前城池官员的名字
            string officialName = Utils.FormatString("[e7e7e7]", unitCityConfig.strName, "[-]");

            // Indices 1 to 6 each pick their own NGUI color tag for the officer title, and 6
            // reuses the city name's tag. Any other index, including 0 or a negative one, falls to
            // the last branch.
            if (nOfficalIndex == 1)
            {
                officialName += Utils.FormatString("[ff641f]", CConfig.Officer.GetOfficerName(unitCityConfig.nLevel, nOfficalIndex));
            }
            else if (nOfficalIndex == 2)
            {
                officialName += Utils.FormatString("[ffa800]", CConfig.Officer.GetOfficerName(unitCityConfig.nLevel, nOfficalIndex));
            }
            else if (nOfficalIndex == 3)
            {
                officialName += Utils.FormatString("[aa65ff]", CConfig.Officer.GetOfficerName(unitCityConfig.nLevel, nOfficalIndex));
            }
            else if (nOfficalIndex == 4)
            {
                officialName += Utils.FormatString("[00a2ff]", CConfig.Officer.GetOfficerName(unitCityConfig.nLevel, nOfficalIndex));
            }
            else if (nOfficalIndex == 5)
            {
                officialName += Utils.FormatString("[a2ff00]", CConfig.Officer.GetOfficerName(unitCityConfig.nLevel, nOfficalIndex));
            }
            else if (nOfficalIndex == 6)
            {
                officialName += Utils.FormatString("[e7e7e7]", CConfig.Officer.GetOfficerName(unitCityConfig.nLevel, nOfficalIndex));
            }
            else
            {
                officialName += Utils.FormatString("[5fd1ff]", CConfig.Officer.GetOfficerName(unitCityConfig.nLevel, nOfficalIndex));
            }
            m_labelCityOffical.cachedGameObject.SetActive(true);
            m_labelCityOffical.text = officialName;

            // The bonus count depends only on the officer index. Zero or a negative count leaves
            // the label empty, while 2, for example, shows "+2".
            int nAddTime = CConfig.Config.GetCityTaskPublishTime(nOfficalIndex);
            string addTimeStr = "";
            if (nAddTime > 0)
                addTimeStr = Utils.FormatString("[a2ff00]", "+", nAddTime, "[-]");

            m_labelAddTimes.text = addTimeStr;
        }
        else
        {
            ClearDisplay();
        }
    }

    public void ClearDisplay()
    {
        // 清空城池显示数据
        m_saveCityLevel = 0;
        m_imgCityIcon.mainTexture = null;
        m_labelAddTimes.text = "";
        m_labelCityOffical.cachedGameObject.SetActive(false);
    }

    /// <summary>
    /// Each lookup is guarded by a null check, so repeated calls keep the first references. The
    /// official label starts hidden until SetData shows it.
    /// </summary>
    private void CreateUI()
    {
        if (m_labelCityOffical == null)
        {
            m_labelCityOffical = transform.FindChild("txtCityName").GetComponent<UILabel>();
            m_labelCityOffical.text = "";
            m_labelCityOffical.cachedGameObject.SetActive(false);
        }

        if (m_labelAddTimes == null)
        {
            m_labelAddTimes = transform.FindChild("txtADDCount").GetComponent<UILabel>();
            m_labelAddTimes.text = "";
        }

        if (m_imgCityIcon == null)
        {
            m_imgCityIcon = transform.FindChild("imgCity").GetComponent<UITexture>();
            m_imgCityIcon.mainTexture = null;
        }
    }
}
