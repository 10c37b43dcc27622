/*
 * Holds a corps summary and its members keyed by user id. AppendMemberInfo converts and inserts or
 * overwrites each network member record, and ClearMembers is the only removal. GetAlllMembers
 * returns a fresh sorted list, and GetOnlineAmount counts entries whose isOffline is false.
 */
using System;
using System.Collections.Generic;

//----------------------------------
// GameLogic
//----------------------------------
public class CCorpsUnitData
{
    public long nCorpID;
    public int nMemberNum;
    public int nFace;
    public int nLevel;
    public int nJointType;
    public int nMinForce;
    public int nMinLevel;
    public int nRank;
    public int nEXP;
    public int nCornate;
    public string strCorpsName;
    public string strMasterName;
    public string strNotice;
    public bool isApplyFlag;

    public Dictionary<long, CCorpsMemberUnitData> members = new Dictionary<long, CCorpsMemberUnitData>();
    /// <summary>
    /// AppendMemberInfo never removes entries, so a member missing from newer data stays until this
    /// runs.
    /// </summary>
    public void ClearMembers()
    {
        members.Clear();
    }
    public void AppendMemberInfo(Network.stCorpMemberDetail st)
    {
        CCorpsMemberUnitData info = new CCorpsMemberUnitData();
        info.nUserID = st.n64UserID;
        info.strUserName = st.strUserName;
        info.nFace = st.nFace;
        info.nLevel = st.nLevel;
        info.nPosition = st.nPosition;
        info.nAllDonate = st.nAllDonate;
        // ucOffline 0 maps to isOffline true, and any other value maps to false.
        info.isOffline = (0 == st.ucOffline) ? true : false;
        info.nLoginTime = st.nLoginTime;
        info.nVip = st.nVip;
        info.nForce = st.nForce;
        info.nJoinDelate = st.nJoinDelate;
        info.nCycleDonate = st.nCycleDonate;

        // A repeated user id replaces the earlier entry, so each id appears once.
        if (members.ContainsKey(info.nUserID))
        {
            members[info.nUserID] = info;
        }
        else
        {
            members.Add(info.nUserID, info);
        }
    }
    public List<CCorpsMemberUnitData> GetAlllMembers()
    {
        List<CCorpsMemberUnitData> lst = new List<CCorpsMemberUnitData>();
        foreach (var single in members)
        {
            lst.Add(single.Value);
        }
        // The returned list is a new copy; sorting it leaves the dictionary untouched.
        lst.Sort(SortMember);
        return lst;
    }
    /// <summary>
    /// Orders the local player first, then online before offline, then lower nPosition, higher
    /// nLevel, higher nAllDonate, lower nLoginTime and finally lower nUserID. For example, two
    /// online members at equal position with levels 30 and 25 put the 30 first.
    /// </summary>
    int SortMember(CCorpsMemberUnitData d1,CCorpsMemberUnitData d2)
    {
        if (d1.nUserID == CData.playerInfo.nAccountID && d2.nUserID != CData.playerInfo.nAccountID)
        {
            return -1;
        }
        else if (d1.nUserID != CData.playerInfo.nAccountID && d2.nUserID == CData.playerInfo.nAccountID)
        {
            return 1;
        }
        if (!d1.isOffline && d2.isOffline)
        {
            return -1;
        }
        else if (d1.isOffline && !d2.isOffline)
        {
            return 1;
        }
        if (d1.nPosition > d2.nPosition)
        {
            return 1;
        }
        else if(d1.nPosition < d2.nPosition)
        {
            return -1;
        }
        if (d1.nLevel > d2.nLevel)
        {
            return -1;
        }
        else if (d1.nLevel < d2.nLevel)
        {
            return 1;
        }
        if (d1.nAllDonate > d2.nAllDonate)
        {
            return -1;
        }
        else if (d1.nAllDonate < d2.nAllDonate)
        {
            return 1;
        }
        if (d1.nLoginTime > d2.nLoginTime)
        {
            return 1;
        }
        else if (d1.nLoginTime < d2.nLoginTime)
        {
            return -1;
        }
        // User ids are unique dictionary keys, so this last step gives distinct members a fixed
        // order even though List.Sort is unstable.
        if (d1.nUserID < d2.nUserID)
        {
            return -1;
        }
        else if (d1.nUserID > d2.nUserID)
        {
            return 1;
        }
        return 0;
    }
    public int GetOnlineAmount()
    {
        int nAmount = 0;
        foreach (var one in members)
        {
            if (!one.Value.isOffline)
            {
                nAmount += 1;
            }
        }
        return nAmount;
    }
}
