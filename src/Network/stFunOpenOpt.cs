/*
 * Holds a function-open operation: a one-byte act type, with TYPE codes 0 and 1, and a list of
 * integer entries that starts empty on each new instance.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 功能开启操作
    // </sumary>  
    public class stFunOpenOpt
    {
        public stFunOpenOpt()
        {
        }

        public enum TYPE
        {
            ACT_FUN_OPEN_QUERY = 0,         // 功能开启请求
            ACT_FUN_OPEN_SYNC = 1,          // 功能开启同步
        };

        public byte ucActType;
        public System.Collections.Generic.List< int > fun_open_list = new System.Collections.Generic.List <int>();
    }
}
