/*
 * Shows one world tour role at a configured spot. Init reads the tour config for the id and places
 * the object. UpdateTour picks the model from the role type, overridden by a skin when one is
 * configured, and schedules the model load after a delay that grows with the index. UpdateAnimator
 * takes the loaded model, scales it, starts or disables its animator, applies the z-test shader
 * and weapon effect, and adds the config effect. Stage culling moves the object between its
 * configured position and a disappear position.
 */
using UnityEngine;

public class CSocialTour : CStageAnimator
{
    private int m_id = 0;
    private CWorldTourUnitConfig m_cfg = null;
    private Animator m_animator = null;
    private GameObject m_effect = null;
    private int m_roleVisualID = 0;
    private int m_weaponEffectID = 0;
    private float m_scale = 0f;
    /// <summary>
    /// Set from the visual config before loading; decides whether UpdateAnimator applies the z-test
    /// shader.
    /// </summary>
    private bool m_roleZTestFlag = false;
    /// <summary>
    /// Kept so SetInitPos can restore the spot after culling moved the object away; it is also the
    /// reference point for range checks.
    /// </summary>
    private Vector3 m_pos = Vector3.zero;

    public CSocialTour()
    {

    }

    /// <summary>
    /// False when Init found no config for the id; UpdateTour and the range check then do nothing.
    /// </summary>
    private bool Correct()
    {
        if (m_cfg != null)
        {
            return true;
        }
        return false;
    }

    private void UpdateShowDisplay()
    {
        if (m_roleVisualID > 0)
        {
            CRoleVisualUnitConfig tmpVisualCfg = CConfig.RoleVisual.GetData(m_roleVisualID);
            if (tmpVisualCfg != null)
            {
                if (tmpVisualCfg.nZTestFightFlag > 0)
                {
                    m_roleZTestFlag = true;
                }
                else
                {
                    m_roleZTestFlag = false;
                }
            }
        }

        // nHighQuality selects high or low model quality; this component is passed to the loader
        // along with the visual id.
        if (m_cfg.nHighQuality > 0)
        {
            gameObject.AddComponent<CStageRoleModelLoader>().Create(m_roleVisualID, CModelManager.HIGH_QUALITY, -1, false, true, this);
        }
        else
        {
            gameObject.AddComponent<CStageRoleModelLoader>().Create(m_roleVisualID, CModelManager.LOW_QUALITY, -1, false, true, this);
        }
    }

    private void DestroyDisplay()
    {
        if (m_animator != null)
        {
            DestroyImmediate(m_animator.gameObject);
            m_animator = null;
        }

        if (m_effect != null)
        {
            DestroyImmediate(m_effect);
            m_effect = null;
        }
    }

    public void Init(int id)
    {
        m_id = id;
        m_cfg = CConfig.WorldTour.GetData(id);
        if (Correct())
        {
            // Config is in thousandths: nScale 1200 gives a model scale of 1.2, and nPosX 5000
            // gives a local x of 5.
            m_scale = m_cfg.nScale * 0.001f;
            m_pos = new Vector3(m_cfg.nPosX * 0.001f, m_cfg.nPosY * 0.001f, m_cfg.nPosZ * 0.001f);
            transform.localPosition = m_pos;
            transform.localEulerAngles = new Vector3(0, m_cfg.nAngle, 0);
        }
    }

