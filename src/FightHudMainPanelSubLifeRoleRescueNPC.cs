/*
 * Shows one rescued role's life as a slider and a tweened ProNew strip, plus its name. UpdateLife
 * stores the role ID and snaps everything to the current life. LifeChange later reads that role
 * again, snaps the slider and tweens the strip. Die greys the name, and UpdateLife restores its
 * Awake colour.
 */
using UnityEngine;

public class FightHudMainPanelSubLifeRoleRescueNPC : MonoBehaviour
{
    const float DEFAULT_LIFE_CHANGE_SPEED = 0.5f;

    UILabel m_labelName;
    UISlider m_sliderLife;
    UISprite m_sprForegound;
    UISprite m_sprLifeNew;

    long m_nRoleID;

    int m_nLifeNewWidth;

    /// <summary>
    /// The name colour from the prefab, captured in Awake so that UpdateLife can undo the grey that
    /// Die sets.
    /// </summary>
    Color colorNameInit = Color.white;

    void Awake()
    {
        m_sliderLife = transform.FindChild("Life").GetComponent<UISlider>();
        m_sprForegound = m_sliderLife.transform.FindChild("Foreground").GetComponent<UISprite>();
        m_sprLifeNew = m_sliderLife.transform.FindChild("ProNew").GetComponent<UISprite>();
        m_labelName = m_sliderLife.transform.FindChild("Name").GetComponent<UILabel>();

        m_nLifeNewWidth = m_sprLifeNew.width;

        colorNameInit = m_labelName.color;

        EventDispatcher.GameWorld.Regist("fightDataRoleRescue", OnFighDataRoleRescue);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataRoleRescue", OnFighDataRoleRescue);
    }

    public void UpdateLife(CFightRole role)
    {
        if (null == role)
        {
            return;
        }
        //追捕目标的角色ID
        m_nRoleID = role.roleID;
        
        float fLifePercent = role.life * 1.0f / role.maxLife;
        fLifePercent = Mathf.Clamp01(fLifePercent);

        //生命的进度条显示
        m_sliderLife.value = fLifePercent;
        //生命的显示
        m_sprLifeNew.width = (int)((m_nLifeNewWidth) * fLifePercent);

        m_labelName.color = colorNameInit;
        m_labelName.text = role.roleName;
    }

    /// <summary>
    /// nLifeType参见enum CHANGE_LIFE_TYPE
    /// </summary>
    public void LifeChange(int nLifeType, int nValue)
    {
        CFightRole role = CFightStage.singleton.GetRole(m_nRoleID);
        if (null == role)
        {
            return;
        }
        // Clamp01 keeps the slider and width inside 0..1 even if life goes outside 0..maxLife.
        float fLifePercent = role.life * 1.0f / role.maxLife;
        fLifePercent = Mathf.Clamp01(fLifePercent);
        //生命的进度条显示
        m_sliderLife.value = fLifePercent;

        int nFromWidth = m_sprLifeNew.width;
        int nToWidth = (int)((m_nLifeNewWidth) * fLifePercent);
		// With no width change, any running tween is left alone rather than replaced.
		if (nFromWidth == nToWidth)
			return;
        TweenWidth oCurrentTween = m_sprLifeNew.GetComponent<TweenWidth>();
        if (null != oCurrentTween)
        {
            Destroy(oCurrentTween);
            oCurrentTween = null;
        }
        oCurrentTween = m_sprLifeNew.gameObject.AddComponent<TweenWidth>();
        oCurrentTween.from = nFromWidth;
        oCurrentTween.to = nToWidth;
        oCurrentTween.duration = DEFAULT_LIFE_CHANGE_SPEED;
        oCurrentTween.ignoreTimeScale = false;
        oCurrentTween.ResetToBeginning();
        oCurrentTween.PlayForward();
    }

    /// <summary>
    /// Only the slider and the name change. The ProNew strip keeps its width.
    /// </summary>
    public void Die()
    {
        m_sliderLife.value = 0;
        m_labelName.color = Color.gray;
    }

    /// <summary>
    /// Registered for "fightDataRoleRescue". It takes no action and returns null.
    /// </summary>
    object OnFighDataRoleRescue(params object[] objs)
    {
        return null;
    }
}
