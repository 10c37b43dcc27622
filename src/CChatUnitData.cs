/*
 * Plain data record for one chat message: channel, sender and receiver account ids, the sender's
 * display values, send time, a read flag and the text. The three strings start empty rather than
 * null.
 */
using System;


//----------------------------------
// GameLogic
//----------------------------------
public class CChatUnitData  
{
    public byte ucChannel;
    public long nSendAccountID;
    public long nRecvAccountID;
    public int nFace;
    public int nNoticeType;
    public int nServiceFlag;
    public int nLev;
    public int nVip;
    public int nBroadCastTwist;
    public int nChatTwist;
    public int nShowLine;
    public DateTime dtTime;
    public bool isHaveRead;
    public string strPlayerName = string.Empty;
    public string strCorpsName = string.Empty;
    public string strChatWords = string.Empty;
}
