/*
 * Holds a mail operation as a one-byte act type, with TYPE codes 0 to 4, and one 64-bit value,
 * nDataAddition.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 邮件操作请求
    // </sumary>  
    public class stMailOpt
    {
        public stMailOpt()
        {
        }

        public enum TYPE
        {
            ACT_MAIL_LIST_QUERY = 0,    // 查询列表
            ACT_MAIL_QUERY,             // 查询
            ACT_MAIL_EXTRACT,           // 提取
            ACT_MAIL_DEL,               // 删除
            ACT_MAIL_ONE_KEY,           // 一键领取
        };

        public byte ucActType;
        public long nDataAddition;
    }
}
