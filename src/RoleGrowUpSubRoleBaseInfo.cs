/*
 * Shows the selected role's header: profession icon, name, level, up to seven stars, the fate
 * list, and buttons for story, profession, previous or next role and the EXP page. UpdateDisplay
 * reads the role again on each call. Between calls it keeps the role's ID, star count and type ID,
 * so it can tell when the same role's star count has changed. When that happens, the star sprites
 * are left unchanged until the roleInfoStarMovieSuccess event arrives. That handler redraws the
 * stars, flashes the effect for 0.3 seconds, then opens the upgrade success panel with the old and
 * new type IDs. The EXP toggle state is kept in step through roleInfoSetExpPanelVisible, an event
 * this class both sends and listens to.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleGrowUpSubRoleBaseInfo : MonoBehaviour
{
    private UISprite m_sprRoleProfressType;

    private UILabel m_labelRoleName;

    private GameObject m_goSuccessEffect;

    private ExButton m_btnEXPPage;
    private UISprite m_sprBtnEXPPage;
    private GameObject m_goFlag;
    private UILabel m_labelRoleLevel;

    private RoleGrowUpSubFateList m_subFateInfo;

    private GameObject m_goDDTop;

    private ExButton m_btnStory;

    private ExButton m_btnProfress;

    private ExButton m_btnPrevRole;
    private ExButton m_btnNextRole;

    private List<UISprite> m_starList = new List<UISprite>();

    /// <summary>
    /// ID of the role shown on the last UpdateDisplay; 0 means none yet, which the &gt; 0 check
    /// below relies on.
    /// </summary>
    private long m_saveRoleID = 0;

    /// <summary>
    /// Type ID from before a star change, passed to the success panel as the old type.
    /// </summary>
    private int m_oldRoleTypeID = 0;

    private int m_saveRoleStar = 0;

    /// <summary>
    /// Set when the same role's star count differs from the saved one. It is cleared when the role
    /// changes or when the effect plays.
    /// </summary>
    private bool m_isNeedPlayerUpgradeStar = false;

    private bool m_isShowEXPPanel = false;

    private void Awake()
    {
        this.CreateUI();

        // The same delegates are removed in OnDestroy; without that, the dispatcher would keep
        // calling handlers on a destroyed object.
        EventDispatcher.GameWorld.Regist("roleInfoStarMovieSuccess", OnCheckUpgradeStarEffectEvent);
        EventDispatcher.GameWorld.Regist("roleInfoSetExpPanelVisible", OnChangeExpPanelVisible);
        EventDispatcher.GameWorld.Regist("strRoleInfoSyncLevel", OnSyncLevelEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("roleInfoStarMovieSuccess", OnCheckUpgradeStarEffectEvent);
        EventDispatcher.GameWorld.UnRegist("roleInfoSetExpPanelVisible", OnChangeExpPanelVisible);
        EventDispatcher.GameWorld.UnRegist("strRoleInfoSyncLevel", OnSyncLevelEvent);
    }

    public void UpdateDisplay()
    {
        this.CreateUI();
        var nowSelectRole = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (null != nowSelectRole)
        {
            var isDDTopRole = CConfig.Config.IsDDActiveTopRole(nowSelectRole.nTypeID);
            Utils.SetActiveSafety(m_goDDTop, isDDTopRole);
            // The level-up flag is updated only while the EXP button is active; SetDisplay(false)
            // hides the button and clears the flag itself.
            if (m_btnEXPPage.gameObject.activeInHierarchy)
            {
                m_goFlag.SetActive(nowSelectRole.IsCanUpdateLevel());
            }
            m_labelRoleLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", nowSelectRole.nLevel);

            m_subFateInfo.UpdateDisplay();

            // Example: role 42 is shown with 3 stars, then upgraded, and UpdateDisplay runs again
            // with 4 stars. The IDs match and 4 != 3, so the flag is set and the star loop below
            // is skipped. Switching to another role clears the flag.
            if (CGlobalData.nowSelectRoleID == m_saveRoleID && m_saveRoleID > 0)
            {
                if (nowSelectRole.RoleStar != m_saveRoleStar)
                {
                    m_isNeedPlayerUpgradeStar = true;
                }
            }
            else
            {
                m_isNeedPlayerUpgradeStar = false;
            }

            // On a role switch the type ID is taken fresh. On the same role it is kept, so it
            // still holds the type from before the upgrade, unless nothing was stored yet.
            if (CGlobalData.nowSelectRoleID != m_saveRoleID)
            {
                m_oldRoleTypeID = nowSelectRole.nTypeID;
            }
            else
            {
                if (m_oldRoleTypeID == 0)
                {
                    m_oldRoleTypeID = nowSelectRole.nTypeID;
                }
            }

            // These are saved only after the comparisons above, so the next call compares against
            // the values from this call.
            m_saveRoleID = CGlobalData.nowSelectRoleID;
            m_saveRoleStar = nowSelectRole.RoleStar;

            var roleConfig = CConfig.RoleType.GetRoleTypeByID(nowSelectRole.nTypeID);
            if (null != roleConfig)
            {
                m_sprRoleProfressType.gameObject.SetActive(true);
                m_btnStory.isEnabled = true;
                m_sprRoleProfressType.spriteName = CStringUtils.GetRoleProfressTypeIcon(roleConfig.nProfressType);
                m_labelRoleName.text = CStringUtils.GetRoleName(nowSelectRole.nTypeID, 2, nowSelectRole.nRank);

                if (!m_isNeedPlayerUpgradeStar)
                {
                    var nowStar = nowSelectRole.RoleStar;
                    var roleMaxStar = Utils.GetRoleMaxStar(nowSelectRole.nTypeID);
                    // Of the seven star sprites, the first roleMaxStar are shown and the rest are
                    // hidden, and the first nowStar use the lit sprite. Example: max 5 and current
                    // 3 give indices 0-2 lit, 3-4 unlit and 5-6 hidden. The effect object moves to
                    // each lit star in turn and ends on the last lit one.
                    for (var i = 0; i < m_starList.Count; i++)
                    {
                        if (i < roleMaxStar)
                        {
                            m_starList[i].gameObject.SetActive(true);
                            m_starList[i].spriteName = (i < nowStar) ? "xx" : "xx2";
                            if (i < nowStar)
                            {
                                m_goSuccessEffect.transform.localPosition = m_starList[i].transform.localPosition;
                            }
                        }
                        else
                        {
                            m_starList[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                this.ClearDisplay();
            }
        }
        else
        {
            this.ClearDisplay();
        }
    }

    public void SetDisplay(bool isShowFull)
    {
        this.CreateUI();

        // Hiding the EXP button also forces the flag off. Showing it sets the flag by whether the
        // role can level up.
        m_btnEXPPage.gameObject.SetActive(isShowFull);
        if (!isShowFull)
        {
            m_goFlag.SetActive(false);
        }
        else
        {
            var nowSelectRole = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
            if (null != nowSelectRole)
            {
                m_goFlag.SetActive(nowSelectRole.IsCanUpdateLevel());
            }
        }
    }

    private void ClearDisplay()
    {
        this.CreateUI();

        m_sprRoleProfressType.gameObject.SetActive(false);
        m_labelRoleName.text = string.Empty;

        // The story button is disabled here and enabled again when a hero with a config is shown.
        m_btnStory.isEnabled = false;

        for (var i = 0; i < m_starList.Count; i++)
        {
            m_starList[i].gameObject.SetActive(false);
        }
    }

    private void CreateUI()
    {
        if (m_sprRoleProfressType == null)
        {
            m_sprRoleProfressType = this.transform.FindChild("sprProfressIcon").GetComponent<UISprite>();
            m_sprRoleProfressType.gameObject.SetActive(false);
        }

        if (m_btnProfress == null)
        {
            // sprProfressIcon holds both the icon sprite and its button.
            m_btnProfress = this.transform.FindChild("sprProfressIcon").GetComponent<ExButton>();
            m_btnProfress.onClick.Add(new EventDelegate(OnBtnProfressClick));
        }

        if (m_labelRoleName == null)
        {
            m_labelRoleName = this.transform.FindChild("txtRoleName").GetComponent<UILabel>();
        }

        if (m_starList.Count == 0)
        {
            // Paths StarList/Star1 to Star7 give a fixed seven sprites, which caps how many stars
            // can show.
            for (var i = 1; i <= 7; i++)
            {
                var str = "StarList/Star" + i.ToString();
                m_starList.Add(this.transform.FindChild(str).GetComponent<UISprite>());
            }
        }

        if (m_goSuccessEffect == null)
        {
            // The effect starts hidden and is shown only by PlayUpgradeStarEffect.
            m_goSuccessEffect = this.transform.FindChild("StarList/StartEffectPanel/UI_ShengXing_1").gameObject;
            m_goSuccessEffect.SetActive(false);
        }

        if (m_btnStory == null)
        {
            m_btnStory = this.transform.FindChild("btnHelp").GetComponent<ExButton>();
            m_btnStory.onClick.Add(new EventDelegate(OnBtnStoryClick));
        }

        if (m_btnPrevRole == null)
        {
            m_btnPrevRole = this.transform.FindChild("btnPrevRole").GetComponent<ExButton>();
            m_btnPrevRole.onClick.Add(new EventDelegate(OnBtnPrevClick));
        }

        if (m_btnNextRole == null)
        {
            m_btnNextRole = this.transform.FindChild("btnNextRole").GetComponent<ExButton>();
            m_btnNextRole.onClick.Add(new EventDelegate(OnBtnNextClick));
        }

        if (m_subFateInfo == null)
        {
            m_subFateInfo = this.transform.FindChild("RoleFateInfo").GetComponent<RoleGrowUpSubFateList>();
        }

        if (null == m_btnEXPPage)
        {
            m_btnEXPPage = this.transform.FindChild("BtnPanel/BtnEXPItems").GetComponent<ExButton>();
            m_btnEXPPage.onClick.Add(new EventDelegate(OnBtnEXPPageClick));
        }

        if (null == m_sprBtnEXPPage)
        {
            m_sprBtnEXPPage = this.transform.FindChild("BtnPanel/BtnEXPItems").GetComponent<UISprite>();
        }

        if (null == m_goFlag)
        {
            m_goFlag = this.transform.FindChild("BtnPanel/flag").gameObject;
            m_goFlag.SetActive(false);
        }

        if (null == m_labelRoleLevel)
        {
            m_labelRoleLevel = this.transform.FindChild("BtnPanel/sprLevel/txtValue").GetComponent<UILabel>();
            m_labelRoleLevel.text = string.Empty;
        }

        if (null == m_goDDTop)
        {
            m_goDDTop = this.transform.FindChild("sprDDTop").gameObject;
            m_goDDTop.SetActive(false);
        }
    }

    private void OnBtnStoryClick()
    {
        var nowSelectRole = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (null != nowSelectRole)
        {
            CUIPanelContral.ShowRoleBiographyPanel(nowSelectRole.nTypeID);
        }
    }

    private void OnBtnProfressClick()
    {
        CUIPanelContral.ShowRoleProfressTypePanel();
    }

    private void OnBtnPrevClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("strRoleInfoShowPrevRoleInfo");
    }

    private void OnBtnNextClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("strRoleInfoShowNextRoleInfo");
    }

    private void OnBtnEXPPageClick()
    {
        // Only the flag is flipped here. This object's own OnChangeExpPanelVisible handler is
        // registered for the same event, and that handler sets the button sprite.
        m_isShowEXPPanel = !m_isShowEXPPanel;
        EventDispatcher.GameWorld.DispatchEvent("roleInfoSetExpPanelVisible", m_isShowEXPPanel);
    }

    private object OnCheckUpgradeStarEffectEvent(params object[] objs)
    {
        // This runs only if UpdateDisplay flagged a star change. The flag is cleared first; the
        // star count was already saved, so the UpdateDisplay in PlayUpgradeStarEffect finds no
        // change and redraws the stars.
        if (m_isNeedPlayerUpgradeStar)
        {
            m_isNeedPlayerUpgradeStar = false;
            this.PlayUpgradeStarEffect();
        }
        return null;
    }

    private void PlayUpgradeStarEffect()
    {
        UpdateDisplay();
        // Switching it off first means it is switched on again even if it was already active.
        m_goSuccessEffect.SetActive(false);
        m_goSuccessEffect.SetActive(true);
        // CancelInvoke drops any pending hide, so repeated triggers hide the effect once, 0.3
        // seconds after the last one.
        this.CancelInvoke();
        this.Invoke("HiddenSuccessEffect", 0.3f);
    }

    private void HiddenSuccessEffect()
    {
        m_goSuccessEffect.SetActive(false);
        var nowSelectRole = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (null != nowSelectRole)
        {
            // Passes the type ID saved before the upgrade together with the current one, then
            // stores the current one as the base for the next upgrade.
            CUIPanelContral.ShowRoleUpgradeStarSuccessPanel(nowSelectRole.nRank, nowSelectRole.nLevel, m_oldRoleTypeID, nowSelectRole.nTypeID);
            m_oldRoleTypeID = nowSelectRole.nTypeID;
        }
    }

    private object OnChangeExpPanelVisible(params object[] objs)
    {
        // The first event argument is read as the new visible state.
        var isVisible = EventDispatcher.GetParamValue<bool>(0, objs);
        m_isShowEXPPanel = isVisible;
        m_sprBtnEXPPage.spriteName = m_isShowEXPPanel ? "sj2" : "sj";
        return null;
    }

    private object OnSyncLevelEvent(params object[] objs)
    {
        var lvl = EventDispatcher.GetParamValue<int>(0, objs);
        // Levels of 0 or below are ignored and leave the label as it was.
        if (lvl > 0)
        {
            m_labelRoleLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", lvl);
        }
        return null;
    }
}
