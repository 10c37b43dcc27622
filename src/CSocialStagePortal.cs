/*
 * On a city map, creates a portal object for each enabled link of the current map, configures it
 * from the map link table and keeps the portals keyed by portal id.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSocialStagePortal
{
    private GameObject m_portalContainer = null;
    private Dictionary<int, CSocialPortal> m_portalList = new Dictionary<int, CSocialPortal>();

    public CSocialStagePortal()
    {

    }

    public void Init(GameObject portalContainer)
    {
        m_portalContainer = portalContainer;

        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_City)
        {
            CMapUnitConfig cityCfg = CConfig.Map.GetData(CData.social.GetCurrentMapID());
            if (cityCfg != null)
            {
                // Link slots are numbered from 1 up to MAX_LINK_INDEX inclusive; slots whose link
                // config is missing or whose enabled flag is not 1 are skipped.
                for (int i = 1; i <= CMapUnitConfig.MAX_LINK_INDEX; ++i)
                {
                    int linkID = cityCfg.GetLinkID(i);
                    CMapLinkUnitConfig linkCfg = CConfig.MapLink.GetData(linkID);
                    if (linkCfg != null)
                    {
                        if (linkCfg.nEnabledFlag == 1)
                        {
                            GameObject go = new GameObject();
                            go.name = "portal" + i;
                            go.transform.parent = m_portalContainer.transform;
                            // Config stores positions and radius in thousandths: nPosX 12500
                            // places the portal at 12.5 units.
                            go.transform.localPosition = new Vector3(linkCfg.nPosX * 0.001f, linkCfg.nPosY * 0.001f, linkCfg.nPosZ * 0.001f);
                            CSocialPortal portal = go.AddComponent<CSocialPortal>();
                            // The portal id is the slot index plus one, so slot 1 becomes id 2.
                            // Ids stay distinct for the dictionary because each slot is visited
                            // once.
                            portal.id = i + 1;
                            portal.linkID = linkID;
                            portal.portalTargetMapID = linkCfg.nTargetMapID;
                            portal.portalRadius = linkCfg.nRadius * 0.001f;
                            portal.Init();

                            m_portalList.Add(portal.id, portal);

                            // Each enabled portal also gets the link's lighting effect attached to
                            // its object.
                            go.AddComponent<CStageLightingEffectLoader>().Create(linkCfg.nLighttingEffect, 1f, 1f);
                        }
                    }
                }
            }
        }
    }
}
