/*
 * Drives a stage object's Animator by mapping state names to status codes, tints the body and
 * rider renderers with a flash shader and restores them later, and destroys the attached animator,
 * shadow and mount objects. The animator and renderer fields are inherited by subclasses and must
 * be assigned before these methods have any effect, because every method checks them for null and
 * otherwise does nothing. Flash schedules FlashComplete by name through Invoke, so the two methods
 * work as a pair around the ROLE_FLASH_TIME delay.
 */
using UnityEngine;

/// <summary>
/// Activity unit derives from CStageAnimator. It drives the animator states, the flash and
/// rim light effects and the attached parts (shadow, mount) of a stage object.
/// </summary>
public class CStageActivityUnit : CStageAnimator {
    public  const string ROLE_HEAD      = "roleHead";
    public  const string ROLE_SHOULDER1 = "roleShoulder1";
    public  const string ROLE_SHOULDER2 = "roleShoulder2";
    public  const string ROLE_HAND1     = "roleHand1";
    public  const string ROLE_HAND2     = "roleHand2";
    public  const string ROLE_CHEST     = "roleChest";
    public  const string ROLE_KNEE1     = "roleKnee1";
    public  const string ROLE_KNEE2     = "roleKnee2";
    public  const string ROLE_FOOT1     = "roleFoot1";
    public  const string ROLE_FOOT2     = "roleFoot2";
    public  const string ROLE_WEAPON1   = "roleWeapon1";
    public  const string ROLE_WEAPON2   = "roleWeapon2";
    
    public  const string RIDER_HEAD         = "riderHead";
    public  const string RIDER_CHEST        = "riderChest";
    public  const string RIDER_TAIL         = "riderTail";
    public  const string RIDER_FRONT_HOOF1  = "riderFrontHoof1";
    public  const string RIDER_FRONT_HOOF2  = "riderFrontHoof2";
    public  const string RIDER_BACK_HOOF1   = "riderBackHoof1";
    public  const string RIDER_BACK_HOOF2   = "riderBackHoof2";

    public  const string ROLE_TOP           = "roleTop";
    public  const string ROLE_ZERO          = "roleZero";
    public  const string ROLE_WING          = "roleWing";
    public  const string ROLE_STATIC_EFFECT1= "roleStaticEffect1";
    public  const string ROLE_STATIC_EFFECT2= "roleStaticEffect2";
    public  const string ROLE_STATIC_EFFECT3= "roleStaticEffect3";
    public  const string MOUNT_EFFECT1      = "mountEffect1";
    public  const string MOUNT_EFFECT2      = "mountEffect2";
    public  const string MOUNT_EFFECT3      = "mountEffect3";

    /// <summary>
    /// These codes are what AnimatorPlay stores in m_animationStatus; the run and stand branches
    /// compare against them to avoid restarting a state that is already playing.
    /// </summary>
    public  const int   ANIMATION_STATUS_STAND          = 0;
    public  const int   ANIMATION_STATUS_RUN            = 1;
    public  const int   ANIMATION_STATUS_ATTACK1        = 2;
    public  const int   ANIMATION_STATUS_ATTACK2        = 3;
    public  const int   ANIMATION_STATUS_ATTACK3        = 4;
    public  const int   ANIMATION_STATUS_SKILL_ATTACK1  = 5;
    public  const int   ANIMATION_STATUS_SKILL_ATTACK2  = 6;
    public  const int   ANIMATION_STATUS_SKILL_ATTACK3  = 7;
    public  const int   ANIMATION_STATUS_SKILL_ATTACK4  = 8;
    public  const int   ANIMATOR_STATUS_UNDERATTACK     = 9;
    public  const int   ANIMATION_STATUS_DEAD           = 11;
    public  const int   ANIMATION_STATUS_OPEN_SHOW      = 12;
    public  const int   ANIMATION_STATUS_SKILL_CAST     = 13;

    protected Animator  m_animator          = null;
    /// <summary>
    /// Starts at 0, which equals ANIMATION_STATUS_STAND, so a first stand request on a new unit
    /// does not crossfade.
    /// </summary>
    protected int m_animationStatus = 0;

    protected Rigidbody m_rigidbody         = null;
    protected GameObject m_shadow           = null;
    protected GameObject m_mount            = null;

