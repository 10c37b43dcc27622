/*
 * Holds phalanx levels for three rows, a byte count and a list of stPhalanxSub nodes that starts
 * empty and is not sized from ucAmount.
 */
using UnityEngine;
/// <summary>
/// 军阵信息
/// </summary> 
public class stPhalanx
{
    public stPhalanx()
    {
    }
   
    public int nRow1Lev;
    public int nRow2Lev;
    public int nRow3Lev;
    
        public byte ucAmount;

    public System.Collections.Generic.List<stPhalanxSub> lstPhalanxNodes = new System.Collections.Generic.List<stPhalanxSub>();
}
