/*
 * Holds total and remaining emoney and split counts, plus a list of split entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class CRedPacketSplitData
{
    public int nTotalEmoney;
    public int nRemainEmoney;
    public byte ucTotalSplit;
    public byte ucRemainSplit;

    public List<CRedPacketSplitUnitData> lstSplit = new List<CRedPacketSplitUnitData>();
}
