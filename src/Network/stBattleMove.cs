/*
 * Records a general's move in a battle: the map, the X and Y position, and a short direction.
 */
using UnityEngine;

namespace Network
{
    public class stBattleMove
    {
	    public long nGeneralsID;
        public int nBattleID;
        public int nMapID;
        public int nPosX;
        public int nPosY;
        public short usDirection;
    }
}
