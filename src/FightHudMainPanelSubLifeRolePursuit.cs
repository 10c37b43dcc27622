/*
 * Draws a boss life bar split into 1 to 7 stacked segments, each showing one equal share of max
 * life with its own sprite. UpdateLife sets up the segment count, the current segment, the widths,
 * the name and the face. LifeChange and Die only store the new life and raise bLifeChange. Update
 * then runs OnLifeChange once no tween is playing. OnLifeChange snaps uiSpriteLifeNew and tweens
 * uiSpriteLife toward the target. When that tween ends, the code moves one segment down or up if
 * life has left the current one, and raises the flag again, so a large hit drains segment by
 * segment.
 */
using UnityEngine;

public class FightHudMainPanelSubLifeRolePursuit : MonoBehaviour
{
    const float MIN_WARNING_LIFE_PRECENT = 0.3f;
    const float fLifeChangeSpeed = 0.5f;
    const int MAX_STAGE = 7;
    const int MIN_STAGE = 1;
    UITexture uiTextureHead;
    UILabel uiLabelName;

    UISprite uiSpriteLife;
    UISprite uiSpriteLifeNew;
    UISprite uiSpriteLifeLast;
    UILabel uiLabelPrecent;
    /// <summary>
    /// Full bar width, read in Awake before any resize; every later width is a fraction of it.
    /// </summary>
    int nLifeNewWidth;

    /// <summary>
    /// 追捕目标的角色ID
    /// </summary>
    long nRoleID;
    int nDepthBase;

    /// <summary>
    /// Number of segments, kept in 1..MAX_STAGE. nStageCur is the segment the bar is showing now,
    /// where 1 is the lowest.
    /// </summary>
    int nStage;
    int nStageCur;
    int nLife;
    int nMaxLife;
    /// <summary>
    /// Set when a new life value waits to be drawn; Update clears it after starting a tween.
    /// bLifeChangeTween keeps a second tween from starting until the running one ends.
    /// </summary>
    bool bLifeChange;
    bool bLifeChangeTween;
    void Awake()
    {
        uiTextureHead = transform.FindChild("head").GetComponent<UITexture>();
        uiLabelName = transform.FindChild("name").GetComponent<UILabel>();

        uiSpriteLife = transform.FindChild("life").GetComponent<UISprite>();
        uiSpriteLifeNew = transform.FindChild("lifeNew").GetComponent<UISprite>();
        uiSpriteLifeLast = transform.FindChild("lifeLast").GetComponent<UISprite>();
        uiLabelPrecent = transform.FindChild("precent").GetComponent<UILabel>();


        nLifeNewWidth = uiSpriteLifeNew.width;
    }

    public void UpdateLife(int nDepth, CFightRole role)
    {
        if (null == role)
        {
            return;
        }
        nDepthBase = nDepth;
        //追捕目标的角色ID
        nRoleID = role.roleID;
        nMaxLife = role.maxLife;
        // Each call adds nDepth to the depth each widget has at that moment, so repeated calls
        // stack the offset.
        UIWidget[] listWidget = gameObject.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < listWidget.Length; i++)
        {
            listWidget[i].depth += nDepthBase;
        }

        // If the duplicate config is not found, nStage keeps its previous value (0 on the first
        // call), and the clamp below raises that to 1.
        var duplicate = CConfig.DuplicateType.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
        if (duplicate != null)
        {
            nStage = duplicate.nBossStage;
        }

        if (nStage > MAX_STAGE)
        {
            nStage = MAX_STAGE;
        }

        if (nStage < MIN_STAGE)
        {
            nStage = MIN_STAGE;
        }

        // Example: maxLife 1000 and 4 stages give 250 per segment. Life 600 gives CeilToInt(2.4) =
        // 3. Life 0 gives 0, which is clamped to 1.
        float fStageLife = role.maxLife * 1.0f / nStage;
        nStageCur = Mathf.CeilToInt(role.life/fStageLife);
        if (nStageCur > MAX_STAGE)
        {
            nStageCur = MAX_STAGE;
        }
        if (nStageCur < MIN_STAGE)
        {
            nStageCur = MIN_STAGE;
        }

        float nStartStageLife = (nStageCur - 1) * fStageLife;
        // Continuing the example: segment 3 starts at 500, so (600 - 500) / 250 = 0.4 of the full
        // width.
        float fWidthPercent = (role.life - nStartStageLife) / fStageLife;
        fWidthPercent = Mathf.Clamp01(fWidthPercent);

        //生命的文字显示
        uiLabelPrecent.text = string.Format("{0:f}%", role.life * 100f / role.maxLife);
        //用于改变生命颜色
        uiSpriteLifeNew.width = Mathf.RoundToInt((nLifeNewWidth) * fWidthPercent);
        // Both sprites start at the same width, so no lagging strip shows until the first change.
        uiSpriteLife.width = Mathf.RoundToInt((nLifeNewWidth) * fWidthPercent);
        UpdateLifeColor();

