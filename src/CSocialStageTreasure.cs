/*
 * On a QingBao map, manages a list of treasure objects. It sets each one's too-far flag from its
 * distance to the controlled role and removes a treasure by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSocialStageTreasure
{
    private GameObject m_treasureContainer = null;
    private List<CSocialTreasure> m_treasureList = new List<CSocialTreasure>();

    public CSocialStageTreasure()
    {

    }

    private void CreateTreasure()
    {
    }

    public void Init(GameObject tourContainer)
    {
        m_treasureContainer = tourContainer;

        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_QingBao)
        {
            CreateTreasure();
        }
    }

    public void CheckTooFarTreasure()
    {
        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_QingBao)
        {
            if (CSocialRole.controlRole != null)
            {
                // Treasures within the configured x and z limits are marked near, which lets their
                // periodic range check run.
                for (int i = 0; i < m_treasureList.Count; ++i)
                {
                    if (m_treasureList[i].IsInControlRoleRange())
                    {
                        m_treasureList[i].SetTooFar(false);
                    }
                    else
                    {
                        m_treasureList[i].SetTooFar(true);
                    }
                }
            }
        }
    }

    public void DestroyTreasure(int id)
    {
        for (int i = 0; i < m_treasureList.Count; ++i)
        {
            // Stops at the first match: the object is destroyed and its entry removed. An unknown
            // id does nothing.
            if (m_treasureList[i].id == id)
            {
                m_treasureList[i].DestroySelf();
                m_treasureList.RemoveAt(i);
                return;
            }
        }
    }
}
