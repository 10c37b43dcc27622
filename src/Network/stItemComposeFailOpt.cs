/*
 * Reports an item compose outcome as a one-byte action type plus a list of stItemComposeFailSub
 * entries that starts empty with each instance; TYPE names the outcome codes.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 装备合成失败操作
    // </sumary>  
    public class stItemComposeFailOpt
    {
        public stItemComposeFailOpt()
        {
        }

        /// <summary>
        /// Numbering starts at 1 with the first member, so ACT_TYPE_COMPOSE_FAIL is 4,
        /// ACT_TYPE_COMPOSE_SUCC is 6 and ACT_TYPE_GENERALS_ORIGINAL_ITEM_BACK is 11; 0 matches no
        /// member.
        /// </summary>
        public enum TYPE
        {
            // 宝物合成成功
            ACT_TYPE_TREASURE_COMPOSE_SUCC = 0x01,

            // 宝物合成失败
            ACT_TYPE_TREASURE_COMPOSE_FAIL,

            // 宝物消融成功
            ACT_TYPE_TREASURE_DISAMBLE_SUCC,

            // 合成失败
            ACT_TYPE_COMPOSE_FAIL,

            // 出售
            ACT_TYPE_COMPOSE_SELL,

            // 合成成功
            ACT_TYPE_COMPOSE_SUCC,

            // 碎片合成成功
            ACT_TYPE_ITEM_FRAGMENT_SUCC,

            // 合成五行套装失败
            ACT_TYPE_SUIT_FAIL,

            // 合成五行套装成功
            ACT_TYPE_SUIT_SUCC,

            //武将回退
            ACT_TYPE_GENERALS_ORIGINAL_BACK,

            //物品退回
            ACT_TYPE_GENERALS_ORIGINAL_ITEM_BACK,

            };

        public byte ucActionType;
        
        //合成失败的类型
        
          public System.Collections.Generic.List<Network.stItemComposeFailSub> listComposeFail = new System.Collections.Generic.List <Network.stItemComposeFailSub>();
    }
}
