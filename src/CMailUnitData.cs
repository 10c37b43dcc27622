/// <summary>
/// Plain field record for one mail: currency amounts, arena score, five item type and amount pairs,
/// send, receive and remaining read times, sender, title, content text, an icon item type and a
/// content flag.
/// </summary>
public class CMailUnitData
{
    public long nID;

    public int nMoney;

    public int nEMoney;

    public int nArenaScore;

    public int nItem1;

    public int nItemAmount1;

    public int nItem2;

    public int nItemAmount2;

    public int nItem3;

    public int nItemAmount3;

    public int nItem4;

    public int nItemAmount4;

    public int nItem5;

    public int nItemAmount5;

    public int nSendTime;

    public int nRecvTime;

    public int nReadRemainTime;

    public string strSendName;

    public string strTitle;

    public string strContent;

    public int nIconItemTypeID;

    public bool isGetContent;

    public CMailUnitData()
    {
    }
}
