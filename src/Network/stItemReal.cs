/*
 * Holds an equipment refine request: a one-byte action plus two 64-bit and two 32-bit values;
 * TYPE, MODEL and INHERIT_TYPE each number their codes from 0.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 装备洗练操作请求
    // </sumary>  
    public class stItemReal
    {
        public stItemReal()
        {
        }

        public enum TYPE
        {
            /// <summary>
            /// ACT_REFINE is 0, so ACT_CONFIRM is 1 and ACT_INHERIT is 2.
            /// </summary>
            ACT_REFINE = 0x00,          // 洗练
            ACT_CONFIRM,                // 洗练确认
            ACT_INHERIT,                // 继承
        };

        public enum MODEL
        {
            MODEL_ITEM = 0,             // 消耗道具洗炼
            MODEL_EMONEY,               // 消耗元宝洗炼
        };

        public enum INHERIT_TYPE
        {
            TYPE_TIMES = 0x00,          // 按次数继承
            TYPE_ALL,                   // 直接继承
        };

        public byte ucAction;
        public long n64Data;
        public int nData;
        public int nData2;
        public long n64Data2;
    }
}
