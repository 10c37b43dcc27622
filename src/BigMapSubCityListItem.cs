/*
 * Fills one row of the city list from the static city config and the live city data: name and
 * level icon, governor, force, treasury, defence and officer title. SetData stores the id and
 * raises a pending flag. UpdateUI acts only when that flag is set and the row is active, then
 * clears it, so data set on a hidden row is drawn on its next OnEnable. UpdateUI also saves the
 * config and governor id that the click handlers use later. Rows whose config is not type 1 are
 * made fully transparent instead of filled.
 */
using UnityEngine;

/// <summary>
/// 城市列表里的单个城市信息
/// </summary>
public class BigMapSubCityListItem : MonoBehaviour
{
    #region const

    /// <summary>
    /// Sprite names chosen by city level: 1 gives c1, 2 gives c2, and any other level gives c3.
    /// </summary>
    private const string SPRITE_CITY_1 = "c1";
    private const string SPRITE_CITY_2 = "c2";
    private const string SPRITE_CITY_3 = "c3";

    #endregion

    #region data

    /// <summary>
    /// 城市id
    /// </summary>
    [SerializeField]
    private int m_nCityID = 0;
    /// <summary>
    /// 城主的id
    /// </summary>
    [SerializeField]
    private long m_n64GovernorID = 0;

    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool m_bInit = false;

    /// <summary>
    /// 城市名称
    /// </summary>
    private UILabel m_labelCityName;
    /// <summary>
    /// 城主名称
    /// </summary>
    private UILabel m_labelPlayerName;
    /// <summary>
    /// 官职名称
    /// </summary>
    private UILabel m_labelOffical;
    /// <summary>
    /// 国库（余额）
    /// </summary>
    private UILabel m_labelCashBox;
    /// <summary>
    /// 防守力文本
    /// </summary>
    private UILabel m_labelHp;
    /// <summary>
    /// 军力文本
    /// </summary>
    private UILabel m_labelForce;

    /// <summary>
    /// 城主头像
    /// </summary>
    private UITexture m_textureGovernor;
    /// <summary>
    /// 防守力
    /// </summary>
    private UISprite m_spriteHp;
    /// <summary>
    /// 前往按钮
    /// </summary>
    private UISprite m_spriteBtnGoto;
    /// <summary>
    /// 城市图片
    /// </summary>
    private UISprite m_spriteCity;
    /// <summary>
    /// 我的城堡特效标签
    /// </summary>
    private UISprite m_spriteMyCity;

    /// <summary>
    /// 透明度
    /// </summary>
    private UIWidget m_widget;

    /// <summary>
    /// 配置表数据
    /// </summary>
    private CCityTypeUnitConfig m_config;

    /// <summary>
    /// 排名按钮
    /// </summary>
    private GameObject m_goBtnRank;
    /// <summary>
    /// 玩家按钮的点击区域
    /// </summary>
    private UIWidget m_widgetBtnPlayer;
    #endregion

    #region

    /// <summary>
    /// 玩家名称
    /// </summary>
    private string m_strUserName = string.Empty;
    #endregion

    #region method

    private void Awake()
    {
        this.CreateUI();
    }

