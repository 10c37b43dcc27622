/*
 * Builds one GameObject with a CFightTrap for each trap config of the current duplicate, all under
 * a shared container. The traps are kept by id so stage events can open, close or destroy them.
 * Init must run before the other calls, and ids missing from the dictionary are silently ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFightStageTrap
{
    private GameObject m_trapContainer;
    private Dictionary<int, CFightTrap> m_trapList = new Dictionary<int, CFightTrap>();

    public CFightStageTrap()
    {
    }

    public void Init(GameObject fightContainer)
    {
        m_trapContainer = new GameObject();
        m_trapContainer.name = "trapContainer";
        m_trapContainer.transform.parent = fightContainer.transform;

        List<CDuplicateTrapUnitConfig> cfgList = CConfig.DuplicateTrap.GetDuplicateTrapList(CData.fight.GetDuplicateID());
        for (int i = 0; i < cfgList.Count; i++)
        {
            GameObject trapGameObject = new GameObject();
            trapGameObject.name = "trap" + cfgList[i].nID;
            trapGameObject.transform.parent = m_trapContainer.transform;
            // Config positions are integers in thousandths of a unit, so nPosX 1500 becomes 1.5.
            trapGameObject.transform.position = new Vector3(cfgList[i].nPosX * 0.001f, cfgList[i].nPosY * 0.001f, cfgList[i].nPosZ * 0.001f);

            CFightTrap trap = trapGameObject.AddComponent<CFightTrap>();
            trap.id = cfgList[i].nID;
            trap.trapCfg = cfgList[i];
            trap.Init();
            // A repeated id still gets its object and Init, but only the first trap with that id
            // can be reached through the dictionary.
            if (!m_trapList.ContainsKey(trap.id))
            {
                m_trapList.Add(trap.id, trap);
            }
        }
        
    }

    public void SetTrapOpen(int trapID)
    {
        if (m_trapList.ContainsKey(trapID))
        {
            m_trapList[trapID].Open();
        }
    }

    public void SetTrapClose(int trapID)
    {
        if (m_trapList.ContainsKey(trapID))
        {
            m_trapList[trapID].Close();
        }

    }

    public void DestroyTrap(int trapID)
    {
        if (m_trapList.ContainsKey(trapID))
        {
            m_trapList[trapID].DestroySelf();
            // Removing the entry after DestroySelf makes later open or close requests for this id
            // do nothing.
            m_trapList.Remove(trapID);
        }
    }
}
