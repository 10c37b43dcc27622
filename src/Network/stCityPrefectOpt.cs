/*
 * Describes a city prefect operation: a byte TYPE code from 1 to 3, two int data slots, a byte
 * count and a list of generals.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCityPrefectOpt
    {
        public enum TYPE
        {
            TYPE_BUY_LIFE                   = 1,
            TYPE_DRAW_PREFECT_PRIZE         = 2,
            TYPE_QUERY_GENERALS_LEFT_LIFE   = 3,
        }

        public byte ucType;
        public int nData1;
        public int nData2;
        /// <summary>
        /// This is a byte, so it holds at most 255, and it is not tied to lstGenerals.Count.
        /// </summary>
        public byte ucAmount;
        public List<stCityPrefectSub> lstGenerals = new List<stCityPrefectSub>();
    }
}
