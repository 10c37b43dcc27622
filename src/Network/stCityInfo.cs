/*
 * Holds city entries for one TYPE operation (list query, update or single-city query), along with
 * a byte end flag and a byte count.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCityInfo
    {
        // 终止标识
        public enum FLAG
        {
            FLAG_MSG_NOT_END    = 0,
            FLAG_MSG_END        = 1,
        }

        public enum TYPE
        {
            TYPE_QUERY_CITY_LIST    = 0,
            TYPE_UPDATE             = 1,
            TYPE_QUERY_SINGLE_CITY  = 2,
        }

        public byte ucType;
        public byte ucFlag;
        /// <summary>
        /// ucAmount is capped at 255 and is set separately from cityList.
        /// </summary>
        public byte ucAmount;
        public List<stCityInfoSub> cityList = new List<stCityInfoSub>();
    }
}
