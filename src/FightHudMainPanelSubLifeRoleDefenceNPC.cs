/*
 * Shows a defence NPC's life bar. UpdateLife sets the slider, the ProNew sprite width and the name
 * from a role and remembers its ID. LifeChange reads that role again and tweens the sprite width
 * toward the new life fraction, and Die turns the name grey. When the bar reaches zero, the sprite
 * is hidden after the tween time, and a later LifeChange shows it again.
 */
using UnityEngine;

/// <summary>
/// 防守npc ui
/// </summary>
public class FightHudMainPanelSubLifeRoleDefenceNPC : MonoBehaviour 
{
    /// <summary>
    /// 默认血量更新时间
    /// </summary>
    private const float DEFAULT_LIFE_CHANGE_SPEED = 0.5f;

    private UILabel m_labelName;        //名称
    private UISlider m_sliderLife;      //slider血条
    private UISprite m_sprLifeNew;      //new血条

    //属性
    private long m_nRoleID = 0;
    private Color m_colorNameInit = Color.white;
    private int m_nLifeNewWidth = 0;

    private void Awake()
    {
        m_sliderLife = transform.FindChild("Life").GetComponent<UISlider>();
        m_sprLifeNew = m_sliderLife.transform.FindChild("ProNew").GetComponent<UISprite>();
        m_labelName = m_sliderLife.transform.FindChild("Name").GetComponent<UILabel>();

        // The prefab width stands for full life, and the initial name colour is saved so that
        // UpdateLife can undo Die's grey.
        m_nLifeNewWidth = m_sprLifeNew.width;
        m_colorNameInit = m_labelName.color;

        EventDispatcher.GameWorld.Regist("operaUIShowEffectDefenceNPC", OnFighDataEffectDefenceTip);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("operaUIShowEffectDefenceNPC", OnFighDataEffectDefenceTip);
    }

    /// <summary>
    /// 更新血条
    /// </summary>
    public void UpdateLife(CFightRole role)
    {
        if (null == role)
        {
            return;
        }

        m_nRoleID = role.roleID;

        // Fraction of life, clamped to 0..1: 300 of 1200 gives 0.25, so the sprite gets a quarter
        // of the full width.
        float fLife = role.life * 1.0f / role.maxLife;
        fLife = Mathf.Clamp01(fLife);

        m_sliderLife.value = fLife;
        m_sprLifeNew.width = (int)(m_nLifeNewWidth * fLife);
        m_labelName.color = m_colorNameInit;
        m_labelName.text = role.roleName;
    }
    /// <summary>
    /// 血量改变
    /// </summary>
    public void LifeChange(int nLifeType, int nValue)
    {
        CFightRole flightRole = CFightStage.singleton.GetRole(m_nRoleID);
        if (null == flightRole)
        {
            return;
        }

        float fLife = flightRole.life * 1.0f / flightRole.maxLife;
        fLife = Mathf.Clamp01(fLife);

        m_sliderLife.value = fLife;

        int nSrc = m_sprLifeNew.width;
        int nDes = (int)(m_nLifeNewWidth * fLife);

        // No tween is started when the pixel width would not change.
        if (nSrc == nDes)
        {
            return;
        }

        //清除动画
        TweenWidth tweenWidthSelf = m_sprLifeNew.GetComponent<TweenWidth>();
        if (null != tweenWidthSelf)
        {
            Destroy(tweenWidthSelf);
            tweenWidthSelf = null;
        }
        // Shown again in case an earlier drop to zero hid it.
        Utils.SetActiveSafety(m_sprLifeNew, true);
        tweenWidthSelf = m_sprLifeNew.gameObject.AddComponent<TweenWidth>();
        tweenWidthSelf.from = nSrc;
        tweenWidthSelf.to = nDes;
        tweenWidthSelf.duration = DEFAULT_LIFE_CHANGE_SPEED;
        tweenWidthSelf.ignoreTimeScale = false;
        tweenWidthSelf.ResetToBeginning();
        tweenWidthSelf.PlayForward();

        // At zero the sprite is hidden once the tween time has passed; CancelInvoke keeps only the
        // latest pending hide.
        if (nDes <= 0)
        {
            CancelInvoke("HiddenLifeBar");
            Invoke("HiddenLifeBar", DEFAULT_LIFE_CHANGE_SPEED);
        }
    }

    /// <summary>
    /// 防守npc t死亡
    /// </summary>
    public void Die()
    {
        // Leaves the ProNew width alone; only LifeChange changes it.
        m_sliderLife.value = 0;
        m_labelName.color = Color.gray;
    }

    private void HiddenLifeBar()
    {
        Utils.SetActiveSafety(m_sprLifeNew, false);        
    }

    #region fightdata
    private object OnFighDataEffectDefenceTip(params object[] objs)
    {
        return null;
    }
    #endregion
}
