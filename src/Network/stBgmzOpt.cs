/*
 * Holds an operation with a byte type code from TYPE (values 1 to 5), one data int, three
 * duplicate IDs and a list of long values.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class stBgmzOpt
    {
        // 操作类型
        public enum TYPE
        {
            TYPE_QUERY_IS_ALREADY_JOIN		= 1,		// 主界面查询是否已经加入副本
            TYPE_FIGHT_BGMZ					= 2,		// 参加副本战斗
            TYPE_NOTIFY_DUPLICATE_ID		= 3,		// 通知加入的副本
            TYPE_BUY_FIGHT_TIMES			= 4,		// 增加活动挑战
            TYPE_AUTO_FIGHT_BGMZ			= 5,		// 开始自动战斗
        }


        public byte ucActType;
        public int nData;
        /// <summary>
        /// The array is created with three slots, each 0 until set.
        /// </summary>
        public int[] nCanFightDuplicateID = new int[3];
        public List<long> lstDataList = new List<long>();
    }
}
