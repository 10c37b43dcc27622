/*
 * Collects arena-loss entries and city-battle notices, copied out of network structures, into two
 * lists that callers read through the getters. The show fields and ids are public slots that these
 * methods never set.
 */
using System.Collections.Generic;
using Network;
using UnityEngine;


public class CLastArenaFailData : Singleton<CLastArenaFailData>
{    
    private List<CLastArenaFailUnitData> lstLastFailData = new List<CLastArenaFailUnitData>();
    /// <summary>
    /// Starts true and turns false on the first AddLastFailData, so Clear does nothing until some
    /// loss entry has been added.
    /// </summary>
    private bool bClear = true;
    public CLastArenaFailUnitData showLastFailData = null;
    public long n64AtkID = 0;

    private List<CCityBattleNotify> lstCityBattleNotifyData = new List<CCityBattleNotify>();
    public CCityBattleNotify showCityBattleNotifyData = null;
    public int nCityID = 0;

    public CLastArenaFailData()
    {

    }

    public void Clear()
    {
        if (bClear == true) return;
        // Only the loss list and its shown entry are reset; the city-battle list,
        // showCityBattleNotifyData, n64AtkID and nCityID keep their values.
        lstLastFailData.Clear();
        showLastFailData = null;
    }

    public void AddLastFailData(stLastArenaFail opt)
    {
        if (opt == null) return;

        CLastArenaFailUnitData Temp = new CLastArenaFailUnitData();
        Temp.n64AtkerID = opt.n64AtkerID;
        Temp.szAtkerName = opt.szAtkerName;
        Temp.nRank = opt.nRank;
        lstLastFailData.Add(Temp);
        bClear = false;
    }

    public List<CLastArenaFailUnitData> GetAllFailsData()
    {
        return lstLastFailData;
    }


    public void AddCityBattleNotifyData(stCityBattleNotify opt)
    {
        if (opt == null) return;

        CCityBattleNotify Temp = new CCityBattleNotify();
        Temp.ucAct      = opt.ucAct;
        Temp.nCityID    = opt.nCityID;
        Temp.szName     = opt.szName;
        Temp.szName2    = opt.szName2;
        lstCityBattleNotifyData.Add(Temp);
    }

    public List<CCityBattleNotify> GetAllCityBattleNotifyData()
    {
        return lstCityBattleNotifyData;
    }
}
