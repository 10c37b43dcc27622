/*
 * Loads the stage configuration table and pushes its values into static tuning fields.
 * LoaderConfig hands the file name to LoadConfigData. LoaderSuccess parses the returned bytes with
 * CSVFileHelper, builds one unit per row and passes each to AppendConfigData, which stores it by
 * nType and at once calls UpdateValues. UpdateValues chooses fields by the row's nType and writes
 * nData1 to nData5 into statics on CStageDefine, CUIManager, CGameApp, CResManager and
 * CSoundManager, mostly scaling thousandths to floats. Only after every row is applied are the
 * four managers' InitAssetsLoadLimit methods called. GetConfigUnit gives read access to the stored
 * rows.
 */
using System.Collections.Generic;

public class CStageConfigConfig : SingletonConfig<CStageConfigConfig>, IConfigLoader
{
    /// <summary>
    /// Name passed to LoadConfigData by LoaderConfig; inside LoaderSuccess the parameter of the
    /// same name shadows this field.
    /// </summary>
    public string strFileName = "stage_config.csv";
    /// <summary>
    /// Rows keyed by nType, so at most one row per type is kept; emptied and refilled on each
    /// successful parse.
    /// </summary>
    Dictionary<int, CStageConfigUnitConfig> mapConfig = new Dictionary<int, CStageConfigUnitConfig>();
    #region mothed
    public CStageConfigConfig()
    {
    }

