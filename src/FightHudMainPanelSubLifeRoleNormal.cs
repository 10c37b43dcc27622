/*
 * Keeps a unit's overhead life bar in step with a CFightRole looked up by ID in CFightStage.
 * UpdateLife binds the bar to a role, picks the bar sprite, elite icon and boss height, and sets
 * the fill. LifeChange later re-reads the role's life and animates the secondary ProNew sprite to
 * the new width. FixedUpdate re-projects the bar above the role on each physics step, so
 * UpdateLife must run first to set the role ID that every lookup uses.
 */
using UnityEngine;

//普通血条
public class FightHudMainPanelSubLifeRoleNormal : MonoBehaviour
{
    /// <summary>
    /// World-space height added above the role's position before it is projected to the screen; the
    /// pop-up numbers use the same 0.75 offset.
    /// </summary>
    const float DEFAULT_DIFF = 0.75f;
    const float DEFAULT_LIFE_CHANGE_SPEED = 0.5f;
    const float DEFAULT_DISAPPEAR_TIME = 2.0f;
    const float POS_BOSS_LIFE_Y = 20;   //boss血条向上偏移量

    const string STR_SPRITE_PROGRESS_0 = "lifeProgress0";
    const string STR_SPRITE_PROGRESS_1 = "lifeProgress1";

    UISlider m_sliderLife;
    UISprite m_sprForegound;
    UISprite m_sprLifeNew;
    UISprite m_spriteElite;
    /// <summary>
    /// Full width of ProNew read in Awake; every later ProNew width is this value scaled by the
    /// life fraction.
    /// </summary>
    int m_nLifeNewWidth;    //进度条更新的血量
    long m_nRoleID;         //血条对应单位ID
	
	#region unity api

    void Awake()
    {
        //initial life
        m_sliderLife = transform.FindChild("Life").GetComponent<UISlider>();
        m_sprForegound = m_sliderLife.transform.FindChild("Foreground").GetComponent<UISprite>();
        m_sprLifeNew = m_sliderLife.transform.FindChild("ProNew").GetComponent<UISprite>();
        m_nLifeNewWidth = m_sprLifeNew.width;

        //initial elite icon
        Utils.AttachComponentByPath<UISprite>(ref m_spriteElite, transform, "Life/SpriteElite");
        m_spriteElite.alpha = 0;
    }

    void FixedUpdate()
    {
        UpdateLifePos();
    }

    #endregion

    #region func

    /// <summary>
    /// Takes a point above the role from world to screen space with the main camera, then back to
    /// world space with the NGUI camera, so the bar sits over the role on screen. If no role
    /// matches the ID, the bar keeps its last position; a disabled role hides only the slider.
    /// </summary>
    void UpdateLifePos()
    {
        //设置位置
        CFightRole role = CFightStage.singleton.GetRole(m_nRoleID);
        if (role != null)
        {
            if (role.enabled == false)
            {
                Utils.SetActiveSafety(m_sliderLife, false);
                return;
            }
            Utils.SetActiveSafety(m_sliderLife, true);
            Vector3 pos = role.transform.position;
            pos.y += DEFAULT_DIFF;
            Vector3 viewportPos = Camera.main.WorldToScreenPoint(pos);
            Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(viewportPos);
            transform.position = worldPos;
        }
    }

    public long GetRoleID()
    {
        return m_nRoleID;
    }
	
    //更新玩家血量
    public void UpdateLife(CFightRole role)
    {
        if (null == role)
        {
            return;
        }
        m_nRoleID = role.roleID;

        //foreground
        if (role.roleFront == (byte)RoleFrontType.eRoleFrontType_Enemy)
        {
            m_sprForegound.spriteName = STR_SPRITE_PROGRESS_0;
        }
        else
        {
            m_sprForegound.spriteName = STR_SPRITE_PROGRESS_1;
            if (role.roleType == (byte)RoleType.eRoleType_Elite)
            {
                m_spriteElite.alpha = 1;

                //调整
                Utils.AdjustTwoWidgets(m_sprForegound, m_spriteElite, CommonDefine.ADJUST_TWO_WIDGETS_TYPE.LEFT, 0);
            }
        }

        // Life fraction clamped to 0..1: life 300 of maxLife 1200 gives 0.25, so a 200-wide ProNew
        // becomes 50 wide. Life above max still shows a full bar.
        float proLife = role.life / (float)role.maxLife;
        proLife = Mathf.Clamp01(proLife);
        //set life
        m_sliderLife.value = proLife;
        m_sprLifeNew.width = (int)(m_nLifeNewWidth * proLife);

        //比例尺
        Vector3 posLife = m_sliderLife.transform.localPosition;
        // Bosses lift the bar 20 units on local y and all other types reset it to 0, so rebinding
        // to a different role clears the boss offset; x is kept.
        if (role.roleType == (byte)RoleType.eRoleType_Boss)
        {
            m_sliderLife.transform.localPosition = new Vector3(posLife.x, POS_BOSS_LIFE_Y, 0);
        }
        else
        {
            m_sliderLife.transform.localPosition = new Vector3(posLife.x, 0, 0);
        }
        //update pos
        UpdateLifePos();
        Utils.SetActiveSafety(gameObject, true);
    }
    //玩家飘血
	public void LifeChange(int nLifeType, int nValue)
    {
        CFightRole role = CFightStage.singleton.GetRole(m_nRoleID);
        if (role == null)
            return;

        //护盾存在不扣血
        if (role.GetStatusShieldLife() > 0)
        {
            return;
        }
        Utils.SetActiveSafety(gameObject, true);
        //设置血量
        float proLife = role.life / (float)role.maxLife;
        proLife = Mathf.Clamp01(proLife);
        m_sliderLife.value = proLife;

        // The animation starts from the width currently shown, so a second hit mid-tween continues
        // from where the first left off. Equal widths start no tween.
        int srcLifeWidth = m_sprLifeNew.width;
        int desLifeWidth = (int)(m_nLifeNewWidth * proLife);
		if(srcLifeWidth==desLifeWidth) return;
        //渐变到当前值
        TweenWidth twLifeNew = m_sprLifeNew.GetComponent<TweenWidth>();
        if (null != twLifeNew)
        {
            Destroy(twLifeNew);
            twLifeNew = null;
        }
        twLifeNew = m_sprLifeNew.gameObject.AddComponent<TweenWidth>();
        twLifeNew.from = srcLifeWidth;
        twLifeNew.to = desLifeWidth;
        twLifeNew.duration = DEFAULT_LIFE_CHANGE_SPEED;
        twLifeNew.ignoreTimeScale = false;
        twLifeNew.ResetToBeginning();        
        twLifeNew.PlayForward();
    }

    #endregion
}
