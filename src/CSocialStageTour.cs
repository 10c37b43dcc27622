/*
 * On a city map, creates three tour role slots with ids 1 to 3 under the container and fills them
 * from the world tour data. UpdateTour pairs the first three data entries with the slots by index,
 * then dispatches a world tour event. Effect updates and distance culling are forwarded to every
 * slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSocialStageTour
{
    private GameObject m_tourContainer = null;
    private List<CSocialTour> m_tourList = new List<CSocialTour>();
    private int m_updateIndex = 0;

    public CSocialStageTour()
    {

    }

    public void Init(GameObject tourContainer)
    {
        m_tourContainer = tourContainer;

        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_City)
        {
            // Without a container no slots are made, but UpdateTour still runs and dispatches its
            // event.
            if (m_tourContainer != null)
            {
                for (int i = 0; i < 3; ++i)
                {
                    GameObject go = new GameObject();
                    go.name = "tourRole" + (i + 1);
                    go.transform.parent = m_tourContainer.transform;
                    CSocialTour location = go.AddComponent<CSocialTour>();
                    location.Init(i + 1);
                    m_tourList.Add(location);
                }
            }
            UpdateTour();
        }
    }

    public void UpdateTour()
    {
        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_City)
        {
            List<CWorldTourUnitData> tmpDataList = CData.worldTour.GetData();
            // Slots beyond the data count keep what they showed before; with two entries, the
            // third slot is not updated.
            for (int i = 0; i < m_tourList.Count && i < 3; ++i)
            {
                if (i < tmpDataList.Count)
                {
                    // The index is passed on so each slot delays its model creation by a different
                    // amount.
                    m_tourList[i].UpdateTour(tmpDataList[i], i);
                }
            }

            EventDispatcher.GameWorld.DispatchEvent("worldTourCreate");
        }
    }

    public void UpdateTourEffect()
    {
        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_City)
        {
            for (int i = 0; i < m_tourList.Count; ++i)
            {
                m_tourList[i].UpdateTourEffect();
            }
        }
    }

    public void CheckTooFarTour()
    {
        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_City)
        {
            if (CSocialRole.controlRole != null)
            {
                for (int i = 0; i < m_tourList.Count; ++i)
                {
                    // Roles near the controlled role return to their configured spot; distant ones
                    // move to the stage's disappear position.
                    if (m_tourList[i].IsInControlRoleRange())
                    {
                        m_tourList[i].SetInitPos();
                    }
                    else
                    {
                        m_tourList[i].SetDisappearPos();
                    }
                }
            }
        }
    }
}
