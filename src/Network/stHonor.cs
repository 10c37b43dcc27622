/*
 * Holds an honor operation: a one-byte action type, 1 or 2 per TYPE, and six integers, nData to
 * nData6, with no further structure shown.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 荣誉操作
    // </sumary>  
    public class stHonor
    {
        public stHonor()
        {
        }

        public enum TYPE
        {
            ACT_EXCHANGE    = 1,        // 兑换
            ACT_QUERY       = 2,    // 查询
        };
        public byte ucActionType;
        public int nData;
        public int nData2;
        public int nData3;
        public int nData4;
        public int nData5; 
        public int nData6;  
        

    }
}
