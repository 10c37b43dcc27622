/*
 * In-fight pause menu: toggles music and sound effects, picks the display definition, and either
 * resumes or leaves the fight. Awake wires every button by hierarchy path. Each OnEnable
 * dispatches "FightPause" and syncs the indicators from the sound manager and local data. Go,
 * Close and a mask click call CFightStage.Continue and destroy the panel. Leave may ask for
 * confirmation, then sends a leave message, syncs auto battle and switches scene.
 */
using UnityEngine;

public class FightPausePanel : MonoBehaviour 
{
    /// <summary>
    /// Sprite names for the unselected and selected definition buttons; UpdateDefinitionState swaps
    /// them.
    /// </summary>
    private const string strSpriteNameNormal = "fy3";
    private const string strSpriteNameSelect = "fy2";

    private UISprite m_sprSoundSelect;
    private UISprite m_sprSoundEffectSelect;
    private UISprite m_sprDefinitionNormal;
    private UISprite m_sprDefinitionHigh;

	void Awake() 
    {
        ExButton SoundClick = transform.FindChild("PanelMain/SoundOption/btnSound").GetComponent<ExButton>();
        SoundClick.onClick.Add(new EventDelegate(OnBtnSoundClick));

        ExButton SoundEffectClick = transform.FindChild("PanelMain/SoundOption/btnSoundEffect").GetComponent<ExButton>();
        SoundEffectClick.onClick.Add(new EventDelegate(OnBtnSoundEffectClick));

        ExButton definitionNormalClick = transform.FindChild("PanelMain/DefinitionOption/btnNormal").GetComponent<ExButton>();
        definitionNormalClick.onClick.Add(new EventDelegate(OnBtnDefinitionNormalClick));

        ExButton definitionHighClick = transform.FindChild("PanelMain/DefinitionOption/btnHigh").GetComponent<ExButton>();
        definitionHighClick.onClick.Add(new EventDelegate(OnBtnDefinitionHighClick));

        m_sprSoundSelect = SoundClick.transform.FindChild("Select").GetComponent<UISprite>();
        m_sprSoundEffectSelect = SoundEffectClick.transform.FindChild("Select").GetComponent<UISprite>();
        m_sprDefinitionNormal = definitionNormalClick.GetComponent<UISprite>();
        m_sprDefinitionHigh = definitionHighClick.GetComponent<UISprite>();

        // A click on sprMask, like a click on BtnClose, resumes the fight the same way Go does.
        UIEventListener.Get(transform.FindChild("sprMask").gameObject).onClick = OnMaskClick;

        Utils.UIOnClick(gameObject, "PanelMain/BtnClose", OnMaskClick);

        ExButton LeaveClick = transform.FindChild("PanelMain/BtnLeave").GetComponent<ExButton>();
        LeaveClick.onClick.Add(new EventDelegate(OnBtnLeaveClick));

        ExButton GoClick = transform.FindChild("PanelMain/BtnGo").GetComponent<ExButton>();
        GoClick.onClick.Add(new EventDelegate(OnBtnGoClick));
	}

    void OnEnable()
    {
        // Dispatched every time the panel is enabled, before the indicators are refreshed.
        EventDispatcher.GameWorld.DispatchEvent("FightPause");
        UpdateSoundSate();
        UpdateSoundEffectState();
        UpdateDefinitionState();
    }

    /// <summary>
    /// Duplicate type 5 first shows an OK/Cancel dialog, with LeaveFight as the OK callback; Cancel
    /// does nothing.
    /// </summary>
    private void OnBtnLeaveClick()
    {
        if (CData.fight.GetDuplicateType() == 5)
        {
            OnBtnLeaveBGMZClick();
        }
        else
        {
            LeaveFight();
        }
    }

    /// <summary>
    /// The panel closes and "FightContinue" is dispatched before any message is sent. Type 9 calls
    /// ControlQuit and sends a battle check instead of a retreat. The auto-battle type is synced
    /// before the scene switch.
    /// </summary>
    private void LeaveFight()
    {
        CloseUI();

        EventDispatcher.GameWorld.DispatchEvent("FightContinue");
        if (CData.fight.GetDuplicateType() == 9)
        {
            CFightStage.singleton.ControlQuit();
            CData.fight.SendBattleCheckMsg();
        }
        else
        {
            CData.fight.SendBattleRetreatMsg();
        }

        CData.fight.SyncAutoBattle(CFightStage.singleton.autoFightType);
        Singleton<CSceneManager>.singleton.SwitchSceneByFightOver();
    }

    private void OnBtnLeaveBGMZClick()
    {
        CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.GetStr("baguamizhen_tuichu_jinggao")
                                                        , LeaveFight, null);
    }
    private void OnBtnGoClick()
    {
        CFightStage.singleton.Continue();
        CloseUI();
    }

    private void OnMaskClick(GameObject obj)
    {
        CFightStage.singleton.Continue();
        CloseUI();
    }

    private void CloseUI()
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }

    /// <summary>
    /// Flips the flag, saves it through local data, and shows the Select sprite only while sound is
    /// on.
    /// </summary>
    private void OnBtnSoundClick()
    {
        CSoundManager.singleton.sound = !CSoundManager.singleton.sound;
        Singleton<CLocalDataManager>.singleton.SaveSoundChange();
        UpdateSoundSate();
    }

    /// <summary>
    /// Same flow as the sound toggle, applied to sound effects.
    /// </summary>
    private void OnBtnSoundEffectClick()
    {
        CSoundManager.singleton.soundEffect = !CSoundManager.singleton.soundEffect;
        Singleton<CLocalDataManager>.singleton.SaveSoundEffectChange();
        UpdateSoundEffectState();
    }

    /// <summary>
    /// Does nothing if normal is already stored, so repeated clicks raise no event.
    /// </summary>
    private void OnBtnDefinitionNormalClick()
    {
        if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL)
        {
            return;
        }

        Singleton<CLocalDataManager>.singleton.SaveDefinitionChange(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL);
        EventDispatcher.GameWorld.DispatchEvent("definitionSettingChange");
        UpdateDefinitionState();
    }

    /// <summary>
    /// Returns early when the stored definition's integer value is 0; otherwise saves high, raises
    /// definitionSettingChange and redraws.
    /// </summary>
    private void OnBtnDefinitionHighClick()
    {
        if ((int)Singleton<CLocalDataManager>.singleton.GetDefiniton() == 0)
        {
            return;
        }

        Singleton<CLocalDataManager>.singleton.SaveDefinitionChange(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH);
        EventDispatcher.GameWorld.DispatchEvent("definitionSettingChange");
        UpdateDefinitionState();
    }

    private void UpdateSoundSate()
    {
        m_sprSoundSelect.gameObject.SetActive(CSoundManager.singleton.sound);
    }

    private void UpdateSoundEffectState()
    {
        m_sprSoundEffectSelect.gameObject.SetActive(CSoundManager.singleton.soundEffect);
    }

    /// <summary>
    /// Any stored value other than normal highlights the high button.
    /// </summary>
    private void UpdateDefinitionState()
    {
        if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL)
        {
            m_sprDefinitionNormal.spriteName = strSpriteNameSelect;
            m_sprDefinitionHigh.spriteName = strSpriteNameNormal;
        }
        else
        {
            m_sprDefinitionNormal.spriteName = strSpriteNameNormal;
            m_sprDefinitionHigh.spriteName = strSpriteNameSelect;
        }
    }
}
