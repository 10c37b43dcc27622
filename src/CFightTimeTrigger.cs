/*
 * Loads the current duplicate's time triggers from config. Each Update call runs every pending
 * trigger and drops those that report they are finished. Init must come before Update, which the
 * caller drives.
 */
using System.Collections.Generic;

public class CFightTimeTrigger
{
    private List<CFightTimeTriggerUnit> m_list = new List<CFightTimeTriggerUnit>();

    public CFightTimeTrigger()
    {
    }

    public void Init()
    {
        List<CDuplicateTimeTriggerUnitConfig> list = CConfig.DuplicateTimeTrigger.GetData(CData.fight.GetDuplicateID());

        for (int i = 0; i < list.Count; i++)
        {
            CFightTimeTriggerUnit timeTriggerUnit = new CFightTimeTriggerUnit();
            // Config time is in milliseconds, so 2500 becomes 2.5 seconds.
            timeTriggerUnit.Init(list[i].nTime * 0.001f, list[i].nType, list[i].nData1);
            m_list.Add(timeTriggerUnit);
        }
    }

    public void Update()
    {
        for (int i = 0; i < m_list.Count; i++)
        {
            bool isTriggerOver = m_list[i].RunTrigger();
            if (isTriggerOver)
            {
                m_list.RemoveAt(i);
                // Stepping back after RemoveAt stops the next trigger, which has shifted into
                // index i, from being skipped this pass.
                i--;
            }
        }
    }
}
