/*
 * Shows a boss life bar split into stages: the maximum life is divided into nBossStage equal
 * segments, the slider shows how full the current segment is, and a stage counter with cycling
 * sprite colours shows how many segments remain. UpdateLife sets everything at once from a role,
 * while LifeChange only records the new life and raises a flag. Update then starts a width tween
 * on the ProNew sprite whenever no tween is running. The tween's finish callback steps the stage
 * and raises the flag again, so a large change moves one segment per tween. World boss fights add
 * a damage tip and a hidden-life mode.
 */
using UnityEngine;

public class FightHudMainPanelSubLifeRoleBoss : MonoBehaviour 
{
    /// <summary>
    /// 最大Boss阶段
    /// </summary>
    private const int MAX_BOSS_STAGE = 1000;
    /// <summary>
    /// 最小Boss阶段
    /// </summary>
    private const int MIN_BOSS_STAGE = 1;
    /// <summary>
    /// Boss血条个数。对某些Boss，它的血条阶段很多，图片显示需要有图片循环，这个值为循环图片的个数
    /// </summary>	
    private const int MAX_BOSS_LIFE_COLOR = 5; 
    /// <summary>
    /// 血条动画时间
    /// </summary>	    
	private const float fLifeChangeSpeed = 0.5f;
    /// <summary>
    /// boss死亡血条行进动画时间
    /// </summary>	    
	private const float fLifeChangeSpeedBossDie = 0.1f;
    /// <summary>
    /// 血值字符串格式
    /// </summary>	    
	private const string STR_LIFE = "{0:f}%";   
    /// <summary>
    /// 未知血量字符串
    /// </summary>	  
    private const string STR_LIFE_UNKNOW = "???";
    /// <summary>
    /// Boss血条颜色字符串
    /// </summary>	  
    private const string STR_BOSS_LIFE_BAR = "bossxd";
    /// <summary>
    /// Boss血条颜色字符串
    /// </summary>	  
    private const string STR_BOSS_LIFE_BAR_1 = "bossxd1";
    /// <summary>
    /// Boss血条颜色字符串
    /// </summary>	  
    private const string STR_BOSS_LIFE_BAR_2 = "bossxd2";
    /// <summary>
    /// Boss血条颜色字符串
    /// </summary>	  
    private const string STR_BOSS_LIFE_BAR_3 = "bossxd3";
    /// <summary>
    /// Boss血条颜色字符串
    /// </summary>	 
    private const string STR_BOSS_LIFE_BAR_4 = "bossxd4";
    /// <summary>
    /// Boss血条颜色字符串
    /// </summary>	
	private const string STR_BOSS_LIFE_BAR_5 = "bossxd5";           
    /// <summary>
    /// Boss血条，显示为Boss时使用的血条
    /// </summary>
    private UISlider m_sliderLifeBoss = null;
    /// <summary>
    /// Boss血条背景，显示为Boss时使用的血条背景
    /// </summary>
    private UISprite m_sprBackgoundBoss = null;
    /// <summary>
    /// Boss血条前景，显示为Boss时使用的血条前景
    /// </summary>
    private UISprite m_sprForegoundBoss = null;
    /// <summary>
    /// Boss新血，显示为Boss时使用的血条的血值显示
    /// </summary>
    private UISprite m_sprLifeNewBoss = null;
    /// <summary>
    /// Boss头像，显示为Boss时使用的怪物头像
    /// </summary>
    private UITexture m_imgHeadBoss = null;
    /// <summary>
    /// Boss名称，显示为Boss时使用的怪物名称
    /// </summary>
    private UILabel m_labelNameBoss = null;
    /// <summary>
    /// Boss阶段，显示为Boss时使用的boss阶段
    /// </summary>
    private UILabel m_labelStageBoss = null;
    /// <summary>
    /// Boss为阶段，显示为Boss时使用的boss阶段位数字的百分比
    /// </summary>
    private UILabel m_labelProcentBoss = null;
    /// <summary>
    /// Boss伤害提示
    /// </summary>
    private UILabel m_labelBOSSDamageTip = null;
    /// <summary>
    /// 显示Boss阶段时，血条的宽度。后台数据血条下降往下降低一格
    /// </summary>
    int m_nLifeNewWidthBoss = 0;
    /// <summary>
    /// 血条的总阶段数
    /// </summary>
    int m_nBossStage = 0;
    /// <summary>
    /// 当前血条的阶段数，第几阶段m_nLifeStageBossCur越大越往前
    /// </summary>
    int m_nBossStageCur = 0;
    /// <summary>
    /// Boss总血量
    /// </summary>
    int m_nBossMaxLife = 0;
    /// <summary>
    /// Boss当前血量
    /// </summary>
    int m_nBossLife = 0;
    /// <summary>
    /// Boss血条状态改变，显示下一状态时需要加变动血条
    /// </summary>
    bool m_bLifeChangeBoss = false;
    /// <summary>
    /// Boss血条变动完毕
    /// </summary>
    bool m_bLifeChangeBossTween = false;
    /// <summary>
    /// 血量未知
    /// </summary>
    bool m_bLifeUnknow = false;

