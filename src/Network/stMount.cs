/*
 * Holds a mount exchange: a one-byte act type, a byte count and a list of stMountSub entries that
 * starts empty and is not sized from ucAmount; STATE and TYPE give explicit codes.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 坐骑状态
    // </sumary>  
    public class stMount
    {
        public stMount()
        {
        }

       //状态
        public enum STATE
		{
			STATE_NOT_MOUNTED 		= 0, // 未装备
			STATE_MOUNTED			= 1, // 已装备
		}

        //操作类型
        public enum TYPE
        {
            ACT_TYPE_QUERY      = 0,    //查询
            ACT_SET_MOUNT_STATE  = 1,   //设置坐骑状态
            ACT_GET_MOUNT        = 2,    //遇到坐骑
        };

        public byte ucActType;
        public byte ucAmount;
       
          public System.Collections.Generic.List<Network.stMountSub> mountList = new System.Collections.Generic.List <Network.stMountSub>();
    }
}
