/*
 * Describes another player's general: a 64-bit ID, type, level, exp, force, rank, army type and
 * skin, an end-flag byte whose FLAG codes are 0 and 1, and a list of stOthersGeneralsInfoSub
 * entries that starts empty.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 其他玩家的将领信息
    // </sumary>  
    public class stOthersGeneralsInfo
    {
        public stOthersGeneralsInfo()
        {
        }

        // 是否结束
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,       // 协议未结束
            FLAG_MSG_END = 1,           // 协议结束
        };

        public long n64GeneralsID;
        public int nGeneralsTypeID;
        public int nLev;
        public int nExp;
        public int nForce;
        public int nRank;
        public int nArmyType;
        public int nSkinID;
        public byte ucEndFlag;
        
          public System.Collections.Generic.List<Network.stOthersGeneralsInfoSub> othersGeneralsInfoList = new System.Collections.Generic.List <Network.stOthersGeneralsInfoSub>();
    }
}
