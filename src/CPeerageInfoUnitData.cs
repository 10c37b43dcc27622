/*
 * Tracks progress values for a peerage type's upgrade conditions, keyed by condition type. The
 * constructor seeds a zero entry for each condition type found in config, and an unknown type ID
 * leaves the map empty. UpdateCondition only overwrites seeded keys, and GetValueByType returns 0
 * for any other type.
 */
using System.Collections.Generic;
public class CPeerageInfoUnitData
{
    public int nPeerageTypeID;
    public Dictionary<int, int> dicReqs = new Dictionary<int, int>();

    public CPeerageInfoUnitData(int nTypeID = 0)
    {
        nPeerageTypeID = nTypeID;
        CPeerageTypeUnitConfig config = CConfig.PeerageType.GetPeerageUnitConfig(nTypeID);
        if(config != null)
        {
            List<int> reccpnditionList = config.GetUpgradeConditionList();
            for (int i = 0; i < reccpnditionList.Count; i++)
            {
                CPeerageUpgradeConditionUnitConfig conditionConfig = CConfig.PeerageUpgradeCondition.GetConfigByID(reccpnditionList[i]);
                if (conditionConfig != null)
                {
                    // Conditions that share a type collapse into one entry.
                    if (!dicReqs.ContainsKey(conditionConfig.nType))
                    {
                        dicReqs.Add(conditionConfig.nType, 0);
                    }
                }
            }
        }
    }

    public void UpdateCondition(int nType , int nValue)
    {
        if (dicReqs.ContainsKey(nType))
        {
            dicReqs[nType] = nValue;
        }
    }

    public int GetValueByType(int nType)
    {
        if (dicReqs.ContainsKey(nType))
        {
            return dicReqs[nType];
        }
        return 0;
    }
}
