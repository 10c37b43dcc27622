/*
 * Wraps a dictionary of int keys to int values that starts empty. ACTIVITY_TYPE defines one code,
 * 1.
 */
using System.Collections.Generic;

namespace Network
{
    public class stActivityTimeOpt
    {
        //活动类型
        public enum ACTIVITY_TYPE
        {
            ACT_TYPE_LOTTERY_EQUIP = 1,
        }

        public Dictionary<int, int> dicActivityTimeSub = new Dictionary<int, int>();
    }
}
