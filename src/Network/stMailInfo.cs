/*
 * Holds one mail: a 64-bit ID, money, emoney and arena score amounts, five item and amount pairs,
 * three integer times, and the sender, title and content strings.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 邮件信息
    // </sumary>  
    public class stMailInfo
    {
        public stMailInfo()
        {
        }

        public long nID;
        public int nMoney;
        public int nEMoney;
        public int nArenaScore;
        /// <summary>
        /// Attachments use five fixed slot pairs, so nItemN goes with nItemAmountN and a sixth item
        /// would need new fields.
        /// </summary>
        public int nItem1;
        public int nItemAmount1;
        public int nItem2;
        public int nItemAmount2;
        public int nItem3;
        public int nItemAmount3;
        public int nItem4;
        public int nItemAmount4;
        public int nItem5;
        public int nItemAmount5;
        public int nSendTime;
        public int nRecvTime;
        public int nReadRemainTime;
        public string strSendName;
        public string strTitle;
        public string strContent;
        
    }
}
