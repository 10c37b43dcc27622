/*
 * Holds a request as a one-byte type, 1 or 2 per TYPE, and two integers, nData1 and nData2.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 武勋操作请求
    // </sumary>  
    public class stGongXun
    {
        public stGongXun()
        {
        }

        public enum TYPE
        {
            TYPE_QUERY_GONG_XUN = 1,             // 查询武勋
            TYPE_DRAW_TITLE_EFFECT = 2,          // 领取爵位
        };

        public byte ucType;
        public int nData1;
        public int nData2;
    }
}
