/// <summary>
/// One claim from a red packet: the claimer's name and the currency amount they received.
/// </summary>
public class CRedPacketSplitUnitData
{
    public string strName; //领取红包玩家的名字
    public int nEmoney; // 领取红包的人获取到的元宝数目
}
