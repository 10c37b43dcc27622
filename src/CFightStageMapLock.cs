/*
 * Builds the fence objects for the current dungeon through a chain of config lookups. The dungeon
 * type gives the map, the map gives a scene ID, and the scene's MapLock config lists candidate
 * fences. The dungeon's nMapLockFlag bits then select which candidates to create. Each created
 * fence is placed from thousandth-unit coordinates, registered by id and loaded from its config
 * entry; if any lookup returns null, only the empty container exists.
 */
using UnityEngine;
using System.Collections.Generic;

//地图栅栏
public class CFightStageMapLock
{
    #region Field
    //栅栏容器
    private GameObject m_mapLockContainer = null;
    //根据id获得栅栏
    private Dictionary<int, CFightMapLock> m_mapLockList = new Dictionary<int,CFightMapLock>();
    #endregion

    #region Function
    //初始化
    public void Init(GameObject fightContainer)
    {
        m_mapLockContainer = new GameObject();
        m_mapLockContainer.name = "mapLockContainer";
        m_mapLockContainer.transform.parent = fightContainer.transform;
        CDuplicateTypeUnitConfig duplicateTypeCfg = CConfig.DuplicateType.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
        if (duplicateTypeCfg != null)
        {
            CMapUnitConfig cfg = CConfig.Map.GetData(duplicateTypeCfg.nMapID);
            if (cfg != null)
            {
                CMapLockUnitConfig mapLockUnitConfig = CConfig.MapLock.GetData(cfg.nSceneID);
                if (mapLockUnitConfig != null)
                {
                    for (int i = 0; i < mapLockUnitConfig.structList.Count; i++)
                    {
                        //判断位标志为1且有模型时才进行创建
                        if ((long)(duplicateTypeCfg.nMapLockFlag >> i & 1) == 1 && mapLockUnitConfig.structList[i].nModel > 0)
                        {
                            //栅栏对象
                            GameObject mapLockObject = new GameObject();
                            mapLockObject.name = "mapLock" + i.ToString();
                            mapLockObject.transform.parent = m_mapLockContainer.transform;
                            mapLockObject.transform.position = new Vector3((float)(mapLockUnitConfig.structList[i].nPosX) * 0.001f, (float)(mapLockUnitConfig.structList[i].nPosY) * 0.001f, (float)(mapLockUnitConfig.structList[i].nPosZ) * 0.001f);
                            CFightMapLock mapLock = mapLockObject.AddComponent<CFightMapLock>();
                            // Ids are 1-based, so entry 0 gets id 1.
                            mapLock.id = i + 1;
                            mapLock.Init();
                            if (!m_mapLockList.ContainsKey(mapLock.id))
                            {
                                m_mapLockList.Add(mapLock.id, mapLock);
                                // The model loader is attached only for a newly registered id; a
                                // duplicate keeps a bare object and logs an error.
                                mapLockObject.AddComponent<CFightMapLockLoader>().Create(mapLockUnitConfig.structList[i]);
                            }
                            else
                            {
                                CDebug.LogError("出现了相同的地图栅栏id!");
                            }
                        }
                    }
                }                
            }
        }                
    }
    #endregion
}
