/*
 * Holds one team duplicate operation as a one-byte type code, one integer nData and one 64-bit ID,
 * with TYPE listing the codes.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 队伍副本操作协议
    // </sumary>  
    public class stDuplicateTeamOpt
    {
        public stDuplicateTeamOpt()
        {
        }

        /// <summary>
        /// Numbering starts at 1, not 0: TYPE_CREATE_TEAM is 1, TYPE_JOIN_TEAM is 2 and
        /// TYPE_BUY_FIGHT_TIMES is 12, so a value of 0 matches no member.
        /// </summary>
        public enum TYPE
        {
            TYPE_CREATE_TEAM = 1,           // 创建队伍
            TYPE_JOIN_TEAM,                 //申请加入队伍
            TYPE_LEAVE_TEAM,                //离开队伍
            TYPE_START_TEAM_BATTLE,         //开始战斗
            TYPE_QUERY_LEFT_TIMES,          //查询队伍剩余次数
            TYPE_INVITATE_FRIEND,           //邀请好友
            TYPE_INVITATE_FRIEND_FAIL,      //邀请好友失败
            TYPE_REFUSE_JOIN_TEAM,          //拒接入队 
            TYPE_MY_JOIN_TEAM_ID,           //我的加入队伍ID
            TYPE_JOIN_TEAM_FAIL_NOT_EXIST,  //加入队伍失败队伍不存在
            TYPE_JOIN_TEAM_FAIL_FULL,       //加入队伍失败人数已满
            TYPE_BUY_FIGHT_TIMES,           //购买剩余队伍副本战斗次数 
        };

        public byte ucType;
        public int nData;
        public long n64ID;
    }
}