    private void OnEnable()
    {
        // This redraws only when SetData has left the pending flag set, so re-enabling a row that
        // was already drawn keeps its old content.
        this.UpdateUI();
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void SetData(int cityId)
    {
        this.m_nCityID = cityId;

        // Marks new data as pending so UpdateUI redraws even if the row is hidden right now; the
        // redraw then happens in OnEnable.
        this.m_bInit = true;

        this.UpdateUI();
    }

    /// <summary>
    /// 建立ui
    /// </summary>
    private void CreateUI()
    {
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelCityName, this.transform, "LabelCityName");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelPlayerName, this.transform, "LabelPlayerName");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelCashBox, this.transform, "LabelCashBox");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelHp, this.transform, "LabelHp");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelForce, this.transform, "LabelForce");

        Utils.AttachComponentByPath<UITexture>(ref this.m_textureGovernor, this.transform, "TextureGovernor");
        Utils.AttachComponentByPath<UISprite>(ref this.m_spriteHp, this.transform, "SpriteHp");
        Utils.AttachComponentByPath<UISprite>(ref this.m_spriteBtnGoto, this.transform, "BtnGoto");
        Utils.AttachComponentByPath<UISprite>(ref this.m_spriteCity, this.transform, "SpriteCity");
        Utils.AttachComponentByPath<UIWidget>(ref this.m_widget, this.transform);
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelOffical, this.transform, "LabelOffical");
        Utils.AttachComponentByPath<UIWidget>(ref this.m_widgetBtnPlayer, this.transform, "BtnGovernor");

        Utils.AttachGameObjectByPath(ref this.m_goBtnRank, this.transform, "BtnRank");
        Utils.AttachComponentByPath<UISprite>(ref this.m_spriteMyCity, this.transform, "SpriteMyCity");

        Utils.UIOnClick(this.gameObject, "BtnGoto", this.OnBtnGoClick);
        Utils.UIOnClick(this.gameObject, "BtnGovernor", this.OnClickGovernor);
        Utils.UIOnClick(this.gameObject, "BtnMasterBox", this.OnClickBtnMasterBox);
        Utils.UIOnClick(this.gameObject, "LabelCashBox/BtnCashBox", this.OnClickBtnMasterGold);
        Utils.UIOnClick(this.m_goBtnRank, this.OnClikcRank);
       
    }

    /// <summary>
    /// 更新组建表现
    /// </summary>
    private void UpdateUI()
    {
        if (!this.m_bInit)
        {
            return;
        }

        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        // The flag is cleared only after the active check passes, so a pending update is never
        // lost while the row is inactive.
        this.m_bInit = false;

        // m_config is saved even when the type check below fails, and the click handlers read it.
        this.m_config = CConfig.CityType.GetCityByID(this.m_nCityID);

        if (this.m_config != null && this.m_config.nType == 1)
        {
            m_widget.alpha = 1;

            this.m_labelCityName.text = string.Format("{0}.{1}", CConfig.CityType.GetCityLevelText(this.m_config.nLevel), this.m_config.strName);

            if (this.m_config.nLevel == 1)
            {
                this.m_spriteCity.spriteName = SPRITE_CITY_1;
            }
            else if (this.m_config.nLevel == 2)
            {
                this.m_spriteCity.spriteName = SPRITE_CITY_2;
            }
            else
            {
                this.m_spriteCity.spriteName = SPRITE_CITY_3;
            }

            // The governor state is reset before the lookup so a row reused for another city does
            // not keep the previous owner's button, title or own-city tag.
            this.m_n64GovernorID = 0;
            this.m_widgetBtnPlayer.alpha = 0;
            this.m_labelOffical.alpha = 0;
            this.m_spriteMyCity.alpha = 0;

            CCityInfoUnitData cityInfo = CData.cityInfo.GetCityInfoByID(this.m_nCityID);

            if (cityInfo != null && cityInfo.n64PrefectID != 0)
            {
                this.m_labelPlayerName.text = cityInfo.strPrefectName;

                this.m_strUserName = cityInfo.strPrefectName;

                this.m_labelForce.text = cityInfo.nForce.ToString();
                this.m_labelForce.alpha = 1;

                this.m_labelCashBox.text = cityInfo.nPrefectEMoney.ToString();
                this.m_labelCashBox.alpha = 1;

                // nLifePercent is in thousandths. Its absolute value is capped at 1000 for the
                // text, so 1250 reads as 1000 and -300 reads as 300.
                int nValue = Mathf.Abs(cityInfo.nLifePercent);
                nValue = Mathf.Min(1000, nValue);
                this.m_labelHp.text = Utils.GetPercentText(nValue);
                this.m_labelHp.alpha = 1;

                // The bar fill scales the stored value by 0.001. For example, 750 gives a fill of
                // 0.75.
                this.m_spriteHp.fillAmount = cityInfo.nLifePercent * 0.001f;
                this.m_spriteHp.alpha = 1;

                // The governor button is only made visible for another player's city.
                if (cityInfo.n64PrefectID != CData.playerInfo.nAccountID)
                {
                    this.m_widgetBtnPlayer.alpha = 1;
                }

                Utils.SetActiveSafety(this.m_goBtnRank, true);

                CResManager.singleton.LoadRoleFaceUIRes(this.m_textureGovernor, cityInfo.nFace, string.Empty, false, false);
                this.m_n64GovernorID = cityInfo.n64PrefectID;

                // The own-city tag appears only when the governor is the current player.
                if (this.m_n64GovernorID == CData.playerInfo.nAccountID)
                {
                    m_spriteMyCity.alpha = 1;
                }
                // The title depends on the city level. An empty result leaves the label
                // transparent from the reset above.
                string strOfficer = CConfig.Officer.GetOfficerName(this.m_config.nLevel, 1);
                if (!string.IsNullOrEmpty(strOfficer))
                {
                    m_labelOffical.alpha = 1;
                    m_labelOffical.text = strOfficer;
                }
            }
            else
            {
                // With no governor, the stat labels are hidden and the name text is reused as the
                // stored user name. The governor id stays 0, so OnClickGovernor returns early.
                this.m_labelPlayerName.text = CConfig.CString.GetStr("city_act_no_master");
                this.m_labelForce.alpha = 0;
                this.m_labelCashBox.alpha = 0;
                this.m_labelHp.alpha = 0;
                this.m_spriteHp.alpha = 0;
                this.m_textureGovernor.mainTexture = null;
                this.m_strUserName = CConfig.CString.GetStr("city_act_no_master");

                Utils.SetActiveSafety(this.m_goBtnRank, false);
            }
        }
        else
        {
            // Non-type-1 cities only get alpha 0, so the GameObject and its buttons stay active.
            m_widget.alpha = 0;
        }

    }

    /// <summary>
    /// 跳转到相关城市
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnGoClick(GameObject go)
    {
        if (this.m_config != null)
        {
            // The city id is stored in global state before the jump, so it is already set when the
            // panel switch happens.
            CGlobalData.nowAutoOpenCityID = this.m_config.nID;
            Utils.JumpPanel(6, 10);
        }
    }

    /// <summary>
    /// for 编辑器脚本
    /// </summary>
    /// <returns></returns>
    public CCityTypeUnitConfig GetConfig()
    {
        // Returns the config from the last UpdateUI that ran, or null if none has run.
        return this.m_config;
    }

    /// <summary>
    /// 点击城主
    /// </summary>
    /// <param name="go"></param>
    private void OnClickGovernor(GameObject go)
    {
        // A zero id means the last refresh found no governor.
        if (this.m_n64GovernorID == 0)
        {
            return;
        }

        // Clicking your own city shows a tip instead of querying your own player info.
        if (this.m_n64GovernorID == CData.playerInfo.nAccountID)
        {
            CUIPanelContral.ShowTipByKey("mini_map_player_self");

            return;
        }

        // Passes the name saved by UpdateUI along with the governor id.
        CData.role.QueryCityGuardPlayerinfo(this.m_n64GovernorID, this.m_strUserName, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_CITY_GUARD);
    }

    private void OnClikcRank(GameObject go)
    {
        if (this.m_config != null)
        {
            CUIPanelContral.ShowCityMasterBattleRankPanel(this.m_config.nID);
        }
    }

    /// <summary>
    /// 打开奖励预览
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBtnMasterBox(GameObject go)
    {
        if (this.m_config != null)
        {
            CUIPanelContral.ShowLairdBoxAwardPanel(this.m_config.nID);
        }
    }

    /// <summary>
    /// 查看君主国库（金币）
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBtnMasterGold(GameObject go)
    {
        // The city info is read again at click time, so the treasury shown is the current value,
        // not the one drawn in the row.
        CCityInfoUnitData cityInfo = CData.cityInfo.GetCityInfoByID(this.m_nCityID);

        if (cityInfo != null && cityInfo.n64PrefectID != 0)
        {
            CUIPanelContral.ShowCityMasterGoldTipPanel(cityInfo.nPrefectEMoney);
        }
    }
    #endregion
}
