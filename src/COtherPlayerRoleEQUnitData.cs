/// <summary>
/// One equipment record of another player's role, filled field by field in
/// COtherPlayerInfoUnitData.UpdateOtherPlayerRoleData; its two checks repeat CItemUnitData's
/// page-type rules against the item type config.
/// </summary>
public class COtherPlayerRoleEQUnitData
{
    public long nItemID;

    public long nSaverID;

    public int nItemTypeID;

    public int nAmount;

    public int nPosition;

    public int nStrengthLev;

    public int nStar;

    public int nQuality;

    public int nBreachLev;

    public int nRefineCnt;

    public int nRefineAttribType_1;

    public int nRefineAttribValue_1;

    public int nRefineAttribType_2;

    public int nRefineAttribValue_2;

    public int nRefineAttribType_3;

    public int nRefineAttribValue_3;

    public int nRefineAttribType_4;

    public int nRefineAttribValue_4;

    public int nRefineAttribType_5;

    public int nRefineAttribValue_5;

    public COtherPlayerRoleEQUnitData()
    {
    }

    /// <summary>
    /// Page type 1 counts as equipment; false when the type has no config.
    /// </summary>
    public bool IsEquipment()
    {
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        return cfg != null && cfg.nPageType == 1;
    }

    /// <summary>
    /// Page types 17 and 18 count as treasure; false when the type has no config.
    /// </summary>
    public bool IsTreasure()
    {
        CItemTypeUnitConfig cfg = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);
        return cfg != null && (cfg.nPageType == 17 || cfg.nPageType == 18);
    }
}
