/*
 * Holds phalanx force values for three rows, each with the same three integers: added physical
 * force, added magic force and nRowNIntitate.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 军阵战力属性
    // </sumary>  
    public class stPhalanxForce
    {
        public stPhalanxForce()
        {
        }
       
        public int nRow1AddPhysicalForce;
        public int nRow1AddMagicForce;
        public int nRow1Intitate;

        public int nRow2AddPhysicalForce;
        public int nRow2AddMagicForce;
        public int nRow2Intitate;

        public int nRow3AddPhysicalForce;
        public int nRow3AddMagicForce;
        public int nRow3Intitate;
    }
}