    //对应的roleid
    private long m_nRoleID = 0;

    private void Awake()
    {
        m_sliderLifeBoss = transform.FindChild("Life").GetComponent<UISlider>();
        m_sprBackgoundBoss = m_sliderLifeBoss.transform.FindChild("Background").GetComponent<UISprite>();
        m_sprForegoundBoss = m_sliderLifeBoss.transform.FindChild("Foreground").GetComponent<UISprite>();
        m_sprLifeNewBoss = m_sliderLifeBoss.transform.FindChild("ProNew").GetComponent<UISprite>();
        m_imgHeadBoss = m_sliderLifeBoss.transform.FindChild("Head").GetComponent<UITexture>();
        m_labelNameBoss = m_sliderLifeBoss.transform.FindChild("Name").GetComponent<UILabel>();
        m_labelStageBoss = m_sliderLifeBoss.transform.FindChild("Stage").GetComponent<UILabel>();
        m_labelProcentBoss = m_sliderLifeBoss.transform.FindChild("Procent").GetComponent<UILabel>();
        m_labelBOSSDamageTip = m_sliderLifeBoss.transform.FindChild("BOSSDamageTip").GetComponent<UILabel>();

        // The prefab's ProNew width stands for one full segment; every later width is this value
        // times a fill from 0 to 1.
        m_nLifeNewWidthBoss = m_sprLifeNewBoss.width;

        // The damage tip starts invisible; only UpdateLife in a world boss fight sets alpha to 1,
        // and UpdateBossDamageTip does nothing while alpha is 0.
        m_labelBOSSDamageTip.alpha = 0;
    }

    private void Update()
    {
        // A new tween starts only after the previous one has finished, so changes that arrive
        // mid-tween are merged into one later tween toward the latest life.
        if (m_bLifeChangeBoss && !m_bLifeChangeBossTween)
        {
            OnLifeChangeBoss();
            m_bLifeChangeBoss = false;
        }
    }

    /// <summary>
    /// boss死亡
    /// </summary>
    public void Die()
    {
        // Removing the tween and clearing its flag lets the next Update start a fresh tween at
        // once. With life 0 that tween uses the short death duration, its finish steps down to
        // stage 1, and the chain ends by sending the destroy event.
        m_nBossLife = 0;
        //清除动画
        m_bLifeChangeBossTween = false;
        TweenWidth tweenWidth = m_sprLifeNewBoss.GetComponent<TweenWidth>();
        if (null != tweenWidth)
        {
            Destroy(tweenWidth);
            tweenWidth = null;
        }

        m_bLifeChangeBoss = true;
        // Writes 0.00% directly, even when the life would otherwise be shown as unknown.
        m_labelProcentBoss.text = string.Format(STR_LIFE, 0.0f);
    }

