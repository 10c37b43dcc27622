/*
 * Plays battle HUD feedback from global game-world events: a big-skill UI effect when a final
 * skill is cast, a floating "true will" popup when a treasure buff fires, a tip when a skill has
 * no target, and a screen mask on request. For the big skill, OnFightDataFinalSkillCast hides the
 * previous effect and passes the effect and word-colour names to AddBigSkillUIEffect. The first
 * time a name is seen, that method requests the load and creates an empty holder under BigSkill.
 * OnLoadUIEffectComplete later parents the loaded object under that holder and sets the matching
 * loaded flag. Once both flags are true, a coroutine activates both holders at the end of the
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FightHudMainPanelSubBattleStateSkillAppear : MonoBehaviour
{
    /// <summary>
    /// Config value meaning "no effect"; names equal to it are treated like empty strings and never
    /// loaded.
    /// </summary>
    private const string STR_BIG_SKILL_UI_EFFECT_NONE = "0";
    /// <summary>
    /// Effect names of the skill being shown; OnSkillUIEffectFinish hides these holders before the
    /// names are replaced by the next cast.
    /// </summary>
    private string m_strNowSkillUIEffect = null;
    private string m_strNowSkillWordColor = null;
    /// <summary>
    /// Each flag becomes true when its holder already existed or when its load-complete event
    /// arrives; the effect is shown only once both are true.
    /// </summary>
    private bool m_bLoadedSkillUIEffect = false;
    private bool m_bLoadedSkillWordColor = false;
    private GameObject m_goTrueWillSingle = null;
    private GameObject m_goBigSkill = null;

    /// <summary>
    /// Pool of popup clones; an entry is reused only after its alpha tween has finished.
    /// </summary>
    private List<FightHudMainPanelSubBattleStateTrueWillSingle> m_lstTrueWill = new List<FightHudMainPanelSubBattleStateTrueWillSingle>();
    /// <summary>
    /// Effect name to holder object under BigSkill; entries are never removed, so each effect is
    /// loaded once and then toggled on and off.
    /// </summary>
    private Dictionary<string, GameObject> m_dictBigSkill = new Dictionary<string, GameObject>();
    /// <summary>
    /// Names this component has requested; the load-complete event is global, so events for any
    /// other name are ignored.
    /// </summary>
    private List<string> m_lstLoadFx = new List<string>();

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("fightDataFinalSkillCast", OnFightDataFinalSkillCast);
        EventDispatcher.GameWorld.Regist("fightDataEmbitSkillCast", OnFightDataEmbitSkillCast);

        EventDispatcher.GameWorld.Regist("LoadUIEffectComplete", OnLoadUIEffectComplete);
    }

    void OnDestroy()
    {
        // The coroutine was started by its string name, so it can only be stopped by the same
        // string.
        CancelInvoke("OnSkillUIEffectComplete");
        StopCoroutine("OnSkillUIEffectStartCourtine");

        EventDispatcher.GameWorld.UnRegist("fightDataFinalSkillCast", OnFightDataFinalSkillCast);
        EventDispatcher.GameWorld.UnRegist("fightDataEmbitSkillCast", OnFightDataEmbitSkillCast);
        EventDispatcher.GameWorld.UnRegist("LoadUIEffectComplete", OnLoadUIEffectComplete);
    }

    void OnDisable()
    {
        CancelInvoke("OnSkillUIEffectComplete");
        StopCoroutine("OnSkillUIEffectStartCourtine");
    }

    void CreateUI()
    {
        Utils.AttachGameObjectByPath(ref m_goTrueWillSingle, this.transform, "TrueWillSingle");
        // Kept inactive as a template; GetTrueWillSingle clones it.
        Utils.SetActiveSafety(m_goTrueWillSingle, false);

        Utils.AttachGameObjectByPath(ref m_goBigSkill, this.transform, "BigSkill");
    }

    object OnFightDataEmbitSkillCast(params object[] objs)
    {
        // Parameter 0 is the buff ID; zero or negative IDs show nothing.
        int nBuffID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nBuffID > 0)
        {
            CTreasureUpgradeUnitConfig buffUnit = CConfig.TreasureUpgrade.GetUnitByID(nBuffID);
            if (buffUnit != null)
            {
                ShowTrueWill(buffUnit.nBattleIcon);
            }
        }

        return null;
    }

    void ShowTrueWill(int nTrueWillResID)
    {
        // Skipping while hidden avoids cloning popups and starting tweens that nobody sees.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        FightHudMainPanelSubBattleStateTrueWillSingle trueSingle = GetTrueWillSingle();
        if (trueSingle != null)
        {
            trueSingle.ShowTrueWillSingle(nTrueWillResID);
        }
    }

    /// <summary>
    /// The loop does not break, so the last finished entry in list order is returned. Null entries
    /// are skipped. If none is free, the template is cloned. If the clone lacks the component, null
    /// is returned and nothing is added to the pool.
    /// </summary>
    FightHudMainPanelSubBattleStateTrueWillSingle GetTrueWillSingle()
    {
        FightHudMainPanelSubBattleStateTrueWillSingle singleTWill = null;
        for (int i = 0; i < m_lstTrueWill.Count; ++i )
        {
            if (m_lstTrueWill[i] == null)
            {
                continue;
            }
            if (m_lstTrueWill[i].bIsTweenFinish)
            {
                singleTWill = m_lstTrueWill[i];
            }
        }

        if (singleTWill == null)
        {
            GameObject goTWill = NGUITools.AddChild(this.gameObject, m_goTrueWillSingle);
            // AddChild parents the clone under this object; copying the template's local position
            // makes it appear where the template sits.
            goTWill.transform.localPosition = m_goTrueWillSingle.transform.localPosition;
            singleTWill = goTWill.GetComponent<FightHudMainPanelSubBattleStateTrueWillSingle>();
            if (singleTWill != null)
            {
                m_lstTrueWill.Add(singleTWill);
            }
        }

        return singleTWill;
    }

    object OnFightDataFinalSkillCast(params object[] objs)
    {
        int nSkillID = EventDispatcher.GetParamValue<int>(0, objs);
        
        CWuSkillUnitConfig unit = CConfig.Skill.GetWuSkillData(nSkillID);
        if (unit == null)
        {
            return null;
        }
        
        CWuSkillEffectUnitConfig skillEffectUnit = CConfig.SkillEffect.GetWuSkillEffectData(unit.nWuSkillEffectID);
        if (skillEffectUnit != null)
        {
            // Hides the previous skill's holders before the current names are overwritten;
            // otherwise they could no longer be found to hide.
            OnSkillUIEffectFinish();

            // When the effect is empty or "0", nothing new is shown and the old names stay,
            // already hidden.
            if (!string.IsNullOrEmpty(skillEffectUnit.strUIEffect) && skillEffectUnit.strUIEffect.CompareTo(STR_BIG_SKILL_UI_EFFECT_NONE) != 0)
            {
                m_strNowSkillUIEffect = skillEffectUnit.strUIEffect;
                m_strNowSkillWordColor = skillEffectUnit.strWordColor;
                // Both calls always run, so both loads are requested together. Example: the first
                // cast of effect A with colour B returns false twice and waits for two load
                // events; a later cast of the same skill returns true twice and shows at once.
                m_bLoadedSkillUIEffect = AddBigSkillUIEffect(m_strNowSkillUIEffect);
                m_bLoadedSkillWordColor = AddBigSkillUIEffect(m_strNowSkillWordColor);

                if (m_bLoadedSkillUIEffect && m_bLoadedSkillWordColor)
                {
                    OnSkillUIEffectStart();
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns true when nothing needs waiting for: the name is empty or "0", or its holder already
    /// exists. Otherwise it starts the load, creates a holder with an identity local transform and
    /// BigSkill's layer, and returns false. The holder is deactivated in both cases, so only the
    /// coroutine makes it visible.
    /// </summary>
    bool AddBigSkillUIEffect(string strEffect)
    {
        bool bResult = true;

        if (!string.IsNullOrEmpty(strEffect) && strEffect.CompareTo(STR_BIG_SKILL_UI_EFFECT_NONE) != 0)
        {
            GameObject goSkillEffect = null;
            if (!m_dictBigSkill.ContainsKey(strEffect))
            {
                CUIManager.singleton.LoadUIEffectToScene(strEffect);

                goSkillEffect = new GameObject();
                goSkillEffect.transform.parent = m_goBigSkill.transform;
                goSkillEffect.transform.localPosition = Vector3.zero;
                goSkillEffect.transform.localRotation = Quaternion.identity;
                goSkillEffect.transform.localScale = Vector3.one;
                goSkillEffect.layer = m_goBigSkill.layer;
                goSkillEffect.name = strEffect;

                m_dictBigSkill.Add(strEffect, goSkillEffect);

                bResult = false;
            }
            else
            {
                goSkillEffect = m_dictBigSkill[strEffect];
                bResult = true;
            }

            Utils.SetActiveSafety(goSkillEffect, false);
        }

        // Records the name so the matching LoadUIEffectComplete event is accepted.
        AddLoadFx(strEffect);

        return bResult;
    }

    object OnLoadUIEffectComplete(params object[] objs)
    {
        // Parameter 0 is the effect name and parameter 1 is the loaded object.
        string strFx = EventDispatcher.GetParamValue<string>(0, objs);
        if(CheckIsLoadFx(strFx))
        {
            GameObject goFx = EventDispatcher.GetParamValue<GameObject>(1, objs);
            if (!string.IsNullOrEmpty(strFx) && goFx != null)
            {
                // The holder is normally created by AddBigSkillUIEffect; it is created here if it
                // is missing.
                if (!m_dictBigSkill.ContainsKey(strFx))
                {
                    GameObject goSkillEffect = new GameObject();
                    goSkillEffect.transform.parent = m_goBigSkill.transform;
                    goSkillEffect.transform.localPosition = Vector3.zero;
                    goSkillEffect.transform.localRotation = Quaternion.identity;
                    goSkillEffect.transform.localScale = Vector3.one;
                    goSkillEffect.layer = m_goBigSkill.layer;
                    goSkillEffect.name = strFx;

                    m_dictBigSkill.Add(strFx, goSkillEffect);
                }

                GameObject goParent = m_dictBigSkill[strFx];
                if (goParent != null)
                {
                    // Reparenting under the holder means that toggling the holder shows or hides
                    // the loaded effect.
                    goFx.transform.parent = goParent.transform;
                    goFx.transform.localPosition = Vector3.zero;
                    goFx.transform.localRotation = Quaternion.identity;
                    goFx.transform.localScale = Vector3.one;
                    goFx.layer = goParent.layer;
                }

                // If both names are equal, the second AddBigSkillUIEffect call already found the
                // holder and set the colour flag, so only the first flag depends on this event.
                if (strFx.CompareTo(m_strNowSkillUIEffect) == 0)
                {
                    m_bLoadedSkillUIEffect = true;
                }
                else if (strFx.CompareTo(m_strNowSkillWordColor) == 0)
                {
                    m_bLoadedSkillWordColor = true;
                }
                
                // Whichever part finishes loading last triggers the display.
                if (m_bLoadedSkillUIEffect && m_bLoadedSkillWordColor)
                {
                    OnSkillUIEffectStart();
                }
            }
        }

        return null;
    }

    void OnSkillUIEffectStart()
    {
        // Restarting stops any pending activation from an earlier cast before a new one is queued.
        StopCoroutine("OnSkillUIEffectStartCourtine");
        StartCoroutine("OnSkillUIEffectStartCourtine");
    }

    IEnumerator OnSkillUIEffectStartCourtine()
    {
        // Activation is deferred to the end of the current frame.
        yield return new WaitForEndOfFrame();

        if (!string.IsNullOrEmpty(m_strNowSkillUIEffect) && m_dictBigSkill.ContainsKey(m_strNowSkillUIEffect))
        {
            Utils.SetActiveSafety(m_dictBigSkill[m_strNowSkillUIEffect], true);
        }
        if (!string.IsNullOrEmpty(m_strNowSkillWordColor) && m_dictBigSkill.ContainsKey(m_strNowSkillWordColor))
        {
            Utils.SetActiveSafety(m_dictBigSkill[m_strNowSkillWordColor], true);
        }
    }

    /// <summary>
    /// Only deactivates the holders; the loaded children stay in place for the next cast.
    /// </summary>
    void OnSkillUIEffectFinish()
    {
        if (!string.IsNullOrEmpty(m_strNowSkillUIEffect) && m_dictBigSkill.ContainsKey(m_strNowSkillUIEffect))
        {
            Utils.SetActiveSafety(m_dictBigSkill[m_strNowSkillUIEffect], false);
        }
        if (!string.IsNullOrEmpty(m_strNowSkillWordColor) && m_dictBigSkill.ContainsKey(m_strNowSkillWordColor))
        {
            Utils.SetActiveSafety(m_dictBigSkill[m_strNowSkillWordColor], false);
        }
    }

    /// <summary>
    /// Ignores duplicates, so each name appears in the list at most once.
    /// </summary>
    void AddLoadFx(string strFxName)
    {
        if (!m_lstLoadFx.Contains(strFxName))
        {
            m_lstLoadFx.Add(strFxName);
        }
    }

    bool CheckIsLoadFx(string strFxName)
    {
        bool bResult = false;

        if (m_lstLoadFx.Contains(strFxName))
        {
            bResult = true;
        }

        return bResult;
    }
}

/// <summary>
/// A single popup: it loads the name texture, restarts the position and alpha tweens on
/// TextureTrueWill and GameObject/Sprite, then hides itself when TextureTrueWill's alpha tween
/// ends. That end marks the popup as free for reuse.
/// </summary>
public class FightHudMainPanelSubBattleStateTrueWillSingle : MonoBehaviour
{
    private UITexture m_textureTrueWill = null;
    /// <summary>
    /// False from creation until the first finish, so a fresh clone is not handed out again before
    /// it has played once.
    /// </summary>
    private bool m_bIsTweenFinish = false;

    public bool bIsTweenFinish
    {
        get { return m_bIsTweenFinish; }
    }

    public void ShowTrueWillSingle(int nTrueWillResID)
    {
        // Cleared first so GetTrueWillSingle will not pick this popup while it is playing.
        m_bIsTweenFinish = false;

        Utils.AttachComponentByPath<UITexture>(ref m_textureTrueWill, this.transform, "TextureTrueWill");
        CResManager.singleton.LoadTrueWillNameUIRes(m_textureTrueWill, nTrueWillResID);

        TweenPosition tPos = null;
        Utils.AttachComponentByPath<TweenPosition>(ref tPos, this.transform, "TextureTrueWill");
        tPos.ResetToBeginning();
        tPos.enabled = true;

        Utils.AttachComponentByPath<TweenPosition>(ref tPos, this.transform, "GameObject/Sprite", true);
        tPos.ResetToBeginning();
        tPos.enabled = true;

        TweenAlpha tAlpha = null;
        Utils.AttachComponentByPath<TweenAlpha>(ref tAlpha, this.transform, "TextureTrueWill");
        tAlpha.ResetToBeginning();
        tAlpha.enabled = true;
        // Clearing first stops callbacks from stacking on reuse. Only this tween drives
        // completion.
        tAlpha.onFinished.Clear();
        tAlpha.onFinished.Add(new EventDelegate(OnTweenFinish));

        Utils.AttachComponentByPath<TweenAlpha>(ref tAlpha, this.transform, "GameObject/Sprite", true);
        tAlpha.ResetToBeginning();
        tAlpha.enabled = true;
        this.gameObject.SetActive(true);
    }

    void OnTweenFinish()
    {
        m_bIsTweenFinish = true;
        // Setting the flag and hiding the popup go together, and the popup stays in the pool.
        this.gameObject.SetActive(false);
    }
}

/// <summary>
/// Shows a localized tip whenever a skill is cast with no target.
/// </summary>
public class FightHudMainPanelSubBattleTextTip : MonoBehaviour
{
    void Awake()
    {
        RegistEvents();
    }

    void OnDestroy()
    {
        UnRegistEvents();
    }

    void RegistEvents()
    {
        EventDispatcher.GameWorld.Regist("fightDataCastSkillNoTarget", OnEventFightDataCastSkillNoTarget);
    }

    void UnRegistEvents()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataCastSkillNoTarget", OnEventFightDataCastSkillNoTarget);
    }

    object OnEventFightDataCastSkillNoTarget(params object[] objs)
    {
        // activeSelf checks only this object's own flag, not whether its parents are active.
        if (this.gameObject.activeSelf)
        {
            CUIPanelContral.ShowTipByKey("str_fight_hud_main_panel_tip_cast_skill_no_target");
        }

        return null;
    }
}

/// <summary>
/// A screen mask that starts hidden and is shown or hidden by two game-world events, such as those
/// the BGZ intro sends around its tween.
/// </summary>
public class FightHudMainPanelSubBattleUIMask : MonoBehaviour
{
    void Awake()
    {
        Utils.SetActiveSafety(this.gameObject, false);

        // Registering in Awake and unregistering only in OnDestroy lets the object receive the
        // show event while it is inactive.
        EventDispatcher.GameWorld.Regist("event_fight_hud_battle_mask_ui_show", OnEventFightHudBattleMaskUIShow);
        EventDispatcher.GameWorld.Regist("event_fight_hud_battle_mask_ui_hide", OnEventFightHudBattleMaskUIHide);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_fight_hud_battle_mask_ui_show", OnEventFightHudBattleMaskUIShow);
        EventDispatcher.GameWorld.UnRegist("event_fight_hud_battle_mask_ui_hide", OnEventFightHudBattleMaskUIHide);
    }

    object OnEventFightHudBattleMaskUIShow(params object[] objs)
    {
        Utils.SetActiveSafety(this.gameObject, true);

        return null;
    }

    object OnEventFightHudBattleMaskUIHide(params object[] objs)
    {
        Utils.SetActiveSafety(this.gameObject, false);

        return null;
    }
}