    protected Renderer m_bodyRender         = null;
    protected Renderer m_riderRender        = null;

    protected Vector3 m_defaultShadowScale  = new Vector3(CStageDefine.ROLE_SHADOW_ROUND_SIZE, CStageDefine.ROLE_SHADOW_ROUND_SIZE, CStageDefine.ROLE_SHADOW_ROUND_SIZE);   
    /// <summary>
    /// Time.time of the last accepted act; starting at 0 means the first act passes once Time.time
    /// exceeds ROLE_ACT_TIME_INTERVAL_LIMIT.
    /// </summary>
    protected float m_lastActTime           = 0;

    /// <summary>
    /// An unknown state name, or a null animator, leaves both the animator and m_animationStatus
    /// untouched.
    /// </summary>
    protected void AnimatorPlay(string stateName) {
        if (m_animator != null) {
            // Run and stand only crossfade when the stored status changes, so calling them every
            // frame does not restart the clip.
            if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_RUN) {
                if(m_animationStatus != ANIMATION_STATUS_RUN){
                    m_animationStatus = ANIMATION_STATUS_RUN;
                    m_animator.CrossFade(stateName, CStageDefine.ROLE_RUN_CROSS_FACE_TIME, 0, 0f);
                }
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_STAND) {
                if (m_animationStatus != ANIMATION_STATUS_STAND) {
                    m_animationStatus = ANIMATION_STATUS_STAND;
                    m_animator.CrossFade(stateName, CStageDefine.ROLE_STAND_CROSS_FACE_TIME, 0, 0f);
                }
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_ACT) {
                // Acts are throttled by time; for example, with a limit of 2, an act at 5.0 is
                // played, one at 6.0 is ignored, and one at 7.1 is played. An accepted act stores
                // stand, so a following stand request is skipped while a run request still
                // crossfades.
                if((Time.time - m_lastActTime) > CStageDefine.ROLE_ACT_TIME_INTERVAL_LIMIT){
                    m_lastActTime = Time.time;
                    m_animationStatus = ANIMATION_STATUS_STAND;
                    m_animator.CrossFade(stateName, CStageDefine.ROLE_ACT_CROSS_FADE_TIME, 0, 0f);
                }
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_ATTACK + "1") {
                m_animationStatus = ANIMATION_STATUS_ATTACK1;
                m_animator.CrossFade(stateName, CStageDefine.ROLE_ACT_CROSS_FADE_TIME, 0, 0f);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_ATTACK + "2") {
                m_animationStatus = ANIMATION_STATUS_ATTACK2;
                m_animator.CrossFade(stateName, CStageDefine.ROLE_ACT_CROSS_FADE_TIME, 0, 0f);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_ATTACK + "3") {
                m_animationStatus = ANIMATION_STATUS_ATTACK3;
                m_animator.CrossFade(stateName, CStageDefine.ROLE_ACT_CROSS_FADE_TIME, 0, 0f);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_SKILL_ATTACK + "1") {
                // Skill attacks, under-attack, dead and open-show use Play from normalized time 0,
                // which jumps straight into the state without blending.
                m_animationStatus = ANIMATION_STATUS_SKILL_ATTACK1;
                m_animator.Play(stateName, 0, 0f);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_SKILL_ATTACK + "2") {
                m_animationStatus = ANIMATION_STATUS_SKILL_ATTACK2;
                m_animator.Play(stateName, 0, 0f);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_SKILL_ATTACK + "3") {
                m_animationStatus = ANIMATION_STATUS_SKILL_ATTACK3;
                m_animator.Play(stateName, 0, 0f);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_SKILL_ATTACK + "4") {
                m_animationStatus = ANIMATION_STATUS_SKILL_ATTACK4;
                m_animator.Play(stateName, 0, 0f);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_UNDERATTACK) {
                m_animationStatus = ANIMATOR_STATUS_UNDERATTACK;
                m_animator.Play(stateName, 0, 0f);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_DEAD) {
                m_animationStatus = ANIMATION_STATUS_DEAD;
                m_animator.Play(stateName, 0, 0f);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_OPEN_SHOW) {
                m_animationStatus = ANIMATION_STATUS_OPEN_SHOW;
                m_animator.Play(stateName, 0, 0f);
                // Stepping the animator at once applies the open-show pose in this same frame,
                // without waiting for the next animator update.
                m_animator.Update(Time.deltaTime);
            } else if (stateName == CStageDefine.ROLE_ANIMATOR_STATUS_SKILL_CAST) {
                m_animationStatus = ANIMATION_STATUS_SKILL_CAST;
                m_animator.CrossFade(stateName, CStageDefine.ROLE_ACT_CROSS_FADE_TIME, 0, 0f);
            }
        }
    }

    /// <summary>
    /// Clearing the timestamp lets the next act pass the throttle as soon as Time.time exceeds the
    /// interval limit.
    /// </summary>
    protected void ResetLastRoleActTime() {
        m_lastActTime = 0;
    }

    /// <summary>
    /// Called by name through Invoke from Flash, so renaming it breaks the restore; it puts
    /// LOW_SHADER back on both renderers.
    /// </summary>
    protected void FlashComplete() {
        if (m_bodyRender != null) {
            m_bodyRender.material.shader = CStageDefine.LOW_SHADER;    
        }

        if (m_riderRender != null) { 
            m_riderRender.material.shader = CStageDefine.LOW_SHADER;    
        }
    }

    /// <summary>
    /// Applies FLASH_SHADER with the given color to the body and the rider and schedules no
    /// restore; a later Flash will revert it to LOW_SHADER when its timer ends.
    /// </summary>
    public void SetBodyRimLight(Color color, float power) {
        if(m_bodyRender != null) {
            m_bodyRender.material.shader = CStageDefine.FLASH_SHADER;    
            if (m_bodyRender.material.HasProperty("_Color")) {
                m_bodyRender.material.SetColor("_Color", color);
            }
        }  

        if(m_riderRender != null) {
            m_riderRender.material.shader = CStageDefine.FLASH_SHADER; 
            if (m_riderRender.material.HasProperty("_Color")) {
                m_riderRender.material.SetColor("_Color", color);
            }
        }    
    }

    /// <summary>
    /// The body gets FLASH_SHADER plus the tint, while the rider keeps its current shader and only
    /// has its color properties tinted. Each HasProperty check skips properties that the current
    /// shader lacks.
    /// </summary>
    public void Flash() {
        if (m_bodyRender != null) {
            m_bodyRender.material.shader = CStageDefine.FLASH_SHADER;    
            if (m_bodyRender.material.HasProperty("_Color")) {
                m_bodyRender.material.SetColor("_Color", new Color(CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR_ALPHA));
            }

            if (m_bodyRender.material.HasProperty("_SpecColor")) {
                m_bodyRender.material.SetColor("_SpecColor", new Color(CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR_ALPHA));
            }

            if (m_bodyRender.material.HasProperty("_Emission")) {
                m_bodyRender.material.SetColor("_Emission", new Color(CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR_ALPHA));
            }
        }   

        if (m_riderRender != null) { 
            if (m_riderRender.material.HasProperty("_Color")) {
                m_riderRender.material.SetColor("_Color", new Color(CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR_ALPHA));
            }

            if (m_riderRender.material.HasProperty("_SpecColor")) {
                m_riderRender.material.SetColor("_SpecColor", new Color(CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR_ALPHA));
            }

            if (m_riderRender.material.HasProperty("_Emission")) {
                m_riderRender.material.SetColor("_Emission", new Color(CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR, CStageDefine.FIGHT_ROLE_FLASH_TINT_COLOR_ALPHA));
            }
        }

        // Cancelling first restarts the timer on repeated hits; for example, with a flash time of
        // 0.2, flashes at 0.0 and 0.1 restore at 0.3 rather than 0.2.
        CancelInvoke("FlashComplete");
        Invoke("FlashComplete", CStageDefine.ROLE_FLASH_TIME);
    }

    public void DestroyAnimator() {
        if (m_animator != null) {
            // Destroys the whole GameObject the Animator sits on, not just the component; clearing
            // the field prevents a second Destroy and makes AnimatorPlay a no-op.
            GameObject.Destroy(m_animator.gameObject);  
            m_animator = null;
        }
    }

    public void DestroyShadow() {
        if (m_shadow != null) {
            GameObject.Destroy(m_shadow.gameObject);
            m_shadow = null;
        }
    }

    public void DestroyMount() {
        if (m_mount != null) {
            GameObject.Destroy(m_mount);
            m_mount = null;
        }
    }
}
