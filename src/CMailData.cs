/*
 * Keeps a client-side map of mail keyed by mail id and sends mail operation requests to the
 * server. Header entries enter through AppendMailData, and AppendMailDetailData later fills body
 * and attachment fields into an entry that already exists. The send methods only queue network
 * messages and leave the map alone, except the one-key gift request, which empties it at once.
 */
using System;
using Network;
using UnityEngine;
using System.Collections.Generic;

public class CMailData : Singleton<CMailData>
{ 
    Dictionary<System.Int64, CMailUnitData> mapMail = new Dictionary<long, CMailUnitData>();

    public CMailData()
    {
    }

    public void Clear()
    {
        mapMail.Clear();
    }

    public bool IsNewMail()
    {
        // Returns true as soon as any stored value is non-null; AppendMailData never stores null,
        // so in practice this means the map is not empty.
        foreach (System.Collections.Generic.KeyValuePair<long, CMailUnitData> pv in mapMail)
        {
            if (pv.Value != null)
            {
                return true;
            }
        }
        return false;
    }

    public void QueryMailList()
    {
        CMsgMailOpt msg = new CMsgMailOpt();
        msg.Create(0, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QueryOneMail(long mail_id)
    {
        CMsgMailOpt msg = new CMsgMailOpt();
        msg.Create(1, mail_id);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void QueryGetOneMail(long mail_id)
    {
        CMsgMailOpt msg = new CMsgMailOpt();
        msg.Create(2, mail_id);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void GetAllMailGiftByOneKey()
    {
        CMsgMailOpt msg = new CMsgMailOpt();
        msg.Create(4, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);

        // The map is emptied right after the request is sent, without waiting for any reply.
        mapMail.Clear();
    }

    public void AppendMailData(stMailListSub stSub)
    {
        CMailUnitData Temp = new CMailUnitData();
        Temp.nID            = stSub.nID;
        Temp.nSendTime      = stSub.nSendTime;
        Temp.nRecvTime      = stSub.nRecvTime;
        Temp.nIconItemTypeID = stSub.nMailIconItemTypeID;
        Temp.strSendName    = stSub.strSendName;
        Temp.strTitle       = stSub.strTitle;
        // A repeat id replaces the whole stored object, so detail fields filled earlier by
        // AppendMailDetailData, including isGetContent, are lost for that mail.
        if (mapMail.ContainsKey(Temp.nID))
        {
            mapMail[Temp.nID] = Temp;
        }
        else
        {
            mapMail.Add(Temp.nID, Temp);
        }
    }

    public void AppendMailDetailData(stMailInfo info)
    {
        if (info == null) return;

        // Detail for an id not already in the map is dropped. A found entry is updated in place,
        // so any caller still holding that object sees the new values.
        CMailUnitData Temp = GetMailByID(info.nID);
        if (Temp != null)
        {
            Temp.nID            = info.nID;
            Temp.nMoney         = info.nMoney;
            Temp.nEMoney        = info.nEMoney;
            Temp.nArenaScore    = info.nArenaScore;
            Temp.nItem1         = info.nItem1;
            Temp.nItemAmount1   = info.nItemAmount1;
            Temp.nItem2         = info.nItem2;
            Temp.nItemAmount2   = info.nItemAmount2;
            Temp.nItem3         = info.nItem3;
            Temp.nItemAmount3   = info.nItemAmount3;
            Temp.nItem4         = info.nItem4;
            Temp.nItemAmount4   = info.nItemAmount4;
            Temp.nItem5         = info.nItem5;
            Temp.nItemAmount5   = info.nItemAmount5;
            Temp.nSendTime      = info.nSendTime;
            Temp.nRecvTime      = info.nRecvTime;
            Temp.strSendName    = info.strSendName;
            Temp.strTitle       = info.strTitle;
            Temp.strContent      = info.strContent;
            Temp.nReadRemainTime = info.nReadRemainTime;
            Temp.isGetContent = true;
        }
    }

    public void DelMailData(long mail_id)
    {
        if (mapMail.ContainsKey(mail_id))
        {
            mapMail.Remove(mail_id);
        }
    }

    public CMailUnitData GetMailByID(System.Int64 mail_id)
    {
        if (mapMail.ContainsKey(mail_id))
        {
            return mapMail[mail_id];
        }
        return null;
    }

    public List<CMailUnitData> GetAllMail()
    {
        // Builds a new list each call, in dictionary enumeration order with no sorting; changing
        // the list does not change the map, though its elements are the stored objects.
        List<CMailUnitData> lstMail = new List<CMailUnitData>();
        foreach (KeyValuePair<long, CMailUnitData> p in mapMail)
        {
            lstMail.Add(p.Value);
        }
        return lstMail;
    }
}
