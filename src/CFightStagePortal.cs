/*
 * Builds the portals of the current dungeon's map. The dungeon type gives the map config, whose
 * link IDs at slots 1 to MAX_LINK_INDEX are looked up in CConfig.MapLink. Each found link becomes
 * a portal at its thousandth-unit X/Z position, with a target position and radius, registered by
 * id and given its model effect. Slots without a link config are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

//传送门
public class CFightStagePortal
{
    #region Field
    private GameObject m_portalContainer = null;
    //根据id获得传送门
    private Dictionary<int, CFightPortal> m_portalList = new Dictionary<int,CFightPortal>();
    #endregion

    #region Function
    //初始化
    public void Init(GameObject fightContainer)
    {
        m_portalContainer = new GameObject();
        m_portalContainer.name = "portalContainer";
        m_portalContainer.transform.parent = fightContainer.transform;
        CDuplicateTypeUnitConfig duplicateTypeInfoCfg = CConfig.DuplicateType.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
        if (duplicateTypeInfoCfg != null)
        {
            CMapUnitConfig cfg = CConfig.Map.GetData(duplicateTypeInfoCfg.nMapID);
            if (cfg != null)
            {
                for (int i = 1; i <= CMapUnitConfig.MAX_LINK_INDEX; i++)
                {
                    int linkID = cfg.GetLinkID(i);
                    CMapLinkUnitConfig mapLinkUnitConfig = CConfig.MapLink.GetData(linkID);
                    if (mapLinkUnitConfig != null)
                    {
                        GameObject portalObject = new GameObject();
                        portalObject.name = "portal" + i.ToString();
                        portalObject.transform.parent = m_portalContainer.transform;
                        // Y is fixed at 0 for both the portal and its target, so only X and Z come
                        // from config: nPosX 12000 gives x = 12.
                        portalObject.transform.position = new Vector3((float)(mapLinkUnitConfig.nPosX) * 0.001f, 0.0f, (float)(mapLinkUnitConfig.nPosZ) * 0.001f);
                        CFightPortal portal = portalObject.AddComponent<CFightPortal>();
                        // The id is the slot index plus one, so slot 1 becomes portal id 2.
                        portal.id = i + 1;
                        portal.portalTargetPosition = new Vector3((float)(mapLinkUnitConfig.nTargetPosX) * 0.001f, 0.0f, (float)(mapLinkUnitConfig.nTargetPosZ) * 0.001f);
                        // nRadius 1500 gives a radius of 1.5 units.
                        portal.portalRadius = (float)(mapLinkUnitConfig.nRadius) * 0.001f;
                        portal.Init();
                        if (!m_portalList.ContainsKey(portal.id))
                        {
                            m_portalList.Add(portal.id, portal);
                            // The model effect is created only for a newly registered id;
                            // duplicates log an error and keep a bare object.
                            portalObject.AddComponent<CStageLightingEffectLoader>().Create(mapLinkUnitConfig.nModel, 1.0f, 1.0f, -1);
                        }
                        else
                        {
                            CDebug.LogError("出现了相同的传送门id!");
                        }
                    }
                }
            }
        }
    }
    #endregion
}
