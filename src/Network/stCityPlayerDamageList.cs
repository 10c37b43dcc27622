/*
 * Holds a list of per-player city damage entries and a byte end flag, whose values FLAG gives as 0
 * and 1.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCityPlayerDamageList
    {
        // 终止标识
        public enum FLAG
        {
            FLAG_MSG_NOT_END    = 0,
            FLAG_MSG_END        = 1,
        }

        public byte ucEndFlag;
        public List<stCityPlayerDamageListSub> subList = new List<stCityPlayerDamageListSub>();
    }
}
