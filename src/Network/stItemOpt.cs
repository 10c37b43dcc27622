/*
 * Holds one item operation: a one-byte act type, a 64-bit generals ID, a 64-bit item ID and a
 * 64-bit extra value; TYPE lists request codes beside their failure codes.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 物品操作请求
    // </sumary>  
    public class stItemOpt
    {
        public stItemOpt()
        {
        }

        /// <summary>
        /// Counting starts at 1: ACT_ITEM_UPGRADE_STAR is 1, its failure code is 2, ACT_ITEM_USE is
        /// 9 and ACT_ITEM_BREAK_THROUGH_AUTO_BUY is 18, so inserting a member mid-list shifts every
        /// later code.
        /// </summary>
        public enum TYPE
        {
            ACT_ITEM_UPGRADE_STAR = 1,      // 物品升星
            ACT_ITEM_UPGRADE_STAR_FAIL,     // 物品升星失败
            ACT_ITEM_STRENGTHEN,            // 物品升级
            ACT_ITEM_STRENGTHEN_FAIL,       // 物品升级失败
            ACT_ITEM_STRENGTHEN_TOP,        // 物品强化到顶级
            ACT_ITEM_STRENGTHEN_ONE_KEY,    // 物品一键强化到指定级数
            ACT_ITEM_UPGRADE_QUALITY,       // 物品升品
            ACT_ITEM_UPGRADE_QUALITY_FAIL,  // 物品升品失败
            ACT_ITEM_USE,                   // 使用
            ACT_ITEM_SELL,                  // 出售
            ACT_ITEM_DISCARD,               // 丢弃
            ACT_ITEM_DOWN_STAR,             // 物品降星
            ACT_ITEM_MEANING_UPGRADE,       // 意义升级
            ACT_ITEM_TREASURE_ACTIVE,       // 宝物激活
            ACT_ITEM_EQUIP,                 // 进阶装备
            ACT_ITEM_UNEQUIP,               // 下进阶
            ACT_ITEM_BREAK_THROUGH,         //武将升级所需的材料--丹药
            ACT_ITEM_BREAK_THROUGH_AUTO_BUY,//武将升级所需材料--丹药自动购买
        };

        public byte ucActType;

        public long nGeneralsID;

        public long nItemID;

        public long nItemData;
    }
}