    /// <summary>
    /// Returns true unconditionally for this table.
    /// </summary>
    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    /// <summary>
    /// LoaderSuccess is what fills the map and the static fields; until it runs they keep their
    /// earlier values.
    /// </summary>
    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper helper = new CSVFileHelper();
        bool bCheck = helper.open(buf);
        // If the bytes cannot be parsed, return before Clear, so the previously loaded rows and
        // every static value stay as they were and no InitAssetsLoadLimit call is made.
        if (!bCheck)
        {
            return;
        }
        // Clearing the map does not reset the static fields: a type missing from the new file
        // leaves its fields at whatever an earlier load or their defaults set.
        mapConfig.Clear();
        // Rows are applied in the order mapData enumerates them; when two rows share an nType, the
        // one applied last wins both in the map and in the static fields.
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in helper.mapData)
        {
            CStageConfigUnitConfig unitData = new CStageConfigUnitConfig();
            unitData.Init(item.Value);
            AppendConfigData(unitData);
        }
        //初始化加载配置值
        CGameApp.singleton.InitAssetsLoadLimit();
        // These manager calls come after the loop, so they run only once every row, including the
        // cache and unload limits of types 24 to 29, has been written.
        CUIManager.singleton.InitAssetsLoadLimit();
        CResManager.singleton.InitAssetsLoadLimit();
        CSoundManager.singleton.InitAssetsLoadLimit();
    }

    public void Init()
    {
    }

    /// <summary>
    /// Stores the unit under its nType, replacing any earlier row of that type, then applies it at
    /// once, so the statics change row by row during LoaderSuccess rather than after the whole file
    /// is read.
    /// </summary>
    void AppendConfigData(CStageConfigUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nType))
        {
            mapConfig[unit.nType] = unit;
        }
        else
        {
            mapConfig.Add(unit.nType, unit);
        }

        UpdateValues(unit);
    }

    /// <summary>
    /// Returns the row stored for nType, or null when the last successful parse had no row of that
    /// type or nothing has loaded yet.
    /// </summary>
    public CStageConfigUnitConfig GetConfigUnit(int nType)
    {
        if (mapConfig.ContainsKey(nType))
        {
            return mapConfig[nType];
        }
        return null;
    }
    /// <summary>
    /// Same lookup as GetConfigUnit, returning null for an absent type.
    /// </summary>
    private CStageConfigUnitConfig GetConfigUnitByType(int nType)
    {
        if (mapConfig.ContainsKey(nType))
        {
            return mapConfig[nType];
        }
        return null;
    }

    /// <summary>
    /// Writes one row's values into static fields chosen by nType. Most values are stored in the
    /// table as integers in thousandths and multiplied by 0.001f, so nData1 = 1500 becomes 1.5f.
    /// Fields copied raw, negated, divided by 255 or clamped are noted at their case; data columns
    /// a case does not read are ignored.
    /// </summary>
    void UpdateValues(CStageConfigUnitConfig unit)
    {
        switch (unit.nType)
        {
            case 1:
                {
                    CStageDefine.COMBO_LIMIT_TIME = unit.nData1 * 0.001f;
                    CStageDefine.DEFAULT_NORMAL_ATTACK_INTERVAL = unit.nData2 * 0.001f;
                    CStageDefine.RESCUE_LIGHT_EFFECT_TIME = unit.nData3 * 0.001f;
                    CStageDefine.WORLD_CITY_CHECK_DISTANCE = unit.nData4 * 0.001f;
        			CStageDefine.FIGHT_BUDOKAI_CAMERA_ANIMATION_TIME = unit.nData5 * 0.001f;
                }break;
            case 2:
                {
                    CStageDefine.AI_UPDATE_LIMIT_TIME = unit.nData1 * 0.001f;
                    CStageDefine.ATTENDANT_AI_UPDATE_LIMIT_TIME = unit.nData2 * 0.001f;
                    CStageDefine.FIGHT_END_DELAY_TIME = unit.nData3 * 0.001f;
                    CStageDefine.ROLE_DEAD_OPEAR_DELAY_TIME = unit.nData4 * 0.001f;
                    CStageDefine.ROLE_ACT_TIME_INTERVAL_LIMIT = unit.nData5 * 0.001f;
                }break;
            case 3:
                {
                    // Type 3 reads only two columns; nData3 to nData5 are ignored.
                    CStageDefine.FIGHT_TEAMMATE_OVER_LAP_DISTANCE_LIMIT = unit.nData1 * 0.001f;
                    CStageDefine.FIGHT_TEAMMATE_ATTENDANT_OVER_LAP_DISTANCE_LIMIT = unit.nData2 * 0.001f;
                }break;
            case 4:
                {
                    CStageDefine.OVER_LAP_LOCK_UPDATE_TIME = unit.nData1 * 0.001f;
                    CStageDefine.ATTENDANT_OVER_LAP_LOCK_UPDATE_TIME = unit.nData2 * 0.001f;
                    // A count copied without scaling, unlike the other four values of this type.
                    CStageDefine.OVER_LAP_FORCE_MOVE_TIMES = unit.nData3;
                    CStageDefine.MULTIPLE_WHEEL_WAR_ROUND_WAIT_TIME = unit.nData4 * 0.001f;
                    CStageDefine.FIGHT_ROLE_TIME_DATA_INTERVAL = unit.nData5 * 0.001f;
                }break;
            case 5:
                {
                    CStageDefine.OVER_LAP_MOVE_DISTANCE = unit.nData1 * 0.001f;
                    CStageDefine.ATTENDANT_OVER_LAP_MOVE_DISTANCE = unit.nData2 * 0.001f;
                }break;
            case 6:
                {
                    CStageDefine.INIT_SAMPLE_POSITION_DISTANCE = unit.nData1 * 0.001f;
                    CStageDefine.ROLE_STOP_DISTANCE_LIMIT = unit.nData2 * 0.001f;
                    CStageDefine.SELF_ATTACK_TARGET_NULL_DISTANCE_LIMIT = unit.nData3 * 0.001f;
                    CStageDefine.TEAMMATE_NEAR_TO_STAND_DISTANCE_LIMIT = unit.nData4 * 0.001f;
                    // Scaled then cast to int, which truncates toward zero: 2500 gives 2.5f and
                    // then 2.
                    CStageDefine.DRAG_MOVE_LIMIT_DISTANCE = (int)(unit.nData5 * 0.001f);
                }break;
            case 7:
                {
                    CStageDefine.ROLE_SPRINTNAV_SPEED = unit.nData1 * 0.001f;
                    CStageDefine.ROLE_MOVE_DAMAGE_SPEED = unit.nData2 * 0.001f;
                    CStageDefine.ROLE_REPEATEDLY_SPRINTING_SPEED = unit.nData3 * 0.001f;
                    CStageDefine.ROLE_TEAMMATE_FAR_MOVE_SPEED_SCALE = unit.nData4 * 0.001f;
                    CStageDefine.ROLE_TEAMMATE_FAR_DISTANCE_LIMIT = unit.nData5 * 0.001f;
                }break;
            case 8:
                {
                    CStageDefine.DEAD_BEGIN_DOWN_DELAY_TIME = unit.nData1 * 0.001f;
                    CStageDefine.DEAD_BEGIN_DONW_FLYING_DELAY_TIME = unit.nData2 * 0.001f;
                    CStageDefine.DEAD_DOWN_TIME = unit.nData3 * 0.001f;
                    CStageDefine.ROLE_FLASH_TIME = unit.nData4 * 0.001f;
                    CStageDefine.DEFEND_CREATE_ENEMY_DELAY_TIME = unit.nData5 * 0.001f;
                }break;
            case 9:
                {
                    // Negated after scaling: nData1 = 2000 gives -2.0f, so a positive table value
                    // yields a negative result.
                    CStageDefine.HIT_FLY_POS_Y = -1 * unit.nData1 * 0.001f;
                    CStageDefine.FIGHT_OVER_TIME_SCALE = unit.nData2 * 0.001f;
                    CStageDefine.FIGHT_ROLE_ATTENDANT_SCALE = unit.nData3 * 0.001f;
                    CStageDefine.ROLE_RIGIDBODY_MASS = unit.nData4 * 0.001f;
                    CStageDefine.ROLE_RIGIDBODY_DRAG = unit.nData5 * 0.001f;
                }break;
            case 10:
                {
                    CStageDefine.ROLE_ROUND_SIZE = unit.nData1 * 0.001f;
                    CStageDefine.ATTENDANT_ROLE_ROUND_SIZE = unit.nData2 * 0.001f;
                    CStageDefine.ENEMY_SELECT_ROUND_SIZE = unit.nData3 * 0.001f;
                    CStageDefine.ROLE_SHADOW_ROUND_SIZE = unit.nData4 * 0.001f;
        			// Copied as a raw integer, not scaled.
        			CStageDefine.ROLE_ZTEST_SHADER_FLAG = unit.nData5;
                }break;
            case 11:
                {
                    CStageDefine.FIGHT_JUMP_DISTANCE_LIMIT = unit.nData1 * 0.001f;
                    CStageDefine.FIGHT_PULL_ROLE_DISTANCE_LIMIT = unit.nData2 * 0.001f;
                    CStageDefine.SKILL_MOVE_TARGET_UP_POS = unit.nData3 * 0.001f;
                    CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR = unit.nData4 * 0.001f;
                    CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR_ALPHA = unit.nData5 * 0.001f;
                }break;
            case 12:
                {
                    CStageDefine.SOCIAL_CAMERA_DISTANCE = unit.nData1 * 0.001f;
                    CStageDefine.SOCIAL_CAMERA_VIEW_ANGLE = unit.nData2 * 0.001f;
                    CStageDefine.SOCIAL_CAMERA_VIWE_ROTATE = unit.nData3 * 0.001f;
                    CStageDefine.SOCIAL_CAMERA_FIELD_OF_VIEW = unit.nData4 * 0.001f;
                }break;
            case 13:
                {
                    CStageDefine.PREVENT_ACCELERATE_SCALE = unit.nData1 * 0.001f;
                    // Copied unscaled, unlike its neighbours.
                    CStageDefine.PREVENT_ACCELERATE_WARNING_TIMES = unit.nData2;
        			CStageDefine.SOCIAL_ROLE_OBJECT_LOOK_AT_DISTANCE_LIMIT = unit.nData3 * 0.001f;
        			CStageDefine.SOCIAL_TASK_POSTION_RANDOM_DISTANCE = unit.nData4 * 0.001f;
        			CStageDefine.SOCIAL_FAMILY_TOWER_RANDOM_DISTANCE = unit.nData5 * 0.001f;
                }break;
            case 14:
                {
                    // Colour channels are stored as 0 to 255 and divided by 255f: 255 gives 1.0
                    // and 128 about 0.502. FIGHT_BOSS_ANGER_POWER below is copied unscaled.
                    CStageDefine.FIGHT_BOSS_ANGER_COLOR_R = unit.nData1 / 255f;
                    CStageDefine.FIGHT_BOSS_ANGER_COLOR_G = unit.nData2 / 255f;
                    CStageDefine.FIGHT_BOSS_ANGER_COLOR_B = unit.nData3 / 255f;
                    CStageDefine.FIGHT_BOSS_ANGER_COLOR_A = unit.nData4 / 255f;
                    CStageDefine.FIGHT_BOSS_ANGER_POWER = unit.nData5;
                }break;
            case 15:
                {
                    CStageDefine.ROLE_STAND_CROSS_FACE_TIME = unit.nData1 * 0.001f;
                    CStageDefine.ROLE_RUN_CROSS_FACE_TIME = unit.nData2 * 0.001f;
                    CStageDefine.ROLE_ACT_CROSS_FADE_TIME = unit.nData3 * 0.001f;
                    CStageDefine.ROLE_ACT_RANDOM = unit.nData4 * 0.001f;
                }break;
            case 16:
                {
                    CStageDefine.SHAKE_SCREEN_TIME = unit.nData1 * 0.001f;
                    CStageDefine.OBJECT_ACTION_DISTANCE_LIMIT = unit.nData2 * 0.001f;
                    CStageDefine.SOCIAL_ROLE_ACTION_DISTANCE_LIMIT = unit.nData3 * 0.001f;
                }break;
            case 17:
                {
                    CStageDefine.PARABOLA_UP_DISTANCE = unit.nData1 * 0.001f;
                    CStageDefine.TRAJECTORY_HIT_RADIUS = unit.nData2 * 0.001f;
                    CStageDefine.CALL_ROLE_FOLLOW_DISTANCE_LIMIT = unit.nData3 * 0.001f;
                    CStageDefine.FIGHT_COUNTER_TOTAL_DELAY_TIME = unit.nData4 * 0.001f;
                    CStageDefine.ROLE_FLASH_OPEN_VALUE = unit.nData5 * 0.001f;
                }break;
            case 18:
                {
                    CStageDefine.FIGHT_CAMERA_TWEEN_DISTANCE_LIMIT = unit.nData1 * 0.001f;
                    CStageDefine.FIGHT_CAMERA_TWEEN_DISTANCE_CHAGNE_SCALE = unit.nData2 * 0.001f;
                    CStageDefine.FIGHT_CAMERA_TWEEN_DISTANCE_CHANGE_BACK_SCALE = unit.nData3 * 0.001f;
                    CStageDefine.FIGHT_AMBIT_SKILL_IN_TIME_SCALE = unit.nData4 * 0.001f;
                    CStageDefine.FIGHT_AMBIT_SKILL_OUT_TIME_SCALE = unit.nData5 * 0.001f;
                }break;
            case 19:
                {
                    // Texture size is copied as a raw integer; the other three values of this type
                    // are thousandths.
                    CStageDefine.STAGE_DYNAMIC_SHADOW_TEXTURE_SIZE = unit.nData1;
                    CStageDefine.STAGE_DYNAMIC_SHADOW_ROUND_SIZE = unit.nData2 * 0.001f;
                    CStageDefine.STAGE_DYNAMIC_SHADOW_CAMERA_FIELDOFVIEW = unit.nData3 * 0.001f;
                    CStageDefine.STAGE_DYNAMIC_SHADOW_CAMERA_MOVE_UP = unit.nData4 * 0.001f;
                }break;
            case 20:
                {
                    // All four limits of this type are copied unscaled.
                    CStageDefine.ANDROID_LOW_QUALITY_PROCESSOR_COUNT_LIMIT = unit.nData1;
                    CStageDefine.ANDROID_LOW_QUALITY_MEMORY_SIZE_LIMIT = unit.nData2;
                    CStageDefine.ANDROID_LOW_QUALITY_GRAPHIC_MEMORY_SIZE_LIMIT = unit.nData3;
                    CStageDefine.IOS_LOW_QUALITY_MEMORY_SIZE_LIMIT = unit.nData4;
                }break;
            case 21:
                {
                    CStageDefine.ROLE_COLLIDER_UP_MOVE = unit.nData1 * 0.001f;
                    CStageDefine.ROLE_COLLIDER_SIZE = unit.nData2 * 0.001f;
                    CStageDefine.ROLE_COLLIDER_HIGH = unit.nData3 * 0.001f;
                    // Copied unscaled, unlike the three collider values above it.
                    CStageDefine.FIGHT_REPORT_CHECK_POWER_ZERO = unit.nData4;
                }break;
            case 22:
                {
                    CStageDefine.DEFAULT_TASK_TIME = unit.nData1 * 0.001f;
                    CStageDefine.EVENT_DIALOG_DELAY_DESTROY_TIME = unit.nData2 * 0.001f;
                    CStageDefine.FIGHT_CREATE_ROLE_SELF_DELAY_TIME = unit.nData3 * 0.001f;
                    CStageDefine.FIGHT_CREATE_ROLE_DELAY_TIME = unit.nData4 * 0.001f;
                    CStageDefine.SOCIAL_CREATE_ROLE_DELAY_TIME = unit.nData5 * 0.001f;
                }break;
            case 23:
                {
                    // Frame rates are copied unscaled: 30 stays 30.
                    CStageDefine.FRAME_RATE_NORMAL = unit.nData1;
                    CStageDefine.FRAME_RATE_FIGHT = unit.nData2;
                    CStageDefine.FRAME_RATE_IOS = unit.nData3;
                }break;
            case 24:
                {
                    // Mathf.Max keeps each of these at least 1, so a 0 or negative cell becomes 1;
                    // the same floor applies to every manager limit set in types 24 to 29.
                    CUIManager.UNLOAD_UNUSED_ASSETS_NORMAL = UnityEngine.Mathf.Max(unit.nData1, 1);
                    CUIManager.UNLOAD_UNUSED_ASSETS_HIGH = UnityEngine.Mathf.Max(unit.nData2, 1);
                    // A zero nData5 keeps the current FIRST_LOAD_ROLE_VISUAL_ID instead of
                    // overwriting it, so leaving the cell at 0 preserves the prior value; nData3
                    // and nData4 of this type are not read.
                    CStageDefine.FIRST_LOAD_ROLE_VISUAL_ID = (unit.nData5 == 0) ? CStageDefine.FIRST_LOAD_ROLE_VISUAL_ID :unit.nData5;
                }break;
            case 25:
                {
                    CUIManager.MAX_UIEFFECT_CACHE_AMOUNT_NORMAL = UnityEngine.Mathf.Max(unit.nData1, 1);
                    CUIManager.MAX_UIEFFECT_CACHE_AMOUNT_HIGH = UnityEngine.Mathf.Max(unit.nData2, 1);
                }break;
            case 26:
                {
                    CGameApp.UNLOAD_UNUSED_ASSETS_NORMAL = UnityEngine.Mathf.Max(unit.nData1, 1);
                    CGameApp.UNLOAD_UNUSED_ASSETS_HIGH = UnityEngine.Mathf.Max(unit.nData2, 1);
                }break;
            case 27:
                {
                    CResManager.UNLOAD_UNUSED_ASSETS_NORMAL = UnityEngine.Mathf.Max(unit.nData1, 1);
                    CResManager.UNLOAD_UNUSED_ASSETS_HIGH = UnityEngine.Mathf.Max(unit.nData2, 1);
                    // All five values of this type share the floor of 1.
                    CResManager.MAX_UIRESIFNO_CACHE_AMOUNT_NORMAL = UnityEngine.Mathf.Max(unit.nData3, 1);
                    CResManager.MAX_UIRESIFNO_CACHE_AMOUNT_HIGH = UnityEngine.Mathf.Max(unit.nData4, 1);
                    CResManager.MAX_SAVE_LOAD_TIMES = UnityEngine.Mathf.Max(unit.nData5, 1);
                }break;
            case 28:
                {
                    CSoundManager.UNLOAD_UNUSED_ASSETS_NORMAL = UnityEngine.Mathf.Max(unit.nData1, 1);
                    CSoundManager.UNLOAD_UNUSED_ASSETS_HIGH = UnityEngine.Mathf.Max(unit.nData2, 1);
                }break;
            case 29:
                {
                    CGameApp.UNLOAD_UNUSED_ASSETS_ROLE_NORMAL = UnityEngine.Mathf.Max(unit.nData1, 1);
                    CGameApp.UNLOAD_UNUSED_ASSETS_ROLE_HIGH = UnityEngine.Mathf.Max(unit.nData2, 1);
                }break;
            case 30:
                {
                    CStageDefine.UI_RED_POINT_CHECK_TIME = unit.nData1 * 0.001f;
                    CStageDefine.UI_BOSS_CHECK_LIST_TIME = unit.nData2 * 0.001f;
                    CStageDefine.UI_BOSS_CHECK_LIST_TIME_FAST = unit.nData3 * 0.001f;
                    CStageDefine.UI_BOSS_FAST_LIFE_SCALE = unit.nData4 * 0.001f;
                }break;
            case 31:
                {
                    CStageDefine.STAGE_FAMILY_BOSS_SCALE_X = unit.nData1 * 0.001f;
                    CStageDefine.STAGE_FAMILY_BOSS_SCALE_Y = unit.nData2 * 0.001f;
                    CStageDefine.STAGE_FAMILY_BOSS_SCALE_Z = unit.nData3 * 0.001f;
                }break;
            case 32:
                {
                    CStageDefine.STAGE_FAMILY_RES_BOSS_SCALE_X = unit.nData1 * 0.001f;
                    CStageDefine.STAGE_FAMILY_RES_BOSS_SCALE_Y = unit.nData2 * 0.001f;
                    CStageDefine.STAGE_FAMILY_RES_BOSS_SCALE_Z = unit.nData3 * 0.001f;
                }break;
            case 33:
                {
                    CStageDefine.STAGE_WORLD_BOSS_SCALE_X = unit.nData1 * 0.001f;
                    CStageDefine.STAGE_WORLD_BOSS_SCALE_Y = unit.nData2 * 0.001f;
                    CStageDefine.STAGE_WORLD_BOSS_SCALE_Z = unit.nData3 * 0.001f;
                }break;
            // Unknown types are still kept in mapConfig and reachable through GetConfigUnit, but
            // set no static field.
            default:
                break;
        }
    }
    #endregion
}
