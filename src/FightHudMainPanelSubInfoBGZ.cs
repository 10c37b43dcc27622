/*
 * Plays an intro card before bgmz battles. When fight data finishes initializing, a bgmz duplicate
 * fills the card from config: a step label, battle type, feature, icon and an optional award. It
 * then plays alpha, position and scale tweens while the battle mask is shown. When the scale tween
 * finishes, the fight starts and the mask is hidden. If the card stayed inactive because the ID is
 * 0 or its config is missing, the fight starts immediately. Other duplicate types are ignored
 * here.
 */
using UnityEngine; 

public class FightHudMainPanelSubInfoBGZ : MonoBehaviour
{
    int m_nDuplicateID; 
    GameObject m_goBGZ;
    UITexture m_textureIcon;
    UILabel m_labelName;
    UILabel m_labelBattleType;
    UILabel m_labelMonsterType;
    ItemIconObject m_awardIcon;

    TweenAlpha m_ta;
    TweenPosition m_tp;
    TweenScale m_ts;

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
    }

    void CreateUI()
    {
        Utils.AttachGameObjectByPath(ref m_goBGZ, this.transform, "TextureBg");

        Utils.AttachComponentByPath<UITexture>(ref m_textureIcon, m_goBGZ.transform, "TextureIcon");
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, m_goBGZ.transform, "LabelName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelBattleType, m_goBGZ.transform, "LabelBattleType");
        Utils.AttachComponentByPath<UILabel>(ref m_labelMonsterType, m_goBGZ.transform, "LabelMonsterType");
        Utils.AttachComponentByPath<ItemIconObject>(ref m_awardIcon, m_goBGZ.transform, "AwardItem"); 
            
        // The tweens sit on TextureBg itself and are stopped so they do not play before
        // ShowBGZInfo starts them.
        Utils.AttachComponentByPath<TweenAlpha>(ref m_ta, m_goBGZ.transform);
        Utils.AttachComponentByPath<TweenPosition>(ref m_tp, m_goBGZ.transform);
        Utils.AttachComponentByPath<TweenScale>(ref m_ts, m_goBGZ.transform);
        Utils.StopUITween<TweenAlpha>(m_ta);
        Utils.StopUITween<TweenPosition>(m_tp);
        Utils.StopUITween<TweenScale>(m_ts);

        Utils.SetActiveSafety(m_goBGZ, false);
        Utils.SetActiveSafety(m_awardIcon, false);
    }

    object OnFighDataInitComplete(params object[] objs)
    {
        int nDuplicateType = CData.fight.GetDuplicateType();
        if (nDuplicateType == _duplicate_type.bgmz)
        {
            m_nDuplicateID = CData.fight.GetDuplicateID();   
            ShowBGZInfo();
        }

        return null;
    }

    void UpdateUI()
    {
        // The step shown is the count of lstBGMZDuplicateID, converted by GetCharacterByNumber.
        m_labelName.text = CConfig.CString.FormatStr("fightBGMZStepTip", Utils.GetCharacterByNumber(CData.duplicate.lstBGMZDuplicateID.Count));
        CBGMZInfoUnitConfig cfg = CConfig.BGMZInfo.GetBGMZInfoByID(m_nDuplicateID);
        // Returning here leaves m_goBGZ inactive, so ShowBGZInfo starts the fight without an
        // intro.
        if (cfg == null)
        {
            return;
        }
        m_labelBattleType.text = cfg.strBattleType;
        m_labelMonsterType.text = cfg.strFeature;
        CResManager.singleton.LoadSpecialBGZIconUIRes(m_textureIcon, cfg.nType);

        CAwardUnitConfig acfg = CConfig.Award.GetUniqueAwardByTypeID(_award_type.BGZ, m_nDuplicateID);
        // The award icon stays hidden unless award0 is positive.
        if (acfg != null && acfg.award0 > 0)
        {
            m_awardIcon.SetData(acfg.award0, 0, acfg.awardParam0);
            Utils.SetActiveSafety(m_awardIcon, true);
        }

        Utils.SetActiveSafety(m_goBGZ, true);
    }

    void ShowBGZInfo()
    {
        if(m_nDuplicateID > 0)
        {
            UpdateUI();
        }
        // activeSelf is true only when UpdateUI ran to its end.
        if (m_goBGZ.activeSelf)
        {
            Utils.StartUITween(m_ta);
            Utils.StartUITween(m_tp);
            // Only the scale tween has a finish callback, so the fight starts when it ends.
            Utils.StartUITween(m_ts, new EventDelegate(OnTweenFinish));

            EventDispatcher.GameWorld.DispatchEvent("event_fight_hud_battle_mask_ui_show");
        }
        else
        {
            CFightStage.singleton.StartFight();
        } 
    }
    void OnTweenFinish()
    {
        CFightStage.singleton.StartFight();
        EventDispatcher.GameWorld.DispatchEvent("event_fight_hud_battle_mask_ui_hide");
    }
}
