/*
 * Keeps in-memory registries of loaded assets keyed by an ID or an event name: role models and
 * role textures in separate low- and high-quality lists plus one extra texture list, and mount,
 * object, event and opera-role models, next to single shared shadow and ring objects and two
 * objects loaded lazily from Resources. Each registry follows the same order of calls: Append
 * reserves an entry for a key, Set fills in its asset, Have and Get look it up by linear scan, and
 * Remove drops it. The CheckNull methods prune entries whose asset is still null, and the two
 * clear methods tear registries down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 模型管理器
/// </summary>
public class CModelManager : Singleton<CModelManager>
{
    /// <summary>
    /// Quality selector for the role model and texture methods; only a value equal to HIGH_QUALITY
    /// picks the high lists, so any other number, such as 2 or -1, falls through to the low lists.
    /// </summary>
    public static int LOW_QUALITY = 0;
    /// <summary>
    /// Compared by value on every quality-aware call; since these are assignable static fields,
    /// changing one at run time changes which list later calls pick.
    /// </summary>
    public static int HIGH_QUALITY = 1;

    /// <summary>
    /// Plain slot set and returned as-is by SetRoleShadow and GetRoleShadow; it is null until set,
    /// and neither ClearAll nor ClearModelAndTexture resets it.
    /// </summary>
    private UnityEngine.Object m_roleShadow;                                /// 角色阴影
    /// <summary>
    /// Ring objects for the own role, enemies and attendants; each is overwritten by its setter and
    /// left untouched by both clear methods.
    /// </summary>
    private UnityEngine.Object m_roleRound;                                 /// 角色阴影
    private UnityEngine.Object m_enemyRoleRound;                            /// 敌方角色阴影
    private UnityEngine.Object m_roleAttendantRound;                        /// 伙伴阴影
    /// <summary>
    /// Filled on the first GetStageObstacleModel call and reset to null by ClearAll, so the next
    /// call loads it again.
    /// </summary>
    private UnityEngine.Object m_mapLockObstacleModel;                      /// 地图锁定障碍物模型
    /// <summary>
    /// Filled on the first GetRoleColliderModel call; no method here resets it, so it stays cached
    /// after ClearAll.
    /// </summary>
    private UnityEngine.Object m_roleColliderModel;                         /// 角色碰撞体模型
    private UnityEngine.Texture m_roleLightLineTexture;                     /// 角色光线贴图
    
    /// <summary>
    /// Low-quality role models, at most one entry per modelID because AppendRoleModel rejects
    /// duplicates; calls with HIGH_QUALITY use m_roleHighModelList instead.
    /// </summary>
    private List<CRoleModel> m_roleLowModelList = new List<CRoleModel>();                               /// 添加列表
    private List<CRoleTexture> m_roleLowTextureList = new List<CRoleTexture>();                         /// 贴图列表

    private List<CRoleModel> m_roleHighModelList = new List<CRoleModel>();                              /// 添加列表
    private List<CRoleTexture> m_roleHighTextureList = new List<CRoleTexture>();                        /// 贴图列表
    /// <summary>
    /// Served only by the methods ending in S, which take no quality argument;
    /// CheckNullRoleModelAndTexture and both clear methods handle it together with the four role
    /// lists.
    /// </summary>
    private List<CRoleTexture> m_roleHighTextureSList = new List<CRoleTexture>();                       /// 简易版高配贴图列表

    /// <summary>
    /// These registries have no quality split; entries are unique by key, stay in insertion order
    /// and are found by linear scan, so each lookup grows with the list length.
    /// </summary>
    private List<CMountModel> m_mountModelList = new List<CMountModel>();                               /// 添加列表
    private List<CWeaponModel> m_weaponModelList = new List<CWeaponModel>();                            /// 添加列表
    private List<CObjectModel> m_objectModelList = new List<CObjectModel>();                            /// 添加列表
    private List<CEventModel> m_eventModelList = new List<CEventModel>();                               /// 添加列表
    private List<COperaRoleModel> m_operaRoleModelList = new List<COperaRoleModel>();                   /// 添加列表

    #region RoleModel

    /// <summary>
    /// 添加模型ID
    /// </summary>
    /// <param name="modelID"></param>
    public void AppendRoleModel(int modelID, int quality)
    {
        // Any quality other than HIGH_QUALITY selects the low list; the same two-line pick opens
        // every quality-aware method, so an ID appended under one quality is invisible under the
        // other.
        List<CRoleModel> roleModelList = m_roleLowModelList;
        if (quality == HIGH_QUALITY)
            roleModelList = m_roleHighModelList;

        // A duplicate ID returns early, leaving the existing entry and any model already set on it
        // unchanged.
        for (int i = 0; i < roleModelList.Count; i++)
        {
            if (roleModelList[i].modelID == modelID)
                return;
        }

        // The new entry has no model yet; SetRoleModel with the same ID and quality fills it, and
        // CheckNullRoleModelAndTexture removes it if that never happens.
        CRoleModel roleModel = new CRoleModel();
        roleModel.modelID = modelID;
        roleModelList.Add(roleModel);
    }

    /// <summary>
    /// 设置模型
    /// </summary>
    /// <param name="modelID"></param>
    /// <param name="model"></param>
    public void SetRoleModel(int modelID, UnityEngine.Object model, int quality)
    {
        List<CRoleModel> roleModelList = m_roleLowModelList;
        if (quality == HIGH_QUALITY)
            roleModelList = m_roleHighModelList;

        // Only updates an entry created by AppendRoleModel; an ID that was never appended, or was
        // appended under the other quality, is ignored without any signal.
        for (int i = 0; i < roleModelList.Count; i++)
        {
            if (roleModelList[i].modelID == modelID)
            {
                // Replaces any earlier model; passing null leaves an entry that
                // CheckNullRoleModelAndTexture will later remove.
                roleModelList[i].model = model;
                return;
            }
        }
    }

    /// <summary>
    /// 是否有该模型ID
    /// </summary>
    /// <param name="modelID"></param>
    /// <returns></returns>
    public bool HaveRoleData(int modelID, int quality)
    {
        List<CRoleModel> roleModelList = m_roleLowModelList;
        if (quality == HIGH_QUALITY)
            roleModelList = m_roleHighModelList;

        // Reports whether the ID was appended, not whether its model is loaded, so it is already
        // true between AppendRoleModel and SetRoleModel.
        for (int i = 0; i < roleModelList.Count; i++)
        {
            if (roleModelList[i].modelID == modelID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获得模型
    /// </summary>
    /// <param name="modelID"></param>
    /// <returns></returns>
    public CRoleModel GetRoleModel(int modelID, int quality)
    {
        List<CRoleModel> roleModelList = m_roleLowModelList;
        if (quality == HIGH_QUALITY)
            roleModelList = m_roleHighModelList;

        // Returns the stored entry itself, so changes the caller makes to it are seen by every
        // later lookup; its model may still be null if only appended.
        for (int i = 0; i < roleModelList.Count; i++)
        {
            if (roleModelList[i].modelID == modelID)
            {
                return roleModelList[i];
            }
        }


        // Null when the ID is missing from the chosen quality list, even if the other quality list
        // holds it.
        return null;
    }

    /// <summary>
    /// 删除模型ID
    /// </summary>
    /// <param name="modelID"></param>
    public void RemoveRoleModel(int modelID, int quality)
    {
        List<CRoleModel> roleModelList = m_roleLowModelList;
        if (quality == HIGH_QUALITY)
            roleModelList = m_roleHighModelList;

        // Stops at the first match, which is the only one because Append rejects duplicates; an
        // unknown ID leaves the list unchanged.
        for (int i = 0; i < roleModelList.Count; i++)
        {
            if (roleModelList[i].modelID == modelID)
            {
                // The entry's own Clear is not called here, unlike in ClearAll; the slot is nulled
                // and then removed, so later entries shift down by one.
                roleModelList[i] = null;
                roleModelList.RemoveAt(i);
                return;
            }
        }
    }

    #endregion

    #region RoleTexture

    /// <summary>
    /// 添加纹理ID
    /// </summary>
    /// <param name="textureID"></param>
    public void AppendRoleTexture(int textureID, int quality)
    {
        // Same quality rule as the role models: HIGH_QUALITY picks m_roleHighTextureList and
        // anything else the low list; the S texture list is never chosen here.
        List<CRoleTexture> roleTextureList = m_roleLowTextureList;
        if (quality == HIGH_QUALITY)
            roleTextureList = m_roleHighTextureList;

        // A duplicate texture ID returns early and keeps the existing entry and its texture.
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
                return;
        }

        // The texture stays null until SetRoleTexture is called with the same ID and quality.
        CRoleTexture roleTexture = new CRoleTexture();
        roleTexture.textureID = textureID;
        roleTextureList.Add(roleTexture);
    }

    /// <summary>
    /// 设置纹理
    /// </summary>
    /// <param name="textureID"></param>
    /// <param name="texture"></param>
    public void SetRoleTexture(int textureID, UnityEngine.Texture texture, int quality)
    {
        List<CRoleTexture> roleTextureList = m_roleLowTextureList;
        if (quality == HIGH_QUALITY)
            roleTextureList = m_roleHighTextureList;

        // An ID not appended under this quality is ignored, so Append must come first.
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
            {
                roleTextureList[i].texture = texture;
                return;
            }
        }
    }

    /// <summary>
    /// 是否有该纹理ID
    /// </summary>
    /// <param name="textureID"></param>
    /// <returns></returns>
    public bool HaveRoleTextureData(int textureID, int quality)
    {
        List<CRoleTexture> roleTextureList = m_roleLowTextureList;
        if (quality == HIGH_QUALITY)
            roleTextureList = m_roleHighTextureList;

        // True as soon as the ID is appended, even before any texture is set.
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获得纹理
    /// </summary>
    /// <param name="textureID"></param>
    /// <returns></returns>
    public CRoleTexture GetRoleTexture(int textureID, int quality)
    {
        List<CRoleTexture> roleTextureList = m_roleLowTextureList;
        if (quality == HIGH_QUALITY)
            roleTextureList = m_roleHighTextureList;

        // Returns the entry rather than the texture, and that texture may still be null.
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
            {
                return roleTextureList[i];
            }
        }


        return null;
    }

    /// <summary>
    /// 删除纹理ID
    /// </summary>
    /// <param name="textureID"></param>
    public void RemoveRoleTexture(int textureID, int quality)
    {
        List<CRoleTexture> roleTextureList = m_roleLowTextureList;
        if (quality == HIGH_QUALITY)
            roleTextureList = m_roleHighTextureList;

        // Removes the single matching entry; an unknown ID is a no-op.
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
            {
                roleTextureList[i] = null;
                roleTextureList.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// 添加纹理ID
    /// </summary>
    /// <param name="textureID"></param>
    public void AppendRoleTextureS(int textureID)
    {
        // Works only on m_roleHighTextureSList: an ID appended here is not visible to
        // GetRoleTexture with HIGH_QUALITY, and the reverse also holds.
        List<CRoleTexture> roleTextureList = m_roleHighTextureSList;
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
                return;
        }

        // The texture stays null until SetRoleTextureS is called for this ID.
        CRoleTexture roleTexture = new CRoleTexture();
        roleTexture.textureID = textureID;
        roleTextureList.Add(roleTexture);
    }

    /// <summary>
    /// 设置纹理
    /// </summary>
    /// <param name="textureID"></param>
    /// <param name="texture"></param>
    public void SetRoleTextureS(int textureID, UnityEngine.Texture texture)
    {
        List<CRoleTexture> roleTextureList = m_roleHighTextureSList;
        // Ignored unless AppendRoleTextureS added the ID first.
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
            {
                roleTextureList[i].texture = texture;
                return;
            }
        }
    }

    /// <summary>
    /// 是否有该纹理ID
    /// </summary>
    /// <param name="textureID"></param>
    /// <returns></returns>
    public bool HaveRoleTextureSData(int textureID)
    {
        List<CRoleTexture> roleTextureList = m_roleHighTextureSList;
        // True once appended, whether or not a texture was set.
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获得纹理
    /// </summary>
    /// <param name="textureID"></param>
    /// <returns></returns>
    public CRoleTexture GetRoleTextureS(int textureID)
    {
        List<CRoleTexture> roleTextureList = m_roleHighTextureSList;
        // Returns the entry, whose texture may still be null; null if the ID is absent from this
        // list.
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
            {
                return roleTextureList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 删除纹理ID
    /// </summary>
    /// <param name="textureID"></param>
    public void RemoveRoleTextureS(int textureID)
    {
        List<CRoleTexture> roleTextureList = m_roleHighTextureSList;
        // Removes the one matching entry, if any, from the S list only.
        for (int i = 0; i < roleTextureList.Count; i++)
        {
            if (roleTextureList[i].textureID == textureID)
            {
                roleTextureList[i] = null;
                roleTextureList.RemoveAt(i);
                return;
            }
        }
    }

    #endregion

    #region MountModel

    /// <summary>
    /// 添加模型ID
    /// </summary>
    /// <param name="modelID"></param>
    public void AppendMountModel(int modelID)
    {
        // Mount registry with the same append-then-set order and no quality split; a duplicate ID
        // returns early.
        for (int i = 0; i < m_mountModelList.Count; i++)
        {
            if (m_mountModelList[i].modelID == modelID)
                return;
        }

        CMountModel mountModel = new CMountModel();
        mountModel.modelID = modelID;
        m_mountModelList.Add(mountModel);
    }

    /// <summary>
    /// 设置模型
    /// </summary>
    /// <param name="modelID"></param>
    /// <param name="model"></param>
    public void SetMountModel(int modelID, UnityEngine.Object model)
    {
        // An ID not appended first is ignored.
        for (int i = 0; i < m_mountModelList.Count; i++)
        {
            if (m_mountModelList[i].modelID == modelID)
            {
                m_mountModelList[i].model = model;
                return;
            }
        }
    }

    /// <summary>
    /// 是否有该模型ID
    /// </summary>
    /// <param name="modelID"></param>
    /// <returns></returns>
    public bool HaveMountData(int modelID)
    {
        // True once appended, even while the model is still null.
        for (int i = 0; i < m_mountModelList.Count; i++)
        {
            if (m_mountModelList[i].modelID == modelID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获得模型
    /// </summary>
    /// <param name="modelID"></param>
    /// <returns></returns>
    public CMountModel GetMountModel(int modelID)
    {
        // Returns the shared entry; null only when the ID is unknown.
        for (int i = 0; i < m_mountModelList.Count; i++)
        {
            if (m_mountModelList[i].modelID == modelID)
            {
                return m_mountModelList[i];
            }
        }


        return null;
    }

    /// <summary>
    /// 删除模型ID
    /// </summary>
    /// <param name="modelID"></param>
    public void RemoveMountModel(int modelID)
    {
        // No CheckNull method covers mounts, so an entry with a null model stays until it is
        // removed here or by ClearAll.
        for (int i = 0; i < m_mountModelList.Count; i++)
        {
            if (m_mountModelList[i].modelID == modelID)
            {
                m_mountModelList[i] = null;
                m_mountModelList.RemoveAt(i);
                return;
            }
        }
    }

    #endregion

    #region objectModel

    /// <summary>
    /// 添加物件ID
    /// </summary>
    /// <param name="objectID"></param>
    public void AppendObjectModel(int objectID)
    {
        // A duplicate object ID returns early.
        for (int i = 0; i < m_objectModelList.Count; i++)
        {
            if (m_objectModelList[i].objectID == objectID)
                return;
        }

        CObjectModel mountModel = new CObjectModel();
        mountModel.objectID = objectID;
        m_objectModelList.Add(mountModel);
    }

    /// <summary>
    /// 设置模型
    /// </summary>
    /// <param name="objectID"></param>
    /// <param name="model"></param>
    public void SetObjectModel(int objectID, UnityEngine.Object model)
    {
        for (int i = 0; i < m_objectModelList.Count; i++)
        {
            // Only an appended ID is updated; others are ignored.
            if (m_objectModelList[i].objectID == objectID)
            {
                m_objectModelList[i].model = model;
                return;
            }
        }
    }

    /// <summary>
    /// 获得模型
    /// </summary>
    /// <param name="objectID"></param>
    /// <returns></returns>
    public UnityEngine.Object GetObjectModel(int objectID)
    {
        // Unlike most getters this returns the asset rather than the entry, so a null result means
        // either the ID is unknown or its model has not been set, and the caller cannot tell the
        // two apart.
        for (int i = 0; i < m_objectModelList.Count; i++)
        {
            if (m_objectModelList[i].objectID == objectID)
            {
                return m_objectModelList[i].model;
            }
        }

        return null;
    }

    /// <summary>
    /// 删除模型ID
    /// </summary>
    /// <param name="objectID"></param>
    public void RemoveObjectModel(int objectID)
    {
        // Removes the single matching entry; an unknown ID leaves the list as it is.
        for (int i = 0; i < m_objectModelList.Count; i++)
        {
            if (m_objectModelList[i].objectID == objectID)
            {
                m_objectModelList[i] = null;
                m_objectModelList.RemoveAt(i);
                return;
            }
        }
    }

    #endregion

    #region EventModel

    /// <summary>
    /// 添加事件
    /// </summary>
    /// <param name="eventName"></param>
    public void AppendEventModel(string eventName)
    {
        // Names are compared with string ==, which is ordinal and case-sensitive, so "Boss" and
        // "boss" are separate entries, and a null name matches a stored null name.
        for (int i = 0; i < m_eventModelList.Count; i++)
        {
            if (m_eventModelList[i].eventName == eventName)
                return;
        }

        CEventModel eventModel = new CEventModel();
        eventModel.eventName = eventName;
        m_eventModelList.Add(eventModel);
    }

    /// <summary>
    /// 设置模型
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="model"></param>
    public void SetEventModel(string eventName, UnityEngine.Object model)
    {
        for (int i = 0; i < m_eventModelList.Count; i++)
        {
            // An event name not appended first is ignored.
            if (m_eventModelList[i].eventName == eventName)
            {
                m_eventModelList[i].model = model;
                return;
            }
        }
    }

    /// <summary>
    /// 获得模型
    /// </summary>
    /// <param name="eventName"></param>
    /// <returns></returns>
    public UnityEngine.Object GetEventModel(string eventName)
    {
        // Returns the asset itself, so null covers both an unknown name and a model not yet set.
        for (int i = 0; i < m_eventModelList.Count; i++)
        {
            if (m_eventModelList[i].eventName == eventName)
            {
                return m_eventModelList[i].model;
            }
        }

        return null;
    }

    /// <summary>
    /// 删除事件模型
    /// </summary>
    /// <param name="eventName"></param>
    public void RemoveEventModel(string eventName)
    {
        for (int i = 0; i < m_eventModelList.Count; i++)
        {
            // Removes the one entry with this exact name, if present.
            if (m_eventModelList[i].eventName == eventName)
            {
                m_eventModelList[i] = null;
                m_eventModelList.RemoveAt(i);
                return;
            }
        }
    }

    #endregion

    #region OperaRole

    /// <summary>
    /// 添加模型ID
    /// </summary>
    /// <param name="modelID"></param>
    public void AppendOperaRoleModel(int modelID)
    {
        // A duplicate opera-role ID returns early.
        for (int i = 0; i < m_operaRoleModelList.Count; i++)
        {
            if (m_operaRoleModelList[i].modelID == modelID)
                return;
        }

        COperaRoleModel operaRoleModel = new COperaRoleModel();
        operaRoleModel.modelID = modelID;
        m_operaRoleModelList.Add(operaRoleModel);
    }

    /// <summary>
    /// 设置模型
    /// </summary>
    /// <param name="modelID"></param>
    /// <param name="model"></param>
    public void SetOperaRoleModel(int modelID, UnityEngine.Object model)
    {
        // An ID not appended first is ignored.
        for (int i = 0; i < m_operaRoleModelList.Count; i++)
        {
            if (m_operaRoleModelList[i].modelID == modelID)
            {
                m_operaRoleModelList[i].model = model;
                return;
            }
        }
    }

    /// <summary>
    /// 是否有操作角色
    /// </summary>
    /// <param name="modelID"></param>
    /// <returns></returns>
    public bool HaveOperaRoleData(int modelID)
    {
        // True once appended, even before the model is set.
        for (int i = 0; i < m_operaRoleModelList.Count; i++)
        {
            if (m_operaRoleModelList[i].modelID == modelID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获得模型
    /// </summary>
    /// <param name="modelID"></param>
    /// <returns></returns>
    public COperaRoleModel GetOperaRoleModel(int modelID)
    {
        // Returns the entry, whose model may still be null.
        for (int i = 0; i < m_operaRoleModelList.Count; i++)
        {
            if (m_operaRoleModelList[i].modelID == modelID)
            {
                return m_operaRoleModelList[i];
            }
        }


        return null;
    }

    /// <summary>
    /// 删除模型ID
    /// </summary>
    /// <param name="modelID"></param>
    public void RemoveOperaRoleModel(int modelID)
    {
        // Removes the single matching entry; an unknown ID is a no-op.
        for (int i = 0; i < m_operaRoleModelList.Count; i++)
        {
            if (m_operaRoleModelList[i].modelID == modelID)
            {
                m_operaRoleModelList[i] = null;
                m_operaRoleModelList.RemoveAt(i);
                return;
            }
        }
    }

    #endregion

    #region RoleShadow

    /// <summary>
    /// 设置角色阴影
    /// </summary>
    /// <param name="roleShadow"></param>
    public void SetRoleShadow(UnityEngine.Object roleShadow)
    {
        // Plain overwrite with no null check; the last value set wins.
        m_roleShadow = roleShadow;
    }

    /// <summary>
    /// 获得角色阴影
    /// </summary>
    /// <returns></returns>
    public UnityEngine.Object GetRoleShadow()
    {
        return m_roleShadow;
    }

    #endregion

    #region RoleRound

    /// <summary>
    /// 设置角色阴影
    /// </summary>
    /// <param name="roleRound"></param>
    public void SetRoleRound(UnityEngine.Object roleRound)
    {
        // Overwrites the own-role ring; GetRoleRound returns whatever was set last, or null.
        m_roleRound = roleRound;
    }

    /// <summary>
    /// 获得角色阴影
    /// </summary>
    /// <returns></returns>
    public UnityEngine.Object GetRoleRound()
    {
        return m_roleRound;
    }

    /// <summary>
    /// 设置敌方角色阴影
    /// </summary>
    /// <param name="roleRound"></param>
    public void SetEnemyRoleRound(UnityEngine.Object roleRound)
    {
        // Kept separate from the own-role ring, so setting one never changes the other.
        m_enemyRoleRound = roleRound;
    }

    /// <summary>
    /// 获得敌方角色阴影
    /// </summary>
    /// <returns></returns>
    public UnityEngine.Object GetEnemyRoleRound()
    {
        return m_enemyRoleRound;
    }

    /// <summary>
    /// 设置伙伴阴影
    /// </summary>
    /// <param name="roleAttendantRound"></param>
    public void SetRoleAttendantRound(UnityEngine.Object roleAttendantRound)
    {
        m_roleAttendantRound = roleAttendantRound;
    }

    /// <summary>
    /// 获得伙伴阴影
    /// </summary>
    /// <returns></returns>
    public UnityEngine.Object GetRoleAttendantRound()
    {
        return m_roleAttendantRound;
    }

    #endregion

    #region MapLockObstacleModel

    /// <summary>
    /// 获得地图锁定障碍模型
    /// </summary>
    /// <returns></returns>
    public UnityEngine.Object GetStageObstacleModel()
    {
        // Loads through Resources.Load with the path from CFightPath and caches the result; if
        // nothing is found at that path the field stays null and the next call tries again.
        if (m_mapLockObstacleModel == null)
        {
            m_mapLockObstacleModel = Resources.Load(CFightPath.GetAssetsResourcesMapLockObstaclePath());
        }
        return m_mapLockObstacleModel;
    }

    #endregion

    #region RoleColliderModel

    /// <summary>
    /// 获得角色碰撞体模型
    /// </summary>
    /// <returns></returns>
    public UnityEngine.Object GetRoleColliderModel()
    {
        // Same load-once pattern as the obstacle model, but this cache survives ClearAll.
        if (m_roleColliderModel == null)
        {
            m_roleColliderModel = Resources.Load(CFightPath.GetAssetsResourcesRoleColliderPath());
        }
        return m_roleColliderModel;
    }

    #endregion

    /// <summary>
    /// 检查空模型和贴图
    /// </summary>
    public void CheckNullRoleModelAndTexture()
    {
        int i = 0;

        // Removes in place every entry whose asset is null, including IDs appended but never set.
        // Decrementing i after RemoveAt re-checks the slot the next entry moved into: with
        // [A(null), B(null), C], index 0 drops A, B now at 0 is checked and dropped, and C is
        // kept.
        for (i = 0; i < m_roleLowModelList.Count; i++)
        {
            if (m_roleLowModelList[i].model == null)
            {
                m_roleLowModelList.RemoveAt(i);
                i--;
            }
        }

        // Same pass over the low textures, keyed on the texture field instead of the model.
        for (i = 0; i < m_roleLowTextureList.Count; i++)
        {
            if (m_roleLowTextureList[i].texture == null)
            {
                m_roleLowTextureList.RemoveAt(i);
                i--;
            }
        }

        for (i = 0; i < m_roleHighModelList.Count; i++)
        {
            if (m_roleHighModelList[i].model == null)
            {
                m_roleHighModelList.RemoveAt(i);
                i--;
            }
        }

        for (i = 0; i < m_roleHighTextureList.Count; i++)
        {
            if (m_roleHighTextureList[i].texture == null)
            {
                m_roleHighTextureList.RemoveAt(i);
                i--;
            }
        }

        // The S list is pruned here as well, even though its methods take no quality argument.
        for (i = 0; i < m_roleHighTextureSList.Count; i++)
        {
            if (m_roleHighTextureSList[i].texture == null)
            {
                m_roleHighTextureSList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// 检查空操作角色模型
    /// </summary>
    public void CheckNullOperaRoleModel()
    {
        int i = 0;

        // Same in-place pruning as the role lists, applied to opera-role entries.
        for (i = 0; i < m_operaRoleModelList.Count; i++)
        {
            if (m_operaRoleModelList[i].model == null)
            {
                m_operaRoleModelList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// 检查空物件模型
    /// </summary>
    public void CheckNullObjectModel()
    {
        int i = 0;

        // Drops object entries with no model, after which GetObjectModel returns null for those
        // IDs.
        for (i = 0; i < m_objectModelList.Count; i++)
        {
            if (m_objectModelList[i].model == null)
            {
                m_objectModelList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// 检查空事件模型
    /// </summary>
    public void CheckNullEventModel()
    {
        int i = 0;

        // Drops event entries with no model, after which AppendEventModel can register the name
        // again.
        for (i = 0; i < m_eventModelList.Count; i++)
        {
            if (m_eventModelList[i].model == null)
            {
                m_eventModelList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// 删除所有模型
    /// </summary>
    public void ClearAll()
    {
        int i = 0;

        // Each entry's own Clear runs before its slot is nulled, and the lists are emptied only at
        // the end, so indexes stay valid while these loops run.
        for (i = 0; i < m_roleLowModelList.Count; i++)
        {
            m_roleLowModelList[i].Clear();
            m_roleLowModelList[i] = null;
        }

        for (i = 0; i < m_roleLowTextureList.Count; i++)
        {
            m_roleLowTextureList[i].Clear();
            m_roleLowTextureList[i] = null;
        }

        for (i = 0; i < m_roleHighModelList.Count; i++)
        {
            m_roleHighModelList[i].Clear();
            m_roleHighModelList[i] = null;
        }

        for (i = 0; i < m_roleHighTextureList.Count; i++)
        {
            m_roleHighTextureList[i].Clear();
            m_roleHighTextureList[i] = null;
        }

        for (i = 0; i < m_roleHighTextureSList.Count; i++)
        {
            m_roleHighTextureSList[i].Clear();
            m_roleHighTextureSList[i] = null;
        }

        for (i = 0; i < m_mountModelList.Count; i++)
        {
            m_mountModelList[i].Clear();
            m_mountModelList[i] = null;
        }

        for (i = 0; i < m_weaponModelList.Count; i++)
        {
            m_weaponModelList[i].Clear();
            m_weaponModelList[i] = null;
        }

        for (i = 0; i < m_objectModelList.Count; i++)
        {
            m_objectModelList[i].Clear();
            m_objectModelList[i] = null;
        }

        for (i = 0; i < m_eventModelList.Count; i++)
        {
            m_eventModelList[i].Clear();
            m_eventModelList[i] = null;
        }

        for (i = 0; i < m_operaRoleModelList.Count; i++)
        {
            m_operaRoleModelList[i].Clear();
            m_operaRoleModelList[i] = null;
        }

        // Emptying every list lets later Append calls start from scratch; the shadow and ring
        // slots, the collider model and m_roleLightLineTexture are kept.
        m_roleLowModelList.Clear();
        m_roleLowTextureList.Clear();
        m_roleHighModelList.Clear();
        m_roleHighTextureList.Clear();
        m_roleHighTextureSList.Clear();
        m_mountModelList.Clear();
        m_weaponModelList.Clear();
        m_objectModelList.Clear();
        m_eventModelList.Clear();
        m_operaRoleModelList.Clear();
        // Makes GetStageObstacleModel load the asset again on its next call.
        m_mapLockObstacleModel = null;
    }

    /// <summary>
    /// 删除模型和贴图
    /// </summary>
    public void ClearModelAndTexture()
    {
        int i = 0;

        // Tears down only the five role model and texture lists, each emptied right after its
        // entries are cleared; mount, object, event and opera-role entries and every single asset
        // slot survive.
        for (i = 0; i < m_roleLowModelList.Count; i++)
        {
            m_roleLowModelList[i].Clear();
            m_roleLowModelList[i] = null;
        }
        m_roleLowModelList.Clear();

        for (i = 0; i < m_roleLowTextureList.Count; i++)
        {
            m_roleLowTextureList[i].Clear();
            m_roleLowTextureList[i] = null;
        }
        m_roleLowTextureList.Clear();

        for (i = 0; i < m_roleHighModelList.Count; i++)
        {
            m_roleHighModelList[i].Clear();
            m_roleHighModelList[i] = null;
        }
        m_roleHighModelList.Clear();

        for (i = 0; i < m_roleHighTextureList.Count; i++)
        {
            m_roleHighTextureList[i].Clear();
            m_roleHighTextureList[i] = null;
        }
        m_roleHighTextureList.Clear();

        for (i = 0; i < m_roleHighTextureSList.Count; i++)
        {
            m_roleHighTextureSList[i].Clear();
            m_roleHighTextureSList[i] = null;
        }
        m_roleHighTextureSList.Clear();
    }
}
