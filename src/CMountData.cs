/*
 * Tracks the mounts the player owns and a red-dot flag, and sends mount requests. Each incoming
 * stMount passes through UpdateMountInfo, which first lets RedDot decide on the flag and then
 * either appends one mount or replaces the whole list. Clear resets the list, the flag and the
 * first-message state together.
 */
using Network;
using System.Collections.Generic;
using UnityEngine;

public class CMountData :Singleton<CMountData> {
    public bool IsShowRedDot=false;
    private List<CMountUnitData> m_mounInfotLit = new List<CMountUnitData>();
    private bool isFirstQuery = true;
    public void SendMsgToQueryMountInfo() {
        CMsgMountOpt msg = new CMsgMountOpt();
        msg.Create(0,0,1,0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    public void SendMsgToSetMountState(int nMountID, byte ucMountState) {
        CMsgMountOpt msg = new CMsgMountOpt();
        msg.Create(1, nMountID, 1, ucMountState);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }
    public void SendMsgToGetTheMount(int nMountID) {
        CMsgMountOpt msg = new CMsgMountOpt();
        msg.Create(2,nMountID,1,0);
        Singleton<NetworkMgr>.singleton.SendMsg(msg);
    }

    public void UpdateMountInfo(stMount mount) {
        if (mount == null) {
            return;
        }
        // RedDot runs before the list update, so it sees whether an earlier message has already
        // arrived since the last Clear.
        RedDot(mount);
        // Type 2 with at least one entry appends only the first mount. Every other message,
        // including type 2 with an empty list, clears the list and rebuilds it from all entries.
        if (mount.ucActType == 2 && mount.mountList.Count > 0) {
            if (mount.mountList[0] != null) {
                CMountUnitData unitData = new CMountUnitData();
                unitData.nMountID = mount.mountList[0].nMountID;
                unitData.ucMountState = mount.mountList[0].ucMountState;
                m_mounInfotLit.Add(unitData);
            }
        } else {
            m_mounInfotLit.Clear();
            for (int i = 0; i < mount.mountList.Count; i++) {
                CMountUnitData unitData = new CMountUnitData();
                unitData.nMountID = mount.mountList[i].nMountID;
                unitData.ucMountState = mount.mountList[i].ucMountState;
                m_mounInfotLit.Add(unitData);
            }
        }
    }

    /// <summary>
    /// 获取坐骑掌握的list
    /// </summary>
    /// <returns></returns>
    public List<CMountUnitData> GetMountOwnList() {
        // Returns the stored list itself, so a holder sees later appends and clears.
        return m_mounInfotLit;
    }
    
    public void Clear() {
        m_mounInfotLit.Clear();
        IsShowRedDot = false;
        isFirstQuery = true;
    }
    private void RedDot(stMount mount)
    {
        // The first message after construction or Clear never sets the dot, whatever its type.
        // Within this class only Clear sets IsShowRedDot back to false.
        if (!isFirstQuery&&mount.ucActType == 2 )
        {
            IsShowRedDot = true;
            EventDispatcher.GameWorld.DispatchEvent("strMountSetDot");
        }
        isFirstQuery = false;
    }
}
