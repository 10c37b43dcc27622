//军团信息包（军团详情）
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Network
{
    /// <summary>
    /// Holds one corps' details and member list, a byte operation code whose OPERATE values run
    /// from 1 to 4, and a byte end flag.
    /// </summary>
    public class stCorpDetailed
    {
        public enum OPERATE
        {
            OPERATE_QUERY_CORPS_MASTER            = 1,
            OPERATE_QUERY_CORPS_DEPUTY_MASTER        = 2,
            OPERATE_QUERY_CORPS_NORMAL                = 3,
            OPERATE_QUERY_ALL                        = 4,
        }

        // 终止标识
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,
            FLAG_MSG_END = 1,
        }

        // 军团玩家在线状态
        public enum ONLINE_TYPE
        {
            USER_OFF_LINE       = 0,    // 离线
            USER_ON_LINE        = 1,    // 在线
        }

        /// <summary>
        /// This is a byte, so OPERATE members must be cast to byte to store or compare them.
        /// </summary>
        public byte ucOperate;                             // 操作类型 OPERATE
        public long n64CorpsID;							// 军团ID
        public int nFace;								// 军团形象
        public int nLevel;								// 军团等级
        public int nJoinType;							// 军团加入方式：0-公告，1-免申请，2-验证
        public int nNeedForce;							// 军团加入需要的战斗力
        public int nNeedLev;							// 军团加入需要的等级
        public int nRank;								// 军团排名
        public int nExp;								// 军团当前经验
        public int nCornate;							// 军团威望
        public string strCorpsName;
        public string strMasterName;					// 团长名
        public string strNotice;
        /// <summary>
        /// nAmount is an int set separately from members, so it can differ from members.Count if
        /// only one of them is updated.
        /// </summary>
        public int nAmount;								// 成员数量
        /// <summary>
        /// The list starts empty, not null.
        /// </summary>
        public List<stCorpMemberDetail> members = new List<stCorpMemberDetail>();		// 成员列表
        public int nCorpsMapID;							// 正在攻打的地图
        public int nDelateEndTime;						// 删除时间
        public byte ucDelateAllow;                     // 撤销权限

        /// <summary>
        /// Holds a FLAG value, 0 or 1, stored as a byte.
        /// </summary>
        public byte ucEndFlag;
    }
}
