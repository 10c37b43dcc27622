/*
 * Keeps a per-duplicate cache of remaining fight counts and uses it to decide whether an item can
 * currently be farmed. UpdateDuplicateInfo writes an entry and dispatches "strChannelSync", unless
 * the duplicate is still locked or its chapter data must first be queried. GetItemChannelFlag
 * walks an item's drop sources, reading cached counts for unlocked duplicates, and triggers
 * UpdateDuplicateInfo on a cache miss. A duplicate missing from the cache is not counted in that
 * pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class CChannelData : Singleton<CChannelData>
{
    
    /// <summary>
    /// Maps a duplicate ID to its remaining fight count. Unlimited duplicates are stored as 999.
    /// </summary>
    private Dictionary<int, int> m_dicDuplicateLastTimes = new Dictionary<int, int>();


    /// <summary>
    /// Refreshes one duplicate's cache entry from its config and the current fight count.
    /// </summary>
    public void UpdateDuplicateInfo(int nDuplicate)
    {
        CDuplicateTypeUnitConfig config = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicate);
        if (null != config)
        {
            //物品不消耗次数就存999
            if (config.nLimitTimes >= 999)
            {
                if(m_dicDuplicateLastTimes.ContainsKey(nDuplicate))
                {
                    m_dicDuplicateLastTimes[nDuplicate] = 999;
                }
                else
                {
                    m_dicDuplicateLastTimes.Add(nDuplicate, 999);
                }
                // Listeners are notified after every cache write, including the unlimited case.
                EventDispatcher.GameWorld.DispatchEvent("strChannelSync");
                return;
            }

            // Duplicates beyond the player's progress are not cached. Type 0 is gated by the
            // normal step and type 1 by the essence step, so with a normal step of 5, duplicate 6
            // of type 0 returns here. Other types are not gated.
            if (config.nType == 0 && config.nID > CData.duplicate.nNormalDuplicateStep)
            {
                return;
            }
            else if (config.nType == 1 && config.nID > CData.duplicate.nEssenceDuplicateStep)
            {
                return;
            }

            // When the chapter's data still has to be queried, the three chapter queries are
            // issued and no cache entry is written in this call.
            if (CData.duplicate.NeedQueryDuplicateStar(config.ChapterID))
            {
                CData.duplicate.QueryChapterDuplicateStar(config.ChapterID);
                CData.duplicate.QueryChapterFightTimes(config.ChapterID);
                CData.duplicate.QueryChapterBuyTimes(config.ChapterID);
            }
            else
            {
                int nFightTimes = CData.duplicate.GetDuplicateFightTimes(nDuplicate);
                // Remaining = limit − fights so far, for example 3 − 1 = 2. The stored value can
                // be zero or negative.
                int nLastTimes = config.nLimitTimes - nFightTimes;
                if (m_dicDuplicateLastTimes.ContainsKey(nDuplicate))
                {
                    m_dicDuplicateLastTimes[nDuplicate] = nLastTimes;
                }
                else
                {
                    m_dicDuplicateLastTimes.Add(nDuplicate, nLastTimes);
                }
                EventDispatcher.GameWorld.DispatchEvent("strChannelSync");
            }
        }
    }

    /// <summary>
    /// Returns true when some unlocked drop duplicate with remaining fights has a positive strength
    /// cost that the player's current strength covers.
    /// </summary>
    public bool GetItemChannelFlag(int nItemTypeID)
    {
        CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
        if (null != itemType)
        {
            CItemDropUnitConfig config = CConfig.ItemDrop.GetItemDropConfig(nItemTypeID);
            if (null != config)
            {
                // Holds the cheapest strength cost among qualifying duplicates, starting from 9999
                // and lowered as cheaper ones are found.
                int nStrengthCost = 9999;
                for(int i = 0; i < config.listItemDrop.Count; ++i)
                {
                    CItemDropSubUnitConfig subItemDrop = config.listItemDrop[i];
                    if (subItemDrop.IsDuplicateModel())
                    {
                        CDuplicateTypeUnitConfig duplucateTypeData = CConfig.DuplicateType.GetDuplicateTypeByID(subItemDrop.nDropParam);
                        // If the duplicate's type config is missing, the unlock checks are skipped
                        // and the cached count is still consulted.
                        if (duplucateTypeData != null)
                        {
                            if (duplucateTypeData.nType == 0 && duplucateTypeData.nID > CData.duplicate.nNormalDuplicateStep)
                            {
                                continue;
                            }
                            else if (duplucateTypeData.nType == 1 && duplucateTypeData.nID > CData.duplicate.nEssenceDuplicateStep)
                            {
                                continue;
                            }
                        }
                        if (m_dicDuplicateLastTimes.ContainsKey(subItemDrop.nDropParam))
                        {
                            // Duplicates with zero or negative remaining fights are not
                            // considered.
                            if (m_dicDuplicateLastTimes[subItemDrop.nDropParam] > 0)
                            {
                                int nCost = CConfig.DuplicateType.GetStrengthUseByID(subItemDrop.nDropParam);
                                // Costs of zero or less are ignored, so the minimum only tracks
                                // positive costs.
                                if (nCost > 0 && nCost < nStrengthCost)
                                {
                                    nStrengthCost = nCost;
                                }
                            }
                        }
                        else
                        {
                            // On a cache miss the entry is refreshed, but this duplicate is not
                            // considered until a later call.
                            UpdateDuplicateInfo(subItemDrop.nDropParam);
                        }
                    }
                }
                // Compares the player's strength with the cheapest cost found.
                if (nStrengthCost > 0 && CData.playerInfo.nStrength >= nStrengthCost)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