    public void UpdateTour(CWorldTourUnitData data, int updateIndex)
    {
        if (Correct())
        {
            int tmpModelID = 0;
            CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(data.roleTypeID);
            if (roleType != null)
            {
                tmpModelID = roleType.nRoleVisualID;
                m_weaponEffectID = roleType.nRoleVisualEffectID;
            }

            // A skin with config replaces both the model and the weapon effect; a skin id without
            // config keeps the role type values.
            if (data.roleSkinID > 0)
            {
                CRoleSkinUnitConfig skinCfg = CConfig.RoleSkin.GetRoleTypeByID(data.roleTypeID, data.roleSkinID);
                if (skinCfg != null)
                {
                    tmpModelID = skinCfg.nSkinVisual;
                    m_weaponEffectID = skinCfg.nSkinVisualEffect;
                }
            }

            if (tmpModelID > 0)
            {
                // If the model is the same as before, nothing is rebuilt, so repeated updates with
                // unchanged data keep the current display.
                if (tmpModelID != m_roleVisualID)
                {
                    m_roleVisualID = tmpModelID;
                    DestroyDisplay();
                    // A pending load from an earlier update is cancelled so that only the newest
                    // model is created.
                    CancelInvoke("UpdateShowDisplay");
                    // With updateIndex 2, the load waits 3 × SOCIAL_CREATE_ROLE_DELAY_TIME.
                    Invoke("UpdateShowDisplay", (updateIndex + 1) * CStageDefine.SOCIAL_CREATE_ROLE_DELAY_TIME);
                }
            }
            else
            {
                // No model resolved: the display is removed and any pending load cancelled.
                // Resetting the id lets a later valid model load again.
                m_roleVisualID = 0;
                DestroyDisplay();
                CancelInvoke("UpdateShowDisplay");
            }
        }
    }

    public override void UpdateAnimator(GameObject animator, Renderer bodyRender = null, Renderer riderRender = null, bool addCreate = false)
    {
        // Clears the previous model and effect before taking the new one.
        DestroyDisplay();

        if (animator != null)
        {
            m_animator = animator.GetComponent<Animator>();
            if (m_animator != null)
            {
                m_animator.transform.localScale = new Vector3(m_scale, m_scale, m_scale);
                // With nAnimatorEnable at 0, the model stays frozen with its animator disabled.
                if (m_cfg.nAnimatorEnable > 0)
                {
                    m_animator.Play(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
                }
                else
                {
                    m_animator.enabled = false;
                }

                //对模型渲染z-test设置
                if (bodyRender != null && CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0 && m_roleZTestFlag)
                {
                    // Both renderers get the z-test shader only when the stage flag and this
                    // role's visual flag are both on.
                    bodyRender.material.shader = CStageDefine.ZTD_SHADER;
                }

                if (riderRender != null && CStageDefine.ROLE_ZTEST_SHADER_FLAG > 0 && m_roleZTestFlag)
                {
                    riderRender.material.shader = CStageDefine.ZTD_SHADER;
                }

                ///添加武器特效
                if (m_cfg.nWeaponEffectEnable > 0)
                {
                    gameObject.AddComponent<CStageRoleEffectLoader>().Create(m_weaponEffectID);
                }
            }

            // The config effect is added whenever a model object was given, even one without an
            // Animator component.
            if (m_cfg.nEffect > 0)
            {
                m_effect = new GameObject();
                m_effect.name = "effect";
                m_effect.transform.parent = transform;
                m_effect.transform.localPosition = Vector3.zero;
                m_effect.transform.localRotation = Quaternion.identity;

                m_effect.AddComponent<CStageLightingEffectLoader>().Create(m_cfg.nEffect, 1f, 1f);
            }
        }
    }

    public void UpdateTourEffect()
    {

    }

    public bool IsInControlRoleRange()
    {
        if (Correct() && CSocialRole.controlRole != null)
        {
            // Range is a box test on x and z separately: with limit X 30, a role 31 units away
            // along x is out of range whatever its z distance; y is ignored.
            float disX = Mathf.Abs(CSocialRole.controlRole.transform.position.x - m_pos.x);
            float disZ = Mathf.Abs(CSocialRole.controlRole.transform.position.z - m_pos.z);

            if (disX > CConfig.Config.socialRoleTooFarDistanceLimitX || disZ > CConfig.Config.socialRoleTooFarDistanceLimitZ)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    public void SetInitPos()
    {
        transform.localPosition = m_pos;
    }

    public void SetDisappearPos()
    {
        // Moving the object to the disappear position keeps it and its model instead of destroying
        // them.
        transform.localPosition = CStage.DISAPPEAR_POS;
    }

    public int id
    {
        get
        {
            return m_id;
        }
    }
}
