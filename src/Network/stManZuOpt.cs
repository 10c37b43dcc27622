/*
 * Holds a siege operation: a one-byte type, reset and buy counts, a byte amount, a list of
 * stManZuOptSub entries, two duplicate IDs and a fixed five-slot int array.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 军事攻城操作请求
    // </sumary>  
    public class stManZuOpt
    {
        public stManZuOpt()
        {
        }

        /// <summary>
        /// Starts at 1, so TYPE_FIGHT_RESET_STEP is 6 and 0 matches no member.
        /// </summary>
        public enum TYPE
        {
            TYPE_QUERY_MAN_ZU_STEP = 1,         // 查询当前进度
            TYPE_QUERY_GENERALS_LEFT_LIFE,      // 查询当前由城市加围攻将领的剩余生命
            TYPE_FIGHT_MAN_ZU,                  // 攻城
            TYPE_FIGHT_AUTO_BATTLE,             // 自动战斗
            TYPE_FIGHT_BUY_TIMES,               // 购买城市攻打成功次数
            TYPE_FIGHT_RESET_STEP,              // 重置军事攻城关卡
        };

        public byte ucType;
        public int nResetTimes;
        public int nBuyTimes;
        public byte ucAmount;
        
          public System.Collections.Generic.List<Network.stManZuOptSub> roleList = new System.Collections.Generic.List <Network.stManZuOptSub>();
         

        public int nDuplicateID;
        public int nHighestDuplicateID; //军事攻城当前的最高等级
          /// <summary>
          /// Allocated with length 5 on construction and zero-filled, so only indexes 0 to 4 are
          /// valid.
          /// </summary>
          public int[] nCurDuplicateID = new int[5];
    }
}
