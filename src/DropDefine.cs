/// <summary>
/// Where a drop source (CItemDropSubUnitConfig nDropType / nDropParam) jumps: the nDropType numbers
/// Utils.JumpPanel checks the function unlocks of and CUIManager.JumpPanel opens the panel for, as
/// the code passes them (1 lottery, 3 activities, 6 city functions, 7 shops, 201 role preview,
/// 203 ranks, 205 other player, 206 corps, 210 from function 1020 ...).
/// </summary>
public enum DROP_UI_TYPE
{
    DROP_UI_TYPE_LOTTERY = 1,
    DROP_UI_TYPE_LOTTERY_WEAPON = 2,
    DROP_UI_TYPE_ACTIVE = 3,
    DROP_UI_TYPE_COMMON_DUPLICATE = 4,
    DROP_UI_TYPE_ELITE_DUPLICATE = 5,
    DROP_UI_TYPE_SOCIAL = 6,
    DROP_UI_TYPE_SHOP = 7,
    DROP_UI_TYPE_RECHARGE = 8,
    DROP_UI_TYPE_ROLE_VIEW = 9,
    DROP_UI_TYPE_EQUIP_UPGRADE = 10,
    DROP_UI_TYPE_GEM = 11,
    DROP_UI_TYPE_BUY = 12,
    DROP_UI_TYPE_WEEKDAY_TASK = 13,
    // Utils.JumpPanel and the drop check treat 17 like 4 and 18 like 5.
    DROP_UI_TYPE_COMMON_DUPLICATE2 = 17,
    DROP_UI_TYPE_ELITE_DUPLICATE2 = 18,
    DROP_UI_TYPE_PREVIEW_ROLE = 201,
    DROP_UI_TYPE_PEERAGE = 202,
    DROP_UI_TYPE_RANK = 203,
    DROP_UI_TYPE_BAG = 204,
    DROP_UI_TYPE_OTHER_PLAYER_MAIN = 205,
    DROP_UI_TYPE_CORP = 206,
    DROP_UI_TYPE_EQUIP_PREVIEW = 207,
    DROP_UI_TYPE_FORMATION = 208,
    DROP_UI_TYPE_WORLDMONSTER = 210,
}

/// <summary>
/// nDropParam of DROP_UI_TYPE_ACTIVE (the activity screens; 5 .. 10 are written as numbers).
/// </summary>
public enum DROP_ACTIVE_TYPE
{
    DROP_ACTIVE_TYPE_ACTIVE = 1,
    DROP_ACTIVE_TYPE_ARENA = 2,
    DROP_ACTIVE_TYPE_WEEK_BOSS = 3,
    DROP_ACTIVE_TYPE_SOLO_BOSS = 4,
}

/// <summary>
/// nDropParam of DROP_UI_TYPE_SOCIAL, in order from 0 (11 and 12 are written as numbers; the
/// world boss rumour passes 8, the mystery shop 9).
/// </summary>
public enum DROP_SOCIAL_TYPE
{
    DROP_SOCIAL_TYPE_MAIN = 0,
    DROP_SOCIAL_TYPE_BAG = 1,
    DROP_SOCIAL_TYPE_SHOP = 2,
    DROP_SOCIAL_TYPE_DAILY_TASK = 3,
    DROP_SOCIAL_TYPE_WEEKLY_TASK = 4,
    DROP_SOCIAL_TYPE_DAILY_TRAIN = 5,
    DROP_SOCIAL_TYPE_RUMOUR = 6,
    DROP_SOCIAL_TYPE_BOSS_SIGNUP = 7,
    DROP_SOCIAL_TYPE_BOSS_BATTLE = 8,
    DROP_SOCIAL_TYPE_DROP = 9,
    DROP_SOCIAL_TYPE_PAGODA = 10,
}

/// <summary>
/// nDropParam of DROP_UI_TYPE_SHOP (6 .. 11, the merit shop, are written as numbers): arena 1
/// (ArenaMainPanel), equipment 4 (LotteryEquipPanel), expedition 5 (RedCloudMountainPanel), the
/// general exchange 14 (LotteryGeneralPanel); 13 needs the mystery shop's unlock (1007), 12 needs
/// none.
/// </summary>
public enum DROP_SHOP_TYPE
{
    DROP_SHOP_TYPE_ARENA = 1,
    DROP_SHOP_TYPE_PEERAGE = 2,
    DROP_SHOP_TYPE_CORP = 3,
    DROP_SHOP_TYPE_EQUIP = 4,
    DROP_SHOP_TYPE_EXPEDITION = 5,
    DROP_SHOP_TYPE_NORMAL = 12,
    DROP_SHOP_TYPE_MYSTERIOUS = 13,
    DROP_SHOP_TYPE_GENERAL = 14,
    DROP_SHOP_TYPE_REPAIR = 15,
    DROP_SHOP_TYPE_MILTSTR = 16,
}

/// <summary>
/// nDropParam of DROP_UI_TYPE_RECHARGE, in order from 0.
/// </summary>
public enum DROP_RECHARGE_TYPE
{
    DROP_RECHARGE_TYPE_PAY = 0,
    DROP_RECHARGE_TYPE_JUMP = 1,
    DROP_RECHARGE_TYPE_FIRST = 2,
    DROP_RECHARGE_TYPE_BATCH_LOGIN = 3,
    DROP_RECHARGE_TYPE_SIGN = 4,
    DROP_RECHARGE_TYPE_DAILY_CHARGE = 5,
    DROP_RECHARGE_TYPE_TOTAL_BATCH_LOGIN = 6,
}

/// <summary>
/// nDropParam of DROP_UI_TYPE_BUY, in order from 1 like the other lists of screens.
/// </summary>
public enum DROP_BUY_TYPE
{
    DROP_BUY_TYPE_STRENGTH = 1,
    DROP_BUY_TYPE_PRACTICE = 2,
    DROP_BUY_TYPE_MONET = 3,
}
