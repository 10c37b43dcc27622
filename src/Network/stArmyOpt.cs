// 兵种信息
using UnityEngine;

namespace Network
{
    /// <summary>
    /// Pairs a byte operation code with a single int of data. TYPE numbers the codes from 0 to 2.
    /// </summary>
    public class stArmyOpt
    {
        public byte ucActType;	// 操作类型 
        public int nData;

        public enum TYPE
        {
            ACT_ARMY_ACTIVE = 0,	// 开启兵种,返回消息SCPKG_ARTIFACT_ACTIVE
            ACT_ARMY_UPGRADE = 1,	// 兵种升级，返回消息SCPKG_ARMY_INFO_OPT
            ACT_ARMY_SCIENCE = 2,   // 兵种科研，返回消息SCPKG_ARMY_INFO_OPT
        }
    }
}
