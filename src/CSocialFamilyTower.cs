/*
 * Represents one guild war tower in the scene. Init stores the id, reads the collider size and
 * action distance from config, and schedules DelayInit after a delay that grows with the id.
 * DelayInit adds a clickable collider child, reads the owning corps from guild war data and shows
 * an attack or defend effect depending on whether that corps is the player's. Owner changes
 * rebuild the effect once initialisation is done. At most once per half-second interval,
 * FixedUpdate measures the distance to the controlled role and dispatches a panel event when the
 * role enters range.
 */
using System;
using UnityEngine;

public class CSocialFamilyTower : MonoBehaviour
{
    private int m_id = 0;
    /// <summary>
    /// Set at the end of DelayInit; owner changes that arrive earlier only store the corps id, and
    /// DelayInit then overwrites it from guild war data.
    /// </summary>
    private bool m_initComplete = false;
    private float m_lastUpdateTime = 0f;
    private GameObject m_effect = null;

    private long m_corpID = 0;
    private float m_colliderSize = 1f;
    private float m_actionDistance = 1f;

    /// <summary>
    /// Starts true, so a role already in range at start raises no panel event until it has first
    /// left range or moved.
    /// </summary>
    private bool m_roleIn = true;

    public CSocialFamilyTower()
    {

    }

    private void DelayInit()
    {
        UnityEngine.Object tmpModel = Singleton<CModelManager>.singleton.GetRoleColliderModel();
        
        // Without a collider model the tower gets no click target, but owner data and the effect
        // are still set up.
        if (tmpModel != null)
        {
            GameObject go = Instantiate(tmpModel, Vector3.zero, Quaternion.identity) as GameObject;

            go.transform.parent = transform;
            // The position comes from config in world space, not relative to the tower.
            go.transform.position = CConfig.Config.GetFamilyTowerColliderPos(m_id);
            go.transform.localScale = new Vector3(m_colliderSize, m_colliderSize, m_colliderSize);
            go.name = "collider";

            CSocialFamilyTowerCollider collider = go.AddComponent<CSocialFamilyTowerCollider>();
            collider.Init(m_id);
        }

        CGuildWarSubTowerInfoData infoData = CData.guildwar.GetTowerBriefInfo(m_id);
        if (infoData != null)
        {
            m_corpID = infoData.n64CorpsID;
        }

        ShowEffect();

        m_initComplete = true;
    }

    private void ShowEffect()
    {
        ClearEffect();

        int tmpEffect = 0;
        // Any corps id other than the player's, including 0 when the player's corps id is not 0,
        // selects the attack effect.
        if (m_corpID != CData.playerInfo.nCorpsID)
        {
            tmpEffect = CConfig.Config.socialFamilyTowerAttackEffect;
        }
        else
        {
            tmpEffect = CConfig.Config.socialFamilyTowerDefendEffect;
        }

        // An effect id of 0 or below creates no effect object.
        if (tmpEffect > 0)
        {
            m_effect = new GameObject();
            m_effect.name = "effect";
            m_effect.transform.parent = transform;
            m_effect.transform.position = CConfig.Config.GetFamilyTowerColliderPos(m_id);
            m_effect.transform.localRotation = Quaternion.identity;

            m_effect.AddComponent<CStageLightingEffectLoader>().Create(tmpEffect, 1f, 1f);
        }
    }

    private void ClearEffect()
    {
        if (m_effect != null)
        {
            // DestroyImmediate removes the old effect at once instead of at frame end, before
            // ShowEffect builds its replacement.
            DestroyImmediate(m_effect);
            m_effect = null;
        }
    }

    public void Init(int id)
    {
        m_id = id;
        m_colliderSize = CConfig.Config.GetFamilyTowerColliderSize(m_id);
        m_actionDistance = CConfig.Config.GetFamilyTowerActionDistance(m_id);

        // Staggers start-up: with id 3, DelayInit runs after 4 × NORMAL_UPDATE_LIMIT_TIME, so
        // towers created together initialise at different times.
        Invoke("DelayInit", (1 + m_id) * CStageDefine.NORMAL_UPDATE_LIMIT_TIME);
    }

    public void SetTowerOwnerChange(long corpID)
    {
        // Repeated notifications of the same owner change nothing and do not rebuild the effect.
        if (m_corpID != corpID)
        {
            m_corpID = corpID;
            if (m_initComplete == true)
            {
                ShowEffect();
            }
        }
    }

    public int towerID
    {
        get
        {
            return m_id;
        }
    }

    public void FixedUpdate()
    {
        if (Time.time - m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_lastUpdateTime = Time.time;
            if (CSocialRole.controlRole != null)
            {
                // The distance is tested only when moveType is 0; any other value counts as
                // leaving range.
                if (CSocialRole.controlRole.moveType == 0)
                {
                    float tmpDistance = Vector3.Distance(gameObject.transform.position, CSocialRole.controlRole.transform.position);
                    if (tmpDistance < m_actionDistance)
                    {
                        if (m_roleIn == false)
                        {
                            m_roleIn = true;

                            // Fires once for each entry into range and carries the tower id.
                            EventDispatcher.GameWorld.DispatchEvent("event_show_guild_war_tower_panel", m_id);
                        }
                    }
                    else
                    {
                        if (m_roleIn == true)
                        {
                            m_roleIn = false;
                        }
                    }
                }
                else
                {
                    if (m_roleIn == true)
                    {
                        m_roleIn = false;
                    }
                }
            }
        }
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
