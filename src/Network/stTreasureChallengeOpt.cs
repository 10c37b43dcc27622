/*
 * Declares two data holders. In stTreasureChallengeOpt, the byte ucType selects one of the TYPE
 * operations, and the generic fields nData1 to nData6 take their meaning from that operation.
 * stTreasureOpt pairs a chart level with a list of stTreasureSub entries that starts empty.
 */
using System.Collections.Generic;

namespace Network
{
    public class stTreasureChallengeOpt
    {
        public enum TYPE
        {
            TYPE_QUERY_TREASURE_CHALLENGE_DUPLICATE = 0,			//玩家查询夺宝副本信息
            TYPE_ENTER_TREASURE_CHALLENGE_DUPLICATE = 1,			//玩家进入夺宝副本
            TYPE_RESET_TREASURE_CHALLENGE_DUPLICATE = 2,		//玩家主动重置副本
            TYPE_QUERY_TREASURE_CHALLENGE_SCORE = 3,			//玩家积分查询
            TYPE_BUY_TREASURE_CHALLENGE_TIMES = 4,				//玩家购买挑战次数
            TYPE_AWARD_TREASURE_CHALLENGE = 5,					//玩家挑战结果
            TYPE_BUY_TREASURE_CHALLENGE_RESET_TIMES = 6,		//玩家购买重置次数
            TYPE_BUY_TREASURE_CHALLENGE_BUFF = 7,				//玩家购买BUFF
            TYPE_TREASURE_AUTO = 8,						    //扫荡
            TYPE_TREASURE_RESET_LIFE = 9,						//怪物补血
        };
        //----------------------------------------------------------------------------------------------------//
        public byte ucType;

        public int nDuplicateID;

        public int nData1; //扩展字段  一般 存 duplicatID
        public int nData2;
        public int nData3;
        public int nData4;

        public int nData5;
        public int nData6;

        /// <summary>
        /// Has no initializer, so it is null until a long array is assigned.
        /// </summary>
        public long[] nGenerals;
    }
    //----------------------------------------------------------------------------------------------------//
    //==========================================================================================================//
    public class stTreasureOpt
    {
    	public int ntreasureChartLev;	//神兵图鉴等级
    	public List<stTreasureSub> m_treasureList = new List<stTreasureSub>();
    };
}
