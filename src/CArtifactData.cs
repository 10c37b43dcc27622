using Network;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Artifacts: which are unlocked and their attributes, the selected one, the pending (unsaved)
/// refine result, and the requests CMsgArtifactQuery 1505 / CMsgArtifactOpt 1506 that fill them
/// through NetworkMgr.
/// </summary>
public class CArtifactData : Singleton<CArtifactData>
{
    private Dictionary<int, CArtifactUnitData> m_mapArtifact = new Dictionary<int, CArtifactUnitData>();

    /// <summary>
    /// Artifact shown on the panel; 0 when none is selected.
    /// </summary>
    public int nCurrentArtifactID = 0;
    /// <summary>
    /// Artifact whose last refine result is not saved yet; 0 when none.
    /// </summary>
    public int nLastRefineArtifactID = 0;
    /// <summary>
    /// Last unlocked artifact in ID order, as the panel's list and lock page read it (the next to
    /// unlock is the one after it); 0 when none is unlocked.
    /// </summary>
    public int nNextUnlockArtifactID = 0;
    /// <summary>
    /// Attribute changes of the pending refine, one per attribute slot.
    /// </summary>
    public int[] arrayRefineAttribChange = new int[CArtifactConfig.MAX_ARTIFACT_ATTR_CNT];

    public void Clear()
    {
        m_mapArtifact.Clear();
        nCurrentArtifactID = 0;
        nLastRefineArtifactID = 0;
        nNextUnlockArtifactID = 0;
        arrayRefineAttribChange = new int[CArtifactConfig.MAX_ARTIFACT_ATTR_CNT];
    }

