/// <summary>
/// Named sound assets for the game: CSoundEffectDefine holds the two asset-bundle path patterns and
/// the effect names, and CSoundMusicDefine holds music track names. Each name is a bare file name
/// that fills the {0} of a path pattern.
/// </summary>
public class CSoundEffectDefine
{
    /// <summary>
    /// For example, "city" gives Sound/Music/city.assetbundle. CSoundManager builds both paths from
    /// its own identical literals, so editing these two constants alone does not change where
    /// sounds load from.
    /// </summary>
    public const string STR_MUSIC_FILE_PATH = "Sound/Music/{0}.assetbundle";
    public const string STR_EFFECT_FILE_PATH = "Sound/Effect/{0}.assetbundle";

    /// <summary>
    /// Same value as SOUND_EFFECT_ACTIVE_MEANING, so both names play one clip.
    /// </summary>
    public const string SOUND_EFFECT_FUN_OPEN = "active_meaning";
    public const string SOUND_EFFECT_SHOW_AWARD_PANEL = "award_item";
    public const string SOUND_EFFECT_DUPLICATE_STAR = "duplicate_star";
    public const string SOUND_EFFECT_LUCK_DRAW_EQUIPMENT = "award_equipment";
    public const string SOUND_EFFECT_GET_EQUIPMENT_NORMAL = "get_equipment_normal"; 
    public const string SOUND_EFFECT_GET_EQUIPMENT_RARE   = "get_equipment_rare";
    public const string SOUND_EFFECT_LUCK_DRAW_ROLE  = "award_hero";
    public const string SOUND_EFFECT_GET_ROLE_NORMAL = "get_hero_normal"; 
    public const string SOUND_EFFECT_GET_ROLE_RARE   = "get_hero_rare"; 
    public const string SOUND_EFFECT_GET_ITEM = "award_money"; 
    public const string SOUND_EFFECT_CHOOSE_ROLE = "choose_hero"; 
    public const string SOUND_EFFECT_USE_ITEM = "common_user_item"; 
    public const string SOUND_EFFECT_ACTIVE_MEANING = "active_meaning";
    public const string SOUND_EFFECT_UPGRADE_MEANING = "upgrade_meaning"; 
    public const string SOUND_EFFECT_UPGRADE_SUCCESS = "common_upgrade"; 
    public const string SOUND_EFFECT_BATTLE_WIN = "battle_win"; 
    public const string SOUND_EFFECT_BATTLE_LOST = "battle_lost"; 
    public const string SOUND_EFFECT_LEVEL_UP = "user_lvlup"; 
    public const string SOUND_EFFECT_DROP_MONEY = "drop_money"; 
    public const string SOUND_EFFECT_DROP_ITEM = "drop_item"; 
    public const string SOUND_EFFECT_DUPLICATE_LIST = "duplicate_list"; 
    public const string SOUND_EFFECT_CITY_CLICK = "world_building";
    public const string SOUND_EFFECT_MAIN_MENU_CLICK = "main_menu_btn";
    public const string SOUND_EFFECT_PAGE_CLICK = "commerce_click_tab";
    public const string SOUND_EFFECT_MENU_CLICK = "common_click_tab";
    public const string SOUND_EFFECT_OK_CLICK = "common_click";
    public const string SOUND_EFFECT_CANCEL_CLICK = "common_close";
    public const string SOUND_EFFECT_SWEEP = "fast_duplicate";
    public const string SOUND_EFFECT_BATTLE = "common_battle"; 
    public const string SOUND_EFFECT_WARRING = "common_sound_effect";
}

/// <summary>
/// Music track names in the form CSoundManager.PlayMusic takes, which loads
/// Sound/Music/&lt;name&gt;.assetbundle.
/// </summary>
public class CSoundMusicDefine
{
    public const string STR_SOUND_MUSIC_LOGIN = "main_theme_2";
    public const string STR_SOUND_MUSIC_GAME_ACTIVE = "challenge";
    public const string STR_SOUND_MUSIC_CITY_MAIN = "city";
    public const string STR_SOUND_MUSIC_DUPLICATE_NORMAL = "duplicate_normal";
    public const string STR_SOUND_MUSIC_DUPLICATE_ESSENCE = "duplicate_rare";
}