    /// <summary>
    /// 更新血量
    /// </summary>
    public void UpdateLife(CFightRole role)
    {
        if (null == role)
        {
            return;
        }

        m_nRoleID = role.roleID;
        m_sliderLifeBoss.gameObject.SetActive(true);
        m_nBossMaxLife = role.maxLife;

        // Hidden-life mode and the stage label are reset on each call, and only the matching fight
        // type below turns them back on.
        int nTypeDuplicateType = CData.fight.GetDuplicateType();
        m_bLifeUnknow = false;
        m_labelStageBoss.alpha = 1;
        switch (nTypeDuplicateType)
        {
            case CDuplicateTypeUnitConfig.DUPLICATE_TYPE11_WORLD_BOSS:
                {
                    m_labelBOSSDamageTip.alpha = 1;
                    UpdateBossDamageTip();
                    break;
                }
            case CDuplicateTypeUnitConfig.DUPLICATE_TYPE12_WORLD_BOSS_INNER:
                {
                    // Life is turned into thousandths of the maximum, with negative life counted
                    // as 0. Example: life 900 of 1000 gives 900; if that exceeds
                    // nWorldBossLifeShow, the percent reads ??? and the stage label is hidden,
                    // which also stops UpdateLifeBossColor from writing it.
                    int nLife = Mathf.Max(0, role.life);
                    if (role.maxLife > 0 && (int)((float)nLife / (float)role.maxLife * 1000) > CConfig.Config.nWorldBossLifeShow)
                    {
                        m_bLifeUnknow = true;
                        m_labelStageBoss.alpha = 0;
                    }
                }
                break;
        }

        // When no config is found for the fight's duplicate ID, nBossStage keeps its previous
        // value; either way it is then clamped to 1..1000.
        CDuplicateTypeUnitConfig stDuplicateTypeCfg = CConfig.DuplicateType.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
        if (stDuplicateTypeCfg != null)
        {
            m_nBossStage = stDuplicateTypeCfg.nBossStage;
        }

        if (m_nBossStage > MAX_BOSS_STAGE)
        {
            m_nBossStage = MAX_BOSS_STAGE;
        }
        if (m_nBossStage < MIN_BOSS_STAGE)
        {
            m_nBossStage = MIN_BOSS_STAGE;
        }

        // Example: maxLife 1000 with 4 stages gives 250 per stage; life 620 gives 620/250 = 2.48,
        // rounded up to stage 3.
        float fBossStageLifeValue = (float)role.maxLife / (float)m_nBossStage;
        m_nBossStageCur = Mathf.CeilToInt((float)(role.life / fBossStageLifeValue));
        // Clamping to at least 1 keeps life 0 on stage 1 with an empty bar, because CeilToInt(0)
        // is 0.
        if (m_nBossStageCur > MAX_BOSS_STAGE)
        {
            m_nBossStageCur = MAX_BOSS_STAGE;
        }
        if (m_nBossStageCur < MIN_BOSS_STAGE)
        {
            m_nBossStageCur = MIN_BOSS_STAGE;
        }

        //当前血量在当前血条的阶段
        float fLifeCur = (float)(m_nBossStageCur - MIN_BOSS_STAGE) * fBossStageLifeValue; //当前血量在当前血条的阶段
        // Continuing the example, the floor of stage 3 is 2*250 = 500, so the fill is
        // (620-500)/250 = 0.48; the cap keeps the fill to at most one full segment.
        float fLifeBossNew = (float)(role.life - fLifeCur) / fBossStageLifeValue; //用于显示血条的实际血量
        if (fLifeBossNew > 1.0f)
        {
            fLifeBossNew = 1.0f;
        }
        m_sliderLifeBoss.value = fLifeBossNew;
        m_sprLifeNewBoss.width = (int)(m_nLifeNewWidthBoss * fLifeBossNew);
        // The percent is of total life, not of the segment: 620 of 1000 shows 62.00%.
        m_labelProcentBoss.text = m_bLifeUnknow?STR_LIFE_UNKNOW:string.Format(STR_LIFE, role.life * 100.0f / role.maxLife);

        UpdateLifeBossColor();

        //读取资源
        CMonsterDataUnitConfig monsterData = CConfig.MonsterData.GetMonsterTypeByID(role.roleTypeID);
        CResManager.singleton.LoadRoleFaceHUDUIRes(m_imgHeadBoss, role.lookface);
        m_labelNameBoss.text = role.roleName;
    }

