/*
 * Pairs a byte count with a list of stFunUsersSub entries; ucAmount is a separate field and is not
 * derived from the list's Count.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 当前玩家功能解锁
    // </sumary>  
    public class stFunUsers
    {
        public stFunUsers()
        {
        }
        public byte ucAmount;

        public System.Collections.Generic.List< Network.stFunUsersSub > subList = new System.Collections.Generic.List <Network.stFunUsersSub>();
    }
}
