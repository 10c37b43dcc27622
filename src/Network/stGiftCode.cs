/*
 * Holds a gift code exchange: a one-byte act type whose ACT_TYPE codes run 0 to 2, the code string
 * and one integer of act data.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 获取礼品码请求
    // </sumary>  
    public class stGiftCode
    {
        public stGiftCode()
        {
        }

        public enum ACT_TYPE
        {
            ACT_GIFT_CODE_AWARD = 0,    // 领取礼品码
            ACT_GIFT_CODE_AWARD_SUCCESS = 1,// 领取礼品码成功
            ACT_GIFT_CODE_AWARD_FAIL = 2,//领取礼品码失败
        };

        public byte ucActType;
        public string strGiftCode;

        public int nActData;
    }
}
