/*
 * Tracks which city the controlled role stands in on a city map and moves a city selection marker
 * there. Check looks the city up only after the role has moved more than WORLD_CITY_CHECK_DISTANCE
 * since the last lookup. It creates the marker the first time a lit city is found and hides it
 * elsewhere.
 */
using UnityEngine;

public class CSocialStageCitySelectChecker
{
    private CSocialCitySelect m_citySelect = null;
    /// <summary>
    /// Starts at the origin, so the first lookup happens once the role is farther than the check
    /// distance from it.
    /// </summary>
    private Vector3 m_lastCheckPosition = Vector3.zero;

    public CSocialStageCitySelectChecker()
    {

    }

    private void CreateSelect()
    {
        GameObject go = new GameObject();
        go.name = "cityRound";
        go.transform.parent = CSocialStage.singleton.GetSocialContainer().transform;

        m_citySelect = go.AddComponent<CSocialCitySelect>();

        if (CConfig.Config.citySelectLightingEffect > 0)
        {
            go.AddComponent<CStageLightingEffectLoader>().Create(CConfig.Config.citySelectLightingEffect, 1f, 1f);
        }
    }

    private bool HaveRoleDistanceToCheck()
    {
        if (CSocialRole.controlRole != null)
        {
            if (Vector3.Distance(m_lastCheckPosition, CSocialRole.controlRole.transform.position) > CStageDefine.WORLD_CITY_CHECK_DISTANCE)
            {
                // The reference point moves only when a lookup is granted, so small steps add up
                // until they exceed the limit.
                m_lastCheckPosition = CSocialRole.controlRole.transform.position;
                return true;
            }
        }

        return false;
    }

    public void Check()
    {
        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_City && HaveRoleDistanceToCheck())
        {
            //检测当前所在的城
            CCityTypeUnitConfig tmpCityCfg = CConfig.CityType.GetCityInRange(CSocialRole.controlRole.transform.position);
            // Cities with no door light, or with type 2, hide the marker instead.
            if (tmpCityCfg != null && tmpCityCfg.nDoorLight != (int)eDoorLightType.Light_None && tmpCityCfg.nType != 2)
            {
                if (m_citySelect == null)
                {
                    CreateSelect();
                }

                // Checked again because CreateSelect may not have produced a marker.
                if (m_citySelect != null)
                {
                    m_citySelect.SetShowPosition(tmpCityCfg.nID, tmpCityCfg.nPosX, tmpCityCfg.nPosY, tmpCityCfg.nPosZ);
                }
            }
            else
            {
                if (m_citySelect != null)
                {
                    m_citySelect.SetHidePosition();
                }
            }
        }
    }
}