        int nFace = 0;
        CMonsterDataUnitConfig monsterConfig = CConfig.MonsterData.GetMonsterTypeByID(role.roleTypeID);
        if (monsterConfig != null)
        {
            nFace = monsterConfig.nLookface;
        }
        uiTextureHead.color = Color.white;
        CResManager.singleton.LoadRoleFaceHUDUIRes(uiTextureHead, nFace);
        uiLabelName.text = role.roleName;
    }

    /// <summary>
    /// uiSpriteLifeNew gets the sprite for the current segment, and uiSpriteLifeLast gets the one
    /// for the segment below, so the next colour shows as the bar drains. Stage 1 has nothing
    /// beneath it.
    /// </summary>
    void UpdateLifeColor()
    {
        if (nStageCur <= MIN_STAGE)
        {
            uiSpriteLifeNew.spriteName = "sss1";
            uiSpriteLifeLast.spriteName = string.Empty;
        }
        else if (nStageCur == 2)
        {
            uiSpriteLifeNew.spriteName = "sss2";
            uiSpriteLifeLast.spriteName = "sss1";
        }
        else if (nStageCur == 3)
        {
            uiSpriteLifeNew.spriteName = "sss3";
            uiSpriteLifeLast.spriteName = "sss2";
        }
        else if (nStageCur == 4)
        {
            uiSpriteLifeNew.spriteName = "sss4";
            uiSpriteLifeLast.spriteName = "sss3";
        }
        else if (nStageCur == 5)
        {
            uiSpriteLifeNew.spriteName = "sss5";
            uiSpriteLifeLast.spriteName = "sss4";
        }
        else if (nStageCur == 6)
        {
            uiSpriteLifeNew.spriteName = "sss6";
            uiSpriteLifeLast.spriteName = "sss5";
        }
        else if (nStageCur >= 7)
        {
            uiSpriteLifeNew.spriteName = "sss7";
            uiSpriteLifeLast.spriteName = "sss6";
        }
    }

    /// <summary>
    /// The new life is read from the role found by nRoleID. nLifeType and nValue are not read. If a
    /// tween is running, only nLife changes, and Update picks it up after the tween ends.
    /// </summary>
    public void LifeChange(int nLifeType, int nValue)
    {
        CFightRole role = CFightStage.singleton.GetRole(nRoleID);
        if (null == role)
        {
            return;
        }
        nMaxLife = role.maxLife;
        nLife = role.life;
        bLifeChange = true;
        uiLabelPrecent.text = string.Format("{0:f}%", nLife * 100f / nMaxLife);
    }

    void OnLifeChange()
    {
        // Target fraction within the current segment: 0 if life is below the segment, 1 if above,
        // or the part of the segment that is filled. Crossing into another segment is left to
        // OnChangeLifeTweenFinish.
        float fStageLife = nMaxLife * 1.0f / nStage;
        float nStartStageLife = (nStageCur - 1) * fStageLife;
        float nEndStageLife = nStageCur * fStageLife;
        float fWidthPercent = 0.0f;
        if (nLife >= nStartStageLife)
        {
            if (nLife <= nEndStageLife)
            {
                fWidthPercent = (nLife - nStartStageLife) / fStageLife;
            }
            else
            {
                fWidthPercent = 1.0f;
            }
        }
        else
        {
            fWidthPercent = 0.0f;
        }
        uiSpriteLifeNew.width = Mathf.RoundToInt((nLifeNewWidth) * fWidthPercent);
        int nFromWidth = uiSpriteLife.width;
        int nToWidth = (int)((nLifeNewWidth) * fWidthPercent);
        TweenWidth oCurrentTween = uiSpriteLife.GetComponent<TweenWidth>();
        // The old tween is removed first, so only one TweenWidth drives the width.
        if (null != oCurrentTween)
        {
            Destroy(oCurrentTween);
            oCurrentTween = null;
        }
        oCurrentTween = uiSpriteLife.gameObject.AddComponent<TweenWidth>();
        oCurrentTween.from = nFromWidth;
        oCurrentTween.to = nToWidth;
        oCurrentTween.duration = fLifeChangeSpeed;
        oCurrentTween.ignoreTimeScale = false;
        oCurrentTween.onFinished.Clear();
        oCurrentTween.onFinished.Add(new EventDelegate(OnChangeLifeTweenFinish));
        oCurrentTween.ResetToBeginning();
        oCurrentTween.PlayForward();
        bLifeChangeTween = true;
    }
    /// <summary>
    /// 一格血变完，就检查是否还够一格血
    /// </summary>
    void OnChangeLifeTweenFinish()
    {
        bLifeChangeTween = false;
        float fStageLife = nMaxLife * 1.0f / nStage;
        float nStartStageLife = (nStageCur - 1) * fStageLife;
        float nEndStageLife = nStageCur * fStageLife;
        // Example with 250 per segment at stage 3: life 300 is below 500, so the stage drops to 2,
        // the bar refills, and the next pass tweens to (300 - 250) / 250 = 0.2.
        if (nLife < nStartStageLife)
        {
            nStageCur--;
            uiSpriteLife.width = nLifeNewWidth;
            UpdateLifeColor();
            bLifeChange = true;
        }
        else if (nLife > nEndStageLife)
        {
            nStageCur++;
            uiSpriteLife.width = nLifeNewWidth;
            UpdateLifeColor();
            bLifeChange = true;
        }
    }

    public void Die()
    {
        uiTextureHead.color = Color.black;
        // With life 0, the tween chain steps down one segment at a time to stage 1. There, a start
        // of 0 stops it with an empty bar.
        nLife = 0;
        bLifeChange = true;
        uiLabelPrecent.text = string.Format("{0:f}%", 0f);
    }
    void Update()
    {
        // This runs at most one OnLifeChange per frame, and never while a width tween is playing.
        if (bLifeChange && !bLifeChangeTween)
        {
            OnLifeChange();
            bLifeChange = false;
        }
    }
}
