/*
 * Holds an activity operation: a byte action type whose codes TYPE numbers from 0 to 2, an
 * activity ID, one data value and a draw index.
 */
using UnityEngine;

namespace Network
{
    public class stActiveOpt
    {
        public byte ucActType;
        public int nActiveID;
        public int nData;
        public int nDrawIndex;

        public enum TYPE
        {
            ACT_TYPE_AWARD   = 0,
            ACT_TYPE_BUY_FUND = 1,
            ACT_TYPE_CLICK = 2,
        }
	}
}
