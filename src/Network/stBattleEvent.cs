/*
 * Pairs an int event code with a battle ID. TYPE defines only the code 1.
 */
using UnityEngine;

namespace Network
{
    public class stBattleEvent
    {
        // 事件类型
        public enum TYPE
        {
            EVENT_TYPE_INIT_OVER	= 1,	// 初始化完成
        }

	    public int nEventType;
        public int nBattleID;
    }
}
