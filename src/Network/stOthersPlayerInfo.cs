/*
 * Describes another player: show type, account ID, level, exp, face, force, arena rank, VIP,
 * title, gold heart, corps name, an end-flag byte and a list of stRankListSub entries that starts
 * empty.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 其他玩家个人信息
    // </sumary>  
    public class stOthersPlayerInfo
    {
        public stOthersPlayerInfo()
        {
        }

        // 是否结束
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,       // 协议未结束
            FLAG_MSG_END = 1,           // 协议结束
        };

        // 显示类型
        public enum TYPE
        {
            TYPE_NORMAL     = 1, // 普通
            /// <summary>
            /// TYPE_SIMPLE is 3 and no member is 2, so a show type of 2 matches no member.
            /// </summary>
            TYPE_SIMPLE     = 3,
        };

        public byte ucShowType;
        public long n64AccountID;
        public int nLev;
        public int nExp;
        public int nFace;
        public int nMultiForce;
        public int nArenaRank;
        public int nVIP;
        public int nTitle;
        public int nGoldHeart;
        public string strCorpsName;
        public byte ucEndFlag;
        
          public System.Collections.Generic.List<Network.stRankListSub> othersGeneralsList = new System.Collections.Generic.List <Network.stRankListSub>();
    }
}
