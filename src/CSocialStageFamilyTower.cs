/*
 * On a TongTian map, builds the seven guild war towers under the given container and forwards
 * ownership changes to them by tower id. It also gives a randomised point near a tower.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSocialStageFamilyTower
{
    private GameObject m_tourContainer = null;
    private List<CSocialFamilyTower> m_towerList = new List<CSocialFamilyTower>();

    public CSocialStageFamilyTower()
    {

    }

    private void CreateTower()
    {
        // Ids 0 through 6 inclusive make seven towers, each positioned from config by its id.
        for (int i = 0; i <= 6; ++i)
        {
            GameObject go = new GameObject();
            go.name = "tower" + i;
            go.transform.parent = m_tourContainer.transform;
            go.transform.localPosition = CConfig.Config.GetFamilyTowerPos(i);
            CSocialFamilyTower location = go.AddComponent<CSocialFamilyTower>();
            location.Init(i);

            m_towerList.Add(location);
        }
    }

    public void Init(GameObject tourContainer)
    {
        m_tourContainer = tourContainer;

        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_TongTian)
        {
            CreateTower();
        }
    }

    public void SetTowerOwnerChange(int towerID, long corpID)
    {
        // Every tower with a matching id is updated; an unknown id changes nothing.
        for (int i = 0; i < m_towerList.Count; ++i)
        {
            if (m_towerList[i].towerID == towerID)
            {
                m_towerList[i].SetTowerOwnerChange(corpID);
            }
        }
    }

    public Vector3 GetFamilyTowerPos(int towerID)
    {
        // The offset is uniform in [-D, D] for D = SOCIAL_FAMILY_TOWER_RANDOM_DISTANCE; with D =
        // 2, a draw of 3 gives +1.
        float tmpX = UnityEngine.Random.Range(0, CStageDefine.SOCIAL_FAMILY_TOWER_RANDOM_DISTANCE * 2f) - CStageDefine.SOCIAL_FAMILY_TOWER_RANDOM_DISTANCE;
        float tmpZ = UnityEngine.Random.Range(0, CStageDefine.SOCIAL_FAMILY_TOWER_RANDOM_DISTANCE * 2f) - CStageDefine.SOCIAL_FAMILY_TOWER_RANDOM_DISTANCE;

        // Only x and z are jittered; y stays at the configured height.
        Vector3 towerPos = CConfig.Config.GetFamilyTowerPos(towerID);
        towerPos.x += tmpX;
        towerPos.z += tmpZ;
        return towerPos;
    }
}
