/*
 * Holds one prize entry's type, condition, star and end flag, plus a list of CAwardPrizeDataSub
 * that starts empty.
 */
using System.Collections.Generic;

public class CAwardPrizeData
{
    public byte ucType;
    public int nCondition;
    public int nStar;
    public byte ucEndFlag;
    public List<CAwardPrizeDataSub> lstAwardPrize = new List<CAwardPrizeDataSub>();

    public CAwardPrizeData()
    {
      
    }
}
