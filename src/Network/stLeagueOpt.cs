/*
 * Defines the data shapes for league exchanges. stLeagueOpt carries an operation code with one
 * 64-bit and one 32-bit value, and the other classes hold base info, rival lists, battle results,
 * history rows and rival generals. Each numbered set in stLeagueRivals (_1, _2, _3) has the same
 * six fields as one LeagueRival. None of the types has behavior; all fields are public.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 军团
    // </sumary>  
    public class stLeagueOpt
    {
        public stLeagueOpt()
        {
        }

        /// <summary>
        /// ACT_ESTABLISH_RESPONSE is 0, and the rest count on in order to ACT_BUY_FIGHT_TIMES at 7.
        /// </summary>
        public enum TYPE
        {
            ACT_ESTABLISH_RESPONSE = 0x00,  // 应答-布置阵容
            ACT_ESTABLISH_QUERY,    // 查询-我的阵容
            ACT_SRIVALS_QUERY,      // 查询-对手列表
            ACT_MATCH_RIVAL,        // 匹配对手
            ACT_BATTLE_START,       // 开始战斗
            ACT_QUERY_HISTORY,      // 查询-历史排名
            ACT_QUERY_BASE_INFO,    // 查询-基本信息
            ACT_BUY_FIGHT_TIMES,    // 购买战斗次数
        };

        public byte ucOperateType;
        public long lData;
        public int nData;
    }
    
    public class LeagueBaseInfo
    {
        public int nRank;
        public int nScore;
        public byte ucGroup;
    }
    
    /// <summary>
    /// The three rivals are spread over suffixed fields rather than a list, so a fourth rival would
    /// need six new fields.
    /// </summary>
    public class stLeagueRivals
	{
		public long n64UserID_1;
		public long n64UserID_2;
		public long n64UserID_3;
		public string strUserName_1;
		public string strUserName_2;
		public string strUserName_3;
		public int nForce_1;
		public int nForce_2;
		public int nForce_3;
		public int nScore_1;
		public int nScore_2;
		public int nScore_3;
		public int nGeneralType_1;
		public int nGeneralType_2;
		public int nGeneralType_3;
		public int nVIP_1;
		public int nVIP_2;
		public int nVIP_3;
	}
    
    public class LeagueRival
    {
        public long n64UserID;
        public string strUserName;
        public int nForce;
        public int nScore;
        public int nGeneralType;
        public int nVIP;
    }
     
    /// <summary>
    /// The attacker and the defender each keep three general types, an old score and a score, and
    /// ucRes_1 to ucRes_3 give one byte per numbered slot.
    /// </summary>
    public class stLeagueBattleResult
    {
        public long n64UserID;
        public string strUserName;
        public int nAtkGeneralType_1;
        public int nAtkGeneralType_2;
        public int nAtkGeneralType_3;
        public int nDefGeneralType_1;
        public int nDefGeneralType_2;
        public int nDefGeneralType_3;
        public int nAtkOldScore;
        public int nDefOldScore;
        public int nAtkScore;
        public int nDefScore;
        public byte ucRes_1;
        public byte ucRes_2;
        public byte ucRes_3;
    }
    
    public class stLeagueHistory
    {
        public byte ucRole;
        public byte ucRes;
        public int nScore;
        public int nTimestamp;
        public long lRivalID;
        public int nRivalForce;
        public int nRivalBestGeneralTypeID;
        public byte ucRivalGroup;
        public string strRivalName;
        public byte ucVip;
    }
    
    public class RivalGenerals
    {
        public int nRoleType;
        public int nRoleRank;
        public int nRoleQuality;
	} 
}
