/*
 * Holds one duplicate operation request as public fields: a one-byte type code, a duplicate ID, a
 * list of 64-bit generals IDs and three further integers, nData1 to nData3. TYPE enumerates the
 * operation codes, and every one of them fits in the byte field.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 副本操作请求协议
    // </sumary>  
    public class stDuplicateOpt
    {
        public stDuplicateOpt()
        {
        }

        /// <summary>
        /// TYPE has no explicit values, so numbering runs from 0 in declaration order:
        /// TYPE_ENTER_DUPLICATE is 0 and TYPE_EXPEDITION_DUPLICATE_SWEEP is 18, and inserting a
        /// member shifts every later code.
        /// </summary>
        public enum TYPE
        {
            TYPE_ENTER_DUPLICATE,           // 进入副本
            TYPE_BUY_DUPLICATE_TIMES,       // 购买副本剩余进入次数
            TYPE_QUERY_NORMAL_DUPLICATE_STEP, // 查询当前副本进度
            TYPE_QUERY_ESSENSE_DUPLICATE_STEP, // 查询当前精英副本进度
            TYPE_QUERY_DUPLICATE_BUY_TIMES, // 查询当前副本已购买次数
            TYPE_QUERY_DUPLICATE_ENTER_TIMES, //查询当前副本进入次数 
            TYPE_DUPLICATE_AUTO_BATTLE,     // 副本自动战斗
            TYPE_ENTER_MILITRAY_DUPLICATE,  // 进入军事副本
            TYPE_QUERY_MILITRAY_DUPLICATE_STEP, // 查询军事副本当前进度
            TYPE_RESET_MILITRAY_DUPLICATE,  // 重置军事副本
            TYPE_BUY_RESET_MILITRAY_DUPLICATE_TIMES,//购买重置军事副本次数
            TYPE_OPEN_DUPLICATE_TREASURE_BOX,//开启副本宝箱
            TYPE_BUY_ESSENSE_DUPLICATE_TIMES, // 购买精英副本进入次数
            TYPE_QUERY_HIGHEST_RANK_DUPLICATE_STEP,//查询当前历史最高精英副本进度
            TYPE_RANK_DUPLICATE_SWEEP,//精英副本扫荡
            TYPE_RESET_EXPEDITION_PROCESS,//重置远征进度
            TYPE_QUERY_EXPEDITION_DUPLICATE_STEP,//查询当前远征副本进度
            TYPE_QUERY_TITLE_DUPLICATE_STEP,//查询当前称号副本进度
            TYPE_EXPEDITION_DUPLICATE_SWEEP,//远征副本扫荡
        };

        public byte ucType;
        public int nDuplicateID;
        /// <summary>
        /// Created empty with each instance, so it is non-null on a fresh object and callers can
        /// add IDs at once.
        /// </summary>
        public System.Collections.Generic.List< long > n64GeneralsID = new System.Collections.Generic.List <long>();
        public int nData1;
        public int nData2;
        public int nData3;
    }
}