    /// <summary>
    /// 更新BOSS伤害信息
    /// </summary>
    public void UpdateBossDamageTip()
    {
		//当前行为BOSS伤害排行情况时更新
		if(0 == m_labelBOSSDamageTip.alpha)
			return;

        // Reads life from the stage role rather than the cached fields, so it gives the same
        // result whether called from UpdateLife or LifeChange.
        CFightRole flightRole = CFightStage.singleton.GetRole(m_nRoleID);
        if (null == flightRole)
        {
            return;
        }
        // Percent of life lost, rounded: maxLife 2000 and life 1300 give 700*100/2000 = 35.
        int nPercent = Mathf.RoundToInt((float)(flightRole.maxLife - flightRole.life) * 100 / flightRole.maxLife);

        int nAwardType = CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_1;
        // Walks the award types PRIZE_1..PRIZE_5 in order. Each type whose data0/10 threshold is
        // reached (data0 of 0 is skipped) moves the result to the following type, so the result is
        // the tier after the highest one reached. Example: thresholds 10, 30 and 50 with 35
        // percent lost give PRIZE_3.
        for (int nLoop = CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_1; nLoop <= CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_5; ++nLoop)
        {
            CAwardUnitConfig itemConfig = CConfig.Award.GetUniqueAwardByTypeID(nLoop);
            if (itemConfig != null)
            {
                if (itemConfig.data0 != 0 && nPercent >= itemConfig.data0 / 10)
                    nAwardType = nLoop + 1;
            }
        }

        // Once PRIZE_5's threshold is met, the result would pass the range, so it is held at
        // PRIZE_5 and the tip repeats that threshold.
        if (nAwardType > CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_5)
            nAwardType = CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_5;

        CAwardUnitConfig nextAwardConfig = CConfig.Award.GetUniqueAwardByTypeID(nAwardType);
        if (nextAwardConfig != null)
        {
            // The localized format receives the percent of life lost and the next tier's
            // threshold.
            m_labelBOSSDamageTip.text = CConfig.CString.FormatStr("fightHUDBossDamageTip", nPercent, nextAwardConfig.data0 / 10);
        }
    }
    /// <summary>
    /// 怪物血量改变
    /// </summary>
    public void LifeChange(int nLifeType, int nValue)
    {
        // nLifeType and nValue are not used; the current life is read from the stage role.
        CFightRole flightRole = CFightStage.singleton.GetRole(m_nRoleID);
        if (null == flightRole)
        {
            return;
        }

        m_nBossMaxLife = flightRole.maxLife;
        m_nBossLife = flightRole.life;
        m_labelProcentBoss.text = m_bLifeUnknow ? STR_LIFE_UNKNOW : string.Format(STR_LIFE, flightRole.life * 100.0f / flightRole.maxLife);
        UpdateBossDamageTip();
        // Only marks the change; Update animates it once no tween is running.
        m_bLifeChangeBoss = true;
    }

    /// <summary>
    /// 刷新血条颜色
    /// </summary>
    private void UpdateLifeBossColor()
    {
        // Stage 1 and below use the plain bar sprite as background, unlike the cycling pairs.
        if (m_nBossStageCur <= 1)
        {
            m_sprBackgoundBoss.spriteName = STR_BOSS_LIFE_BAR;
            m_sprForegoundBoss.spriteName = STR_BOSS_LIFE_BAR_1;
        }
        else
        {
            // Higher stages cycle by stage mod 5. Example: stage 3 gives background bar 3 and
            // foreground bar 4, while stage 2's foreground is bar 3, so the segment uncovered by
            // stepping down matches what was behind it.
            int nBassStageColor = m_nBossStageCur % MAX_BOSS_LIFE_COLOR;
            if (nBassStageColor == 0)
            {
                m_sprBackgoundBoss.spriteName = STR_BOSS_LIFE_BAR_5;
                m_sprForegoundBoss.spriteName = STR_BOSS_LIFE_BAR_1;
            }
            else if (nBassStageColor == 1)
            {
                m_sprBackgoundBoss.spriteName = STR_BOSS_LIFE_BAR_1;
                m_sprForegoundBoss.spriteName = STR_BOSS_LIFE_BAR_2;
            }
            else if (nBassStageColor == 2)
            {
                m_sprBackgoundBoss.spriteName = STR_BOSS_LIFE_BAR_2;
                m_sprForegoundBoss.spriteName = STR_BOSS_LIFE_BAR_3;
            }
            else if (nBassStageColor == 3)
            {
                m_sprBackgoundBoss.spriteName = STR_BOSS_LIFE_BAR_3;
                m_sprForegoundBoss.spriteName = STR_BOSS_LIFE_BAR_4;
            }
            else if (nBassStageColor == 4)
            {
                m_sprBackgoundBoss.spriteName = STR_BOSS_LIFE_BAR_4;
                m_sprForegoundBoss.spriteName = STR_BOSS_LIFE_BAR_5;
            }
        }
        // The stage label is not written while it is hidden in unknown-life mode.
        if(m_labelStageBoss.alpha > 0)
            m_labelStageBoss.text = string.Format("x{0:d}", m_nBossStageCur);
    }
   
