/*
 * Drives the player options panel. Awake finds its NGUI widgets under MainPage, wires the click
 * handlers and subscribes to game-world events, and OnDestroy removes those subscriptions again.
 * Name, level, ID, corps, experience bar and face are filled only when a LoadUIComplete event
 * names the player-info panel. The sound, sound-effect and graphics buttons change a local
 * setting, save it and redraw their own selected state. A gift code is passed to the player data,
 * and later events clear the input, show a failure tip, or open an award panel that lists only
 * gift rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PlayerOptionPanel : MonoBehaviour
{
    UILabel txtPlayerName;
    UILabel txtPlayerLevel;

    UILabel txtCorpName;

    UILabel txtPlayerID;

    UISlider expSlider;

    UIInput txtGiftKey;

    UITexture playerFace;
    /// <summary>
    /// Percentage text shown on the experience bar, found as its "txtEXP" child.
    /// </summary>
    UILabel m_labelExpPercent;


    ExTabButton btnSound;
    ExTabButton btnSoundEffect;
 
    /// <summary>
    /// Sprite names swapped between the two graphics-quality buttons by UpdateGraphicsBtnState to
    /// mark which one is selected.
    /// </summary>
    const string kSpriteBtnSelect = "xz1";
    const string kSpriteBtnNormal = "xz2";
    UISprite m_spriteNormalGraphics;//普通画质
    UISprite m_spriteHightGraphics;//高清画质
    

    ExButton btnReturn;

    ExButton btnExchange;

    ExButton btnQuit;

    ExButton btnUserCenter;

    void Awake()
    {
        GameObject rootObj = Utils.FindChildByPath(gameObject, "MainPage", true);

        txtPlayerName = Utils.FindChildComponentByPath<UILabel>(rootObj, "PlayerInfo/LabelPlayerName", true);

        txtPlayerLevel = Utils.FindChildComponentByPath<UILabel>(rootObj, "PlayerInfo/LabelPlayerLevel", true);

        txtCorpName = Utils.FindChildComponentByPath<UILabel>(rootObj, "PlayerInfo/LabelPlayerCorp", true);

        txtPlayerID = Utils.FindChildComponentByPath<UILabel>(rootObj, "PlayerIDInfo/LabelPlayerID", true);

        playerFace = Utils.FindChildComponentByPath<UITexture>(rootObj, "PlayerInfo/PlayerFace/TextureFaceIcon", true);

        expSlider = Utils.FindChildComponentByPath<UISlider>(rootObj, "PlayerInfo/EXPBar", true);

        // The bar stays empty until UpdateData fills it from the player data.
        expSlider.value = 0.0f;

        Transform playerExpTrans = expSlider.transform.FindChild("txtEXP");
        m_labelExpPercent = playerExpTrans.GetComponent<UILabel>();


        txtGiftKey = Utils.FindChildComponentByPath<UIInput>(rootObj, "GifeExchange/Input", true);

        btnSound = Utils.FindChildComponentByPath<ExTabButton>(rootObj, "SoundOption/btnSound", true);

        Utils.UIOnClick(btnSound.gameObject, this.OnBtnSoundClickEvent);

        btnSoundEffect = Utils.FindChildComponentByPath<ExTabButton>(rootObj, "SoundOption/btnSoundEffect", true);

        Utils.UIOnClick(btnSoundEffect.gameObject, this.OnBtnSoundEffectClickEvent);

        btnExchange = Utils.FindChildComponentByPath<ExButton>(rootObj, "GifeExchange/btnExchange", true);

        btnExchange.onClick.Add(new EventDelegate(this.OnBtnExchangeClickEvent));

        
        // The whole gift-exchange group is hidden when the config locks gift keys, so neither the
        // input nor the exchange button can be used.
        GameObject giftExchangeObj = rootObj.transform.Find("GifeExchange").gameObject;
        if (CConfig.Config.isLockedGiftKey)
        {
            giftExchangeObj.SetActive(false);
        }
        else
        {
            giftExchangeObj.SetActive(true);
        }

        btnQuit = Utils.FindChildComponentByPath<ExButton>(rootObj, "PlayerIDInfo/BtnGrid/btnQuit", true);
        // The quit and user-center buttons are shown only when the SDK interface reports support
        // for them.
        bool showSDKQuitLogin = CSDKInterface.singleton.IsShowSDKQuitLogin();
        btnQuit.gameObject.SetActive(showSDKQuitLogin);
        btnQuit.onClick.Add(new EventDelegate(this.OnBtnQuitClickEvent));

        btnUserCenter = Utils.FindChildComponentByPath<ExButton>(rootObj, "PlayerIDInfo/BtnGrid/btnUserCenter", true);
        bool showSDKUserCenter = CSDKInterface.singleton.IsShowSDKUserCenter();
        EventDelegate.Set(btnUserCenter.onClick, OnBtnUserCenterClickEvent);
        btnUserCenter.gameObject.SetActive(showSDKUserCenter);

        // The grid is repositioned only after both buttons' visibility has been set, so the layout
        // matches the final set of active buttons.
        Transform gridTrans = rootObj.transform.Find("PlayerIDInfo/BtnGrid");
        gridTrans.GetComponent<UIGrid>().Reposition();


        m_spriteNormalGraphics = Utils.FindChildComponentByPath<UISprite>(rootObj, "GraphicsOption/BtnGraphicsNormal", true);
        m_spriteHightGraphics = Utils.FindChildComponentByPath<UISprite>(rootObj, "GraphicsOption/BtnGraphicsHight", true);
        // Drawn once here so the saved quality setting is visible before any click.
        UpdateGraphicsBtnState();
        Utils.UIOnClick(m_spriteNormalGraphics.gameObject, OnClickNormalGraphicsBtn);
        Utils.UIOnClick(m_spriteHightGraphics.gameObject, OnClickHightGraphicsBtn);



        Utils.UIOnClick(gameObject, "SpriteMask", this.OnClickMaskEvent);

        Utils.UIOnClick(rootObj, "BtnClose", this.OnBtnReturnClickEvent);
        

        // Each registration is paired with an UnRegist in OnDestroy, so the dispatcher keeps no
        // handlers of a destroyed panel.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("awardPrizeSync", OnAwardPraizeSync);
        EventDispatcher.GameWorld.Regist("strActGiftCodeAwardSuccess", onGetGiftAwardSuccess);
        EventDispatcher.GameWorld.Regist("strActGiftCodeAwardFail", onGetGiftAwardFail);
        

    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("awardPrizeSync", OnAwardPraizeSync);
        EventDispatcher.GameWorld.UnRegist("strActGiftCodeAwardSuccess", onGetGiftAwardSuccess);
        EventDispatcher.GameWorld.UnRegist("strActGiftCodeAwardFail", onGetGiftAwardFail);
    }

    int nDepth = 0;
    void Update()
    {
        // Post-increment means the test passes when nDepth is already 30, so UpdateState runs on
        // every 31st frame, after which the counter restarts at 0.
        if (nDepth++ >= 30)
        {
            nDepth = 0;
            UpdateState();
        }
    }

    void UpdateData()
    {
        txtPlayerName.text = CData.playerInfo.strPlayerName;


        txtPlayerLevel.text = CData.playerInfo.nLev.ToString();

        txtPlayerID.text = CData.playerInfo.nAccountID.ToString();

        // A corps ID of zero or below is treated as having no corps, and the localized
        // "comm_key_no" string is shown instead.
        if (CData.playerInfo.nCorpsID > 0)
        {
            txtCorpName.text = CData.playerInfo.strCorpName;
        }
        else
        {
            txtCorpName.text = CConfig.CString.GetStr("comm_key_no");
        }

        int percent = 0;
        // Experience required for the current level. For example, 250 of 1000 gives a bar value of
        // 0.25 and 25 percent, and 999 of 1000 floors to 99.
        float totalExp = (CConfig.LevUp.GetPlayerExp(CData.playerInfo.nLev) * 1.0f);
        if (totalExp > 0.0f)
        {
            float exp = CData.playerInfo.nExp / totalExp;
            expSlider.value = exp;
            percent = Mathf.FloorToInt(exp * 100);
        }
        else
        {
            // When the level needs no positive experience, the bar is shown full at 100 percent
            // rather than dividing by zero.
            expSlider.value = 1.0f;
            percent = 100;
        }
        string strValue = percent.ToString();
        m_labelExpPercent.text = CConfig.CString.FormatStr("common_percent", strValue);


        // The face texture is loaded from the player's face index nFace.
        CResManager.singleton.LoadRoleFaceHUDUIRes(playerFace, CData.playerInfo.nFace, string.Empty, true, false, false);
        UpdateSoundSate();
        UpdateSoundEffectState();
    }

    void OnClickMaskEvent(GameObject go)
    {
        // Both the background mask and the close button pop this panel through the UI manager.
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void OnBtnReturnClickEvent(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void OnBtnSoundClickEvent(GameObject go)
    {
        // Flip first, then persist, then redraw, so the check mark matches the stored value.
        CSoundManager.singleton.sound = !CSoundManager.singleton.sound;
        
        Singleton<CLocalDataManager>.singleton.SaveSoundChange();
        
        UpdateSoundSate();
    }

    void OnBtnSoundEffectClickEvent(GameObject go)
    {
        CSoundManager.singleton.soundEffect = !CSoundManager.singleton.soundEffect;       
        Singleton<CLocalDataManager>.singleton.SaveSoundEffectChange();
        UpdateSoundEffectState();
    }

    void UpdateSoundSate()
    {
        // The child Sprite acts as the check mark: it is active while the setting is on. If the
        // path is not found, nothing changes.
        GameObject spriteSelected = Utils.FindChildByPath(gameObject, "MainPage/SoundOption/btnSound/Sprite", true);
        if (spriteSelected != null)
        {
            spriteSelected.SetActive(CSoundManager.singleton.sound);
        }
    }

    void UpdateSoundEffectState()
    {
        GameObject spriteSelected = Utils.FindChildByPath(gameObject, "MainPage/SoundOption/btnSoundEffect/Sprite", true);
        if (spriteSelected != null)
        {
            spriteSelected.SetActive(CSoundManager.singleton.soundEffect);
        }
    }

    #region 礼品兑换按钮响应
    void OnBtnExchangeClickEvent()
    {
        string keyvale = txtGiftKey.value;
        // An empty code is not sent. The result returns later through the
        // strActGiftCodeAwardSuccess or strActGiftCodeAwardFail events.
        if (keyvale.Length > 0)
        {
            CData.playerInfo.GetGiftAward(keyvale);
        }
    }
    #endregion
    void OnBtnQuitClickEvent()
    {
        CSDKInterface.singleton.Logout();
    }

    void OnBtnUserCenterClickEvent()
    {
        CSDKInterface.singleton.ShowSDKUserCenter();
    }

    void UpdateState()
    {
    }

    System.Object OnLoadUIComplete(params System.Object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // LoadUIComplete fires for other panels as well, so data is refreshed only when the loaded
        // panel is the player-info panel.
        if (nPanelID == (int)GameConst.EPanelID.PlayerInfoId)
        {
            UpdateData();
            UpdateState();
        }
        return null;
    }

    #region 奖励物品同步显示

    System.Object OnAwardPraizeSync(params System.Object[] objs)
    {
        // For example, a sync holding three entries, of which one has a gift item type, opens the
        // award panel with that single entry.
        List<CAwardPrizeData> lstAwardPrize = EventDispatcher.GetParamValue<List<CAwardPrizeData>>(0, objs);
        List<CAwardPrizeData> lstCustomAward = new List<CAwardPrizeData>();
        int nCount = lstAwardPrize.Count;
        for (int i = 0; i < nCount; i++)
        {
            // The entry's nCondition is looked up as an item type ID to decide whether it counts
            // as a gift.
            if (IsGift(lstAwardPrize[i].nCondition))
            {
                // Each gift entry and its reward lines are copied into new objects before being
                // handed to the award panel.
                CAwardPrizeData data = new CAwardPrizeData();
                data.ucType = lstAwardPrize[i].ucType;
                data.nCondition = lstAwardPrize[i].nCondition;
                data.nStar = lstAwardPrize[i].nStar;
                data.ucEndFlag = lstAwardPrize[i].ucEndFlag;
                int nAwardCount = lstAwardPrize[i].lstAwardPrize.Count;
                for (int j = 0; j < nAwardCount; j++)
                {
                    CAwardPrizeDataSub dataSub = new CAwardPrizeDataSub();
                    dataSub.ucExtra = lstAwardPrize[i].lstAwardPrize[j].ucExtra;
                    dataSub.nPrizeType = lstAwardPrize[i].lstAwardPrize[j].nPrizeType;
                    dataSub.nAmount = lstAwardPrize[i].lstAwardPrize[j].nAmount;
                    data.lstAwardPrize.Add(dataSub);
                }
                lstCustomAward.Add(data);
            }
        }
        // The filtered list is shown even when it is empty, and the global award data is cleared
        // afterwards.
        CUIPanelContral.ShowAwardPanelWtihAwardPirzeByCustom(lstCustomAward);
        CGlobalData.ClearAwardPrize();
        return null;
    }

    bool IsGift(int nItemTypeID)
    {
        CItemTypeUnitConfig itemCfg = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
        // An ID with no item type config is not treated as a gift.
        if ((itemCfg != null)      && (itemCfg.nPageType == (int)ItemDefine.EItem_ItemPageType.Item_ItemPageType_Gift))
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 领取奖励成功
    /// </summary>
    System.Object onGetGiftAwardSuccess(params System.Object[] objs)
    {
        //清空输入框
        txtGiftKey.value = string.Empty;
        return null;
    }

    /// <summary>
    /// 领取奖励失败
    /// </summary>
    System.Object onGetGiftAwardFail(params System.Object[] objs)
    {
        int fail_type = EventDispatcher.GetParamValue<int>(0, objs);
        // Failure codes 1 to 5 each map to their own tip key. Any other code shows no tip.
        if (fail_type == 1)
        {
            CUIPanelContral.ShowTipByKey("gift_fail_nocode");
        }
        else if (fail_type == 2)
        {
            CUIPanelContral.ShowTipByKey("gift_fail_past");
        }
        else if (fail_type == 3)
        {
            CUIPanelContral.ShowTipByKey("gift_fail_used");
        }
        else if (fail_type == 4)
        {
            CUIPanelContral.ShowTipByKey("gift_fail_system");
        }
        else if (fail_type == 5)
        {
            CUIPanelContral.ShowTipByKey("gift_fail_repeated_use");
        }
        return null;
    }

    /// <summary>
    /// 点击普通画质按钮
    /// </summary>
    /// <param name="go"></param>
    void OnClickNormalGraphicsBtn(GameObject go)
    {
        // Choosing the quality that is already active returns early, so nothing is saved again and
        // no change event is broadcast.
        if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL)
            return;

        Singleton<CLocalDataManager>.singleton.SaveDefinitionChange(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL);//存档
        EventDispatcher.GameWorld.DispatchEvent("definitionSettingChange");//广播画质改变
        UpdateGraphicsBtnState();
    }

    /// <summary>
    /// 点击高画质按钮
    /// </summary>
    /// <param name="go"></param>
    void OnClickHightGraphicsBtn(GameObject go)
    {
        // Same early return as the normal-quality button, with both sides compared as ints.
        if ((int)Singleton<CLocalDataManager>.singleton.GetDefiniton() == (int)CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
            return;

        Singleton<CLocalDataManager>.singleton.SaveDefinitionChange(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH);//存档
        EventDispatcher.GameWorld.DispatchEvent("definitionSettingChange");//广播画质改变
        UpdateGraphicsBtnState();
    }

    /// <summary>
    /// 显示画质选择状态
    /// </summary>
    void UpdateGraphicsBtnState()
    {
        // Any definition other than NORMAL highlights the high-quality button.
        if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL)
        {
            m_spriteNormalGraphics.spriteName = kSpriteBtnSelect;
            m_spriteHightGraphics.spriteName = kSpriteBtnNormal;
        }
        else
        {
            m_spriteNormalGraphics.spriteName = kSpriteBtnNormal;
            m_spriteHightGraphics.spriteName = kSpriteBtnSelect;
        }
    }
}
