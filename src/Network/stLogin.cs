/*
 * Holds a login exchange as a one-byte type and a 32-bit integer dwPeerIP; TYPE names the login
 * request and its outcome codes.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 登陆游戏请求
    // </sumary>  
    public class stLogin
    {
        public stLogin()
        {
        }

        /// <summary>
        /// Numbering is implicit from 0: TYPE_LOGIN is 0, TYPE_LOGIN_SUCCESS is 6 and
        /// TYPE_LOGIN_FAIL_REGISTER_FULL is 8.
        /// </summary>
        public enum TYPE
        {
            TYPE_LOGIN = 0x00,          // 登陆游戏
            TYPE_LOGIN_FAIL,            // 游戏人数已满

            TYPE_LOGIN_ROLE_NOT_EXIST,  // 角色不存在
            TYPE_LOGIN_PROHIBIT,        // 账号已经停用
            TYPE_LOGIN_WALLOW,          // 防沉迷

            TYPE_LOGIN_EX,              // 服务器人员超限

            TYPE_LOGIN_SUCCESS,         // 登陆成功
            TYPE_LOGIN_FAIL_ONLINE_FULL, //在线人数超出最大值
            TYPE_LOGIN_FAIL_REGISTER_FULL, // 注册人数以满
        };

        public int dwPeerIP;
        public byte ucType;
    }
}
