/*
 * Holds a peerage operation: a one-byte type, three integers and a list of stPeerageSub entries
 * that starts empty.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 爵位
    // </sumary>  
    public class stPeerage
    {
        public stPeerage()
        {
        }

        //操作类型
        public enum TYPE
        {
            /// <summary>
            /// This member is set to 1, so the following members are 2 to 5, ending with
            /// TYPE_ACTIVE_TITLE_RIGHT at 5.
            /// </summary>
            TYPE_QUERY_GONG_XUN = 0x01,              // 查询武勋
            TYPE_DRAW_TITLE_EFFECT,             // 领取爵位
            TYPE_NOTIFY_CAN_UPGRADE_TITLE,       // 通知爵位可领取升级
            TYPE_UPGRADE_TITLE,                 // 升级爵位
            TYPE_ACTIVE_TITLE_RIGHT,            // 激活爵位特权


        };
        public byte ucType;
        public int nData1;
        public int nData2;
        public int nData3;
                 
          public System.Collections.Generic.List<Network.stPeerageSub> subList = new System.Collections.Generic.List <Network.stPeerageSub>();
    }
}