    /// <summary>
    /// 血条动画完成
    /// </summary>
    private void OnChangeLifeBossTweenFinish()
    {
        // Runs when the width tween ends. If life is below the current segment's floor, the stage
        // drops by one; if it is above the ceiling, the stage rises. In both cases the bar resets
        // to full width and the flag makes Update tween again, so stages move one per tween.
        // Example: 250 per stage, stage 3 and life 100 step 3→2→1, then a tween to 0.4.
        m_bLifeChangeBossTween = false;
        float fBossStageLifeValue = (float)(m_nBossMaxLife * 1.0f / m_nBossStage);
        float fLifeCur = (float)(m_nBossStageCur - MIN_BOSS_STAGE) * fBossStageLifeValue; //当前血量在当前血条的阶段
        float fLifeCurMax = (float)(m_nBossStageCur) * fBossStageLifeValue; //当前血条阶段的血量上限
        if (m_nBossLife < fLifeCur)//血条变少
        {
            m_nBossStageCur--;
            m_sprLifeNewBoss.width = m_nLifeNewWidthBoss;
            UpdateLifeBossColor();
            m_bLifeChangeBoss = true;
        }
        else if (m_nBossLife > fLifeCurMax) //血条变多了
        {
            m_nBossStageCur++;
            m_sprLifeNewBoss.width = m_nLifeNewWidthBoss;
            UpdateLifeBossColor();
            m_bLifeChangeBoss = true;
        }

        // This is true only on the first stage with life 0, so the HUD is told to remove this
        // role's bar after the draining animation.
        if (fLifeCur <= float.Epsilon && m_nBossLife == 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("fightHudPanelUIDestoryLife", m_nRoleID);
        }
    }

    /// <summary>
    /// 血量改变
    /// </summary>
    private void OnLifeChangeBoss()
    {
        float fTarget = 0.0f;

        float fBossStageLifeValue = (float)(m_nBossMaxLife * 1.0f / m_nBossStage);
        float fLifeCur = (float)(m_nBossStageCur - MIN_BOSS_STAGE) * fBossStageLifeValue; //当前血量在当前血条的阶段
        float fLifeCurMax = (float)(m_nBossStageCur) * fBossStageLifeValue; //当前血条阶段的血量上限

        // The target fill lies within the current segment: below the floor the bar empties, above
        // the ceiling it fills, and the finish callback then moves the stage.
        if (m_nBossLife >= fLifeCur)
        {
            if (m_nBossLife <= fLifeCurMax)
            {
                fTarget = (m_nBossLife - fLifeCur) / fBossStageLifeValue;
            }
            else
            {
                fTarget = 1.0f;
            }
        }
        else
        {
            fTarget = 0.0f;
        }


        m_sliderLifeBoss.value = fTarget;
        // The tween starts from the width now on screen, which may be a partial width or the full
        // width set by a stage step.
        int m_nSrc = m_sprLifeNewBoss.width;
        int m_nDes = (int)(m_nLifeNewWidthBoss * fTarget);

        //清除动画
        TweenWidth tweenWidthBoss = m_sprLifeNewBoss.GetComponent<TweenWidth>();
        // Any running tween is destroyed so that only the new TweenWidth drives the sprite.
        if (null != tweenWidthBoss)
        {
			Destroy (tweenWidthBoss);
			tweenWidthBoss = null;
        }

        tweenWidthBoss = m_sprLifeNewBoss.gameObject.AddComponent<TweenWidth>();
        tweenWidthBoss.from = m_nSrc;
        tweenWidthBoss.to = m_nDes;
        //boss死亡血条行进动画
        tweenWidthBoss.duration = (m_nBossLife <= 0) ? fLifeChangeSpeedBossDie : fLifeChangeSpeed;
        tweenWidthBoss.ignoreTimeScale = false;
        tweenWidthBoss.onFinished.Clear();
        // Each tween reports completion to OnChangeLifeBossTweenFinish, which decides whether
        // another stage step is needed.
        tweenWidthBoss.onFinished.Add(new EventDelegate(OnChangeLifeBossTweenFinish));
        tweenWidthBoss.ResetToBeginning();
        tweenWidthBoss.PlayForward();

        // Set after starting, so Update waits for the finish callback before it starts another
        // tween.
        m_bLifeChangeBossTween = true;
    }
}
