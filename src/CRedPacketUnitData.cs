/*
 * State of a red packet: ID, expiry, total amount, number of shares and shares taken, config ID,
 * tag and sender name.
 */
using System.Security.Cryptography;

public class CRedPacketUnitData
{
    public long n64ID;
    public int nDeadTimestamp; //红包过期时间
    public int nEMoney; // 红包总额度
    public byte ucMultiply; //分成份数
    public byte ucSplit; //已经分了的份数
    public byte ucRedDictID;		//red_packet表ID

    public byte ucTag = 0;
    public string strRoleName = string.Empty;      //发红包的玩家的名字
}
