/*
 * Loads per-type placement data for role display from a CSV, keyed by nType, and turns its stored
 * integers into Unity vectors. Each of the four vector getters looks up the row through
 * GetRoleVisualPosByType and scales three integer columns by 0.001, so the table stores
 * thousandths. An unknown type yields Vector3.zero from every getter, including scale. The nested
 * enum lists type numbers that the int-keyed lookups accept once cast.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleVisualPosConfig : SingletonConfig<CRoleVisualPosConfig>, IConfigLoader
{
    public enum ROLE_AVATAR_SINGLE_TYPE {
        ROLE_AVATAR_SINGLE_TYPE_NONE = 0,
        ROLE_AVATAR_SINGLE_TYPE_SINGLE = 1, // 数值，单怪
        ROLE_AVATAR_SINGLE_TYPE_SINGLE_BOSS = 2, // 数值，单怪boss
        ROLE_AVATAR_SINGLE_TYPE_WORLD_BOSS = 3, // 世界boss
        ROLE_AVATAR_SINGLE_TYPE_WORLD_NEWBIE_GUIDE = 4, // 世界指引或者四大专属
        ROLE_AVATAR_SINGLE_TYPE_LUCKYDRAW = 5, // 占星
        ROLE_AVATAR_SINGLE_TYPE_OTHER = 6, // 其他
        ROLE_AVATAR_SINGLE_TYPE_ARMY = 7, // 军队
        ROLE_AVATAR_SINGLE_TYPE_FIRSTPAY = 8, // 首充
        ROLE_AVATAR_SINGLE_TYPE_CONTINUELOGIN = 9, // 每日签到&年兽大作战
        ROLE_AVATAR_SINGLE_TYPE_NEWBIEGUIDE = 10, // 新手指引&公会
        ROLE_AVATAR_SINGLE_TYPE_MILITRAY_DUPLICATE_BOSS = 11, // 重制军团副本boss展示页面
        ROLE_AVATAR_SINGLE_TYPE_MYSTERY_SHOP = 12,            // 神秘商人
        ROLE_AVATAR_SINGLE_TYPE_CITY_GUARD = 13, //城门守将
        ROLE_AVATAR_SINGLE_TYPE_CHANGE_GENERAL_SKIN = 14, //信物精灵
        ROLE_AVATAR_SINGLE_TYPE_ARTIFACT = 15,//人物展示    神将界面
        ROLE_AVATAR_SINGLE_TYPE_APPEARANCE = 16,//皮肤展示界面
        ROLE_AVATAR_SINGLE_TYPE_ACCUMULATIONPAY = 17,//累积消费
        ROLE_AVATAR_SINGLE_TYPE_CORP_RES_BOSS = 18,//公会资源战boss头像展示
        ROLE_AVATAR_SINGLE_TYPE_GENERAL_MAP_AVATER = 19,//情定三国地图界面npc形象
        
        /// <summary>
        /// Values from here on are spaced by hundreds (101, 201, 301, 321, 341, 501) and stay apart
        /// from the 0 to 19 range above.
        /// </summary>
        ROLE_AVATAR_SINGLE_TYPE_MOUNT = 101, // 坐骑编号
        ROLE_AVATAR_SINGLE_TYPE_ROLE_WEAPON = 201, // 武器编号
        ROLE_AVATAR_SINGLE_TYPE_ROLE_STANCE = 301, // 战斗姿态
        ROLE_AVATAR_SINGLE_TYPE_ROLE_TEAM_STANCE = 321, // 部分战斗姿态
        ROLE_AVATAR_SINGLE_TYPE_ROLE_ALLOW_STANCE = 341, // 允许的战斗姿态
        ROLE_AVATAR_SINGLE_TYPE_ROLE_BOTTOM_FIRST_LOAD = 501,    // 基础部件优先加载阶段（包含基础模型）
    }
    public string strFileName = "role_visual_pos.csv";
    Dictionary<int, CRoleVisualPosUnitConfig> mapConfig = new Dictionary<int, CRoleVisualPosUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
		SingletonConfig<CRoleVisualPosConfig>.LoadConfigData(strFileName);
    }
    
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvFile = new CSVFileHelper();
        bool bRet = csvFile.open(buf);
        if (bRet == false)
            return;
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in csvFile.mapData)
        {
            CRoleVisualPosUnitConfig unit = new CRoleVisualPosUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CRoleVisualPosUnitConfig unit)
    {
        // The key is nType, not a row ID, so if two rows share a type only the later one is kept.
        if (mapConfig.ContainsKey(unit.nType))
            mapConfig[unit.nType] = unit;
        else
            mapConfig.Add(unit.nType, unit);
    }

    /// <summary>
    /// 根据类型拿该配置
    /// </summary>
    /// <param name="nType"></param>
    /// <returns></returns>
    public CRoleVisualPosUnitConfig GetRoleVisualPosByType(int nType)
    {
        if (mapConfig.ContainsKey(nType))
            return mapConfig[nType];
        return null;
    }

    /// <summary>
    /// 根据类型拿人物位置信息
    /// </summary>
    /// <param name="nType"></param>
    /// <returns></returns>
    public Vector3 GetRoleVisualPosRolePosByType(int nType)
    {
        CRoleVisualPosUnitConfig roleVisualPos = GetRoleVisualPosByType(nType);

        if (roleVisualPos != null)
        {
            // Positions are stored in thousandths: nPosX 1500, nPosY -250 and nPosZ 0 give (1.5,
            // -0.25, 0).
            return new Vector3(roleVisualPos.nPosX * 0.001f, roleVisualPos.nPosY * 0.001f, roleVisualPos.nPosZ * 0.001f);
        }

        // A missing type places the role at the origin rather than signalling an error.
        return Vector3.zero;
    }

    /// <summary>
    /// 根据类型拿人物旋转信息
    /// </summary>
    /// <param name="nType"></param>
    /// <returns></returns>
    public Vector3 GetRoleVisualPosRoleRotateByType(int nType)
    {
        CRoleVisualPosUnitConfig roleVisualRotate = GetRoleVisualPosByType(nType);

        if (roleVisualRotate != null)
        {
            // Rotation uses the same thousandths scale, so 90000 in nRotateY becomes 90 on the Y
            // component.
            return new Vector3(roleVisualRotate.nRotateX * 0.001f, roleVisualRotate.nRotateY * 0.001f, roleVisualRotate.nRotateZ * 0.001f);
        }

        return Vector3.zero;
    }

    /// <summary>
    /// 根据类型拿相机旋转信息
    /// </summary>
    /// <param name="nType"></param>
    /// <returns></returns>
    public Vector3 GetRoleVisualPosRoleCameraAnglesByType(int nType)
    {
        CRoleVisualPosUnitConfig roleVisualRotate = GetRoleVisualPosByType(nType);

        if (roleVisualRotate != null)
        {
            // Camera angles come from their own three columns and are scaled by 0.001 like the
            // others.
            return new Vector3(roleVisualRotate.nCameraAnglesX * 0.001f, roleVisualRotate.nCameraAnglesY * 0.001f, roleVisualRotate.nCameraAnglesZ * 0.001f);
        }

        return Vector3.zero;
    }

    /// <summary>
    /// 根据类型拿人物缩放信息
    /// </summary>
    /// <param name="nType"></param>
    /// <returns></returns>
    public Vector3 GetRoleVisualPosRoleScaleByType(int nType)
    {
        CRoleVisualPosUnitConfig roleVisualRotate = GetRoleVisualPosByType(nType);

        if (roleVisualRotate != null)
        {
            // Scale columns also use thousandths, so 1000 means 1.0. A missing type returns
            // Vector3.zero, which as a scale has no size at all.
            return new Vector3(roleVisualRotate.nScaleX * 0.001f, roleVisualRotate.nScaleY * 0.001f, roleVisualRotate.nScaleZ * 0.001f);
        }

        return Vector3.zero;
    }
}
