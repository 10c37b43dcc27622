/*
 * Spawns a treasure object for each treasure config of the current duplicate, with position and
 * yaw taken from the config. The treasures are kept by treasure id so they can be destroyed later.
 * Init must run first, and destroying an unknown id does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFightStageTreasure
{
    private GameObject m_treasureContainer;
    private Dictionary<int, CFightTreasure> m_treasureList = new Dictionary<int,CFightTreasure>();

    public CFightStageTreasure()
    {
    }

    public void Init(GameObject fightContainer)
    {
        m_treasureContainer = new GameObject();
        m_treasureContainer.name = "treasureContainer";
        m_treasureContainer.transform.parent = fightContainer.transform;

        List<CDuplicateTreasureUnitConfig> list = CConfig.DuplicateTreasure.GetData(CData.fight.GetDuplicateID());
        for (int i = 0; i < list.Count; i++)
        {
            GameObject treasureContainer = new GameObject();
            treasureContainer.name = "treasure" + list[i].nTreasureID ;
            treasureContainer.transform.parent = m_treasureContainer.transform;
            // Positions are stored in thousandths of a unit, so 2000 becomes 2.0. nDirection is
            // used directly as the yaw in degrees.
            treasureContainer.transform.position = new Vector3(list[i].nPosX * 0.001f, list[i].nPosY * 0.001f, list[i].nPosZ * 0.001f);
            treasureContainer.transform.localEulerAngles = new Vector3(0, list[i].nDirection, 0);

            CFightTreasure treasure = treasureContainer.AddComponent<CFightTreasure>();
            treasure.id = list[i].nTreasureID;
            treasure.Init(list[i]);
            // For a repeated id the object and its CFightTreasure are still created and
            // initialised, but the object is not indexed and gets no model loader, so no model is
            // loaded for it.
            if (!m_treasureList.ContainsKey(treasure.id))
            {
                m_treasureList.Add(treasure.id, treasure);
                CStageRoleModelLoader stageRoleModelLoader = treasureContainer.AddComponent<CStageRoleModelLoader>();
                stageRoleModelLoader.Create(list[i].nModel, CModelManager.LOW_QUALITY, -1, false, true, treasure);
            }
        }
    }

    public void DestroyTreasure(int treasureID)
    {
        if (m_treasureList.ContainsKey(treasureID))
        {
            m_treasureList[treasureID].DestroySelf();
            // The entry is removed so a second destroy call for the same id does nothing.
            m_treasureList.Remove(treasureID);
        }
    }
}
