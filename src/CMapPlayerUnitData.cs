/*
 * Plain record of one player on a map: position, direction, status, generals type and skin, VIP
 * and user level, title, corps id, mount, and name strings.
 */
using Network;
public class CMapPlayerUnitData
{
    public long nPlayerID;

    public int nPosX;

    public int nPosY;

    public int nPosZ;

    public short usDirection;

    public byte ucStatus;

    public int nGeneralsTypeID;

    public int nGeneralsSkinID;

    public int nVipLev;

    public int nUserLev;

    public int nTitle;

    public long nCorpsID;

    public int nMountID;

    public string strPlayerName;

    public string strCorpName;

    public CMapPlayerUnitData()
    {
    }
}
