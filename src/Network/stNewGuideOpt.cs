/*
 * Holds a new-player guide exchange: a one-byte action type, two action integers, an integer guide
 * flag and a name string.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 新手引导请求
    // </sumary>  
    public class stNewGuideOpt
    {
        public stNewGuideOpt()
        {
        }

        public enum TYPE
        {
            ACT_NEW_GUIDE_QUERY = 0x00,                                 // 查询
            ACT_NEW_GUIDE_GENERALS_RECRUIT_NAME = 0x01,                 // 领取武将并起名
            /// <summary>
            /// Value 3 is set explicitly and 2 is skipped, so the next three members are 4, 5 and 6
            /// and no member has the value 2.
            /// </summary>
            ACT_NEW_GUIDE_CHOOSE_NAME_FAIL_NAMELENGTHLIMIT = 0x03,      // 领取武将并取名失败，名字长度限制
            ACT_NEW_GUIDE_CHOOSE_NAME_FAIL_NAMEILLEGAL,                 // 领取武将并取名失败，名字不合法
            ACT_NEW_GUIDE_CHOOSE_NAME_FAIL_NAMEIREPEAT,                 // 领取武将并取名失败，名字重复
            ACT_NEW_GUIDE_OVER_DUPLICATE,                               // 新手引导关卡结束
        };

        public byte ucActionType;
        public int nActionData1;
        public int nActionData2;
        public int nNewGuideFlag;

        public string strName;
    }
}