    #region 请求
    public void QueryArtifact()
    {
        CMsgArtifactQuery msg = new CMsgArtifactQuery();
        msg.Create();
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void RequestUnlockArtifact(int nArtifactID)
    {
        SendArtifactOpt(stArtifactOpt.ACT_TYPE.ACT_UNLOCK, nArtifactID);
    }

    public void RequestRefineArtifact(int nArtifactID, int nTimes, CArtifactRefineConfig.REFINE_TYPE refineType)
    {
        SendArtifactOpt(stArtifactOpt.ACT_TYPE.ACT_REFINE, nArtifactID, nTimes, (int)refineType);
    }

    public void RequestSaveArtifactRefineConfirm(int nArtifactID)
    {
        SendArtifactOpt(stArtifactOpt.ACT_TYPE.ACT_SAVE, nArtifactID, (int)stArtifactOpt.SAVE_TYPE.SAVE_CONFIRM);
    }

    public void RequestSaveArtifactRefineCancel(int nArtifactID)
    {
        SendArtifactOpt(stArtifactOpt.ACT_TYPE.ACT_SAVE, nArtifactID, (int)stArtifactOpt.SAVE_TYPE.SAVE_CANCEL);
    }

    private void SendArtifactOpt(stArtifactOpt.ACT_TYPE action, int nData1, int nData2 = 0, int nData3 = 0)
    {
        CMsgArtifactOpt msg = new CMsgArtifactOpt();
        msg.Create((byte)action, nData1, nData2, nData3);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    #endregion

    #region 服务器回复
    /// <summary>
    /// Slot i of the reply is unlocked when bit i of nUnlockBitFiled is set.
    /// </summary>
    public void UpdateArtifactData(stArtifact data)
    {
        if (data == null) return;
        for (int i = 0; i < data.arrayArtifact.Length; i++)
        {
            stArtifactSub sub = data.arrayArtifact[i];
            if (sub == null || sub.nID == 0)
            {
                continue;
            }
            CArtifactUnitData unit = GetArtifactDataByID(sub.nID);
            unit.bUnlock = ((data.nUnlockBitFiled >> i) & 0x1) == 1;
            for (int j = 0; j < unit.arrayAttrib.Length && j < sub.arryAttrib.Length; j++)
            {
                unit.arrayAttrib[j] = sub.arryAttrib[j];
            }
        }
        nLastRefineArtifactID = data.nLastRefineArtifactID;
        for (int j = 0; j < arrayRefineAttribChange.Length && j < data.arrayLastRefineAttr.Length; j++)
        {
            arrayRefineAttribChange[j] = (nLastRefineArtifactID != 0) ? data.arrayLastRefineAttr[j] : 0;
        }
        UpdateNextUnlockArtifactID();
    }

    /// <summary>
    /// nData1 is the unlocked artifact.
    /// </summary>
    public void UpdateUnlockArtifactOpt(stArtifactOpt data)
    {
        GetArtifactDataByID(data.nData1).bUnlock = true;
        UpdateNextUnlockArtifactID();
    }

    /// <summary>
    /// nData1 is the refined artifact, nData2..nData6 the unsaved change of each attribute.
    /// </summary>
    public void UpdateArtifactRefineOptData(stArtifactOpt data)
    {
        nLastRefineArtifactID = data.nData1;
        int[] change = { data.nData2, data.nData3, data.nData4, data.nData5, data.nData6 };
        for (int i = 0; i < arrayRefineAttribChange.Length; i++)
        {
            arrayRefineAttribChange[i] = change[i];
        }
    }

    /// <summary>
    /// nData1 is the artifact, nData2 the SAVE_TYPE: a confirm adds the pending change to its
    /// attributes, a cancel drops it. Either way nothing is pending afterwards.
    /// </summary>
    public void UpdateArtifactSaveOptData(stArtifactOpt data)
    {
        if (data.nData2 == (int)stArtifactOpt.SAVE_TYPE.SAVE_CONFIRM && data.nData1 == nLastRefineArtifactID)
        {
            CArtifactUnitData unit = GetArtifactDataByID(data.nData1);
            for (int i = 0; i < unit.arrayAttrib.Length && i < arrayRefineAttribChange.Length; i++)
            {
                unit.arrayAttrib[i] += arrayRefineAttribChange[i];
            }
        }
        nLastRefineArtifactID = 0;
        arrayRefineAttribChange = new int[CArtifactConfig.MAX_ARTIFACT_ATTR_CNT];
    }
    #endregion

    #region 查询
    /// <summary>
    /// Never null: an artifact not heard of yet is kept as locked with no attributes.
    /// </summary>
    public CArtifactUnitData GetArtifactDataByID(int nID)
    {
        CArtifactUnitData unit;
        if (!m_mapArtifact.TryGetValue(nID, out unit))
        {
            unit = new CArtifactUnitData();
            unit.nID = nID;
            m_mapArtifact.Add(nID, unit);
        }
        return unit;
    }

    /// <summary>
    /// The main screen's hint: the next artifact to unlock has all its conditions met.
    /// </summary>
    public bool CheckArtifactHint()
    {
        List<int> ids = CConfig.Artifact.GetArtifactIDList();
        int nIndex = ids.IndexOf(nNextUnlockArtifactID) + 1;
        if (nIndex >= ids.Count)
        {
            return false;
        }
        CArtifactUnitConfig config = CConfig.Artifact.GetArtifactUnitConfigByID(ids[nIndex]);
        if (config == null)
        {
            return false;
        }
        int[] reqs = { config.nUnlockReq1, config.nUnlockReq2, config.nUnlockReq3, config.nUnlockReq4, config.nUnlockReq5 };
        int[] nums = { config.nUnlockReqNum1, config.nUnlockReqNum2, config.nUnlockReqNum3, config.nUnlockReqNum4, config.nUnlockReqNum5 };
        for (int i = 0; i < reqs.Length; i++)
        {
            if (reqs[i] == (int)CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE.NONE)
            {
                continue;
            }
            int nProgress;
            int nMaxProgress;
            if (!CheckSingleConditionComplete(reqs[i], nums[i], out nProgress, out nMaxProgress))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// One unlock condition (an ARTIFACT_UNLOCK_REQUEST_TYPE and its number): met when the
    /// player's current value reaches the number.
    /// </summary>
    public bool CheckSingleConditionComplete(int unlockReq, int unlockNum, out int nProgress, out int nMaxProgress)
    {
        nProgress = 0;
        nMaxProgress = unlockNum;
        switch ((CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE)unlockReq)
        {
            case CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE.PLAYER_LEVEL:
                nProgress = CData.playerInfo.nLev;
                break;
            case CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE.GENERALS_ACTIVE:
                // The number is the general's type; owning it counts 1 of 1.
                nMaxProgress = 1;
                nProgress = (CData.role.GetRoleByTypeID(unlockNum) != null) ? 1 : 0;
                break;
            case CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE.GENERALS_STAR_TOTAL:
                nProgress = CData.role.GetBattleRoleTotalStar();
                break;
            case CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE.JING_JIE_LEVEL:
                nProgress = CData.playerInfo.nTitle;
                break;
            case CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE.EQUIP_UPGRADE_TOTAL:
                nProgress = CData.item.GetEquipUpgradeTotal();
                break;
            case CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE.FIGHT_FORCE:
                nProgress = CData.role.saveTotalForce;
                break;
            case CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE.NORMAL_DUPLICATE_PASS:
                // Chapters before the one in progress; normal chapters start at 101.
                nProgress = CData.duplicate.GetCurrentNormalMaxChapterID() - 101;
                break;
            case CArtifactConfig.ARTIFACT_UNLOCK_REQUEST_TYPE.ESSENSE_DUPLICATE_PASS:
                // Elite chapters start at 701.
                nProgress = CData.duplicate.GetCurrentEssenceMaxChapterID() - 701;
                break;
            default:
                return false;
        }
        if (nProgress < 0)
        {
            nProgress = 0;
        }
        return nProgress >= nMaxProgress;
    }

    /// <summary>
    /// The condition's text, "artifact_unlock_condition_" + its type, formatted with its number.
    /// </summary>
    public string GetArtifactUnlockSingleConditionText(int unlockReq, int unlockNum)
    {
        return CConfig.CString.FormatStr("artifact_unlock_condition_" + unlockReq, unlockNum);
    }
    #endregion

    private void UpdateNextUnlockArtifactID()
    {
        nNextUnlockArtifactID = 0;
        foreach (int nID in CConfig.Artifact.GetArtifactIDList())
        {
            if (!GetArtifactDataByID(nID).bUnlock)
            {
                break;
            }
            nNextUnlockArtifactID = nID;
        }
    }
}
