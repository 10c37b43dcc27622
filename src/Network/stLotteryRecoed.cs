/*
 * Pairs a byte count ucCnt with a list of stLotteryRecoedSub records; the list starts empty and is
 * not sized from ucCnt.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 奖品记录
    // </sumary>  
    public class stLotteryRecoed
    {
        public stLotteryRecoed()
        {
        }
        public byte ucCnt;

        public System.Collections.Generic.List< Network.stLotteryRecoedSub > recoedList = new System.Collections.Generic.List <Network.stLotteryRecoedSub>();
    }
}
