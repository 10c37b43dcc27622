/*
 * Shows one reward chest for a garrison-duration tier and handles its clicks. SetData stores the
 * reward config and the occupied seconds, then UpdateUI sets the day label, the chest sprite and
 * the grey state. These depend on whether the current account is the city's master, has held the
 * city long enough and has already claimed the box. A click repeats those tests and then requests
 * the draw, reports it as taken, or shows the reward tips. OnEnable and the worldPrizeNotifyPrize
 * event both redraw the item.
 */
using UnityEngine;

public class CityBarrackPanelSubStationAwardItem : MonoBehaviour
{
    private const string SPRITE_CHEST_CLOSE = "boxClose";
    private const string SPRITE_CHEST_OPEN = "boxOpen";

    /// <summary>
    /// Set by SetData. Until then UpdateUI returns at once, so an item enabled before it gets data
    /// stays as laid out.
    /// </summary>
    private bool m_bInit = false;
    private UILabel m_labelDay;
    private UISprite m_spriteChest;           // 奖励箱子
    private ExButton m_btnChest;              // 奖励箱子按钮

    /// <summary>
    /// Seconds the city has been held, compared against data1 days (data1 * 86400).
    /// </summary>
    private int m_nOccupySeconds;
    private CAwardUnitConfig m_awardConfig;

    public CAwardUnitConfig awardConfig
    {
        get { return m_awardConfig; }
    }

    #region 初始化等……
    private void Awake()
    {
        // The day label is the child LabelDay, while the sprite and button below are looked up
        // without a path, on this object's own transform.
        Utils.AttachComponentByPath(ref m_labelDay, transform, "LabelDay");
        Utils.AttachComponentByPath(ref m_spriteChest, transform);
        Utils.AttachComponentByPath(ref m_btnChest, transform);

        // The click is bound to the whole item, and OnClickChest runs its own eligibility checks
        // instead of reading the grey state.
        Utils.UIOnClick(gameObject,OnClickChest);

        // Removed in OnDestroy. While the item is inactive UpdateUI skips the redraw, and OnEnable
        // catches up.
        EventDispatcher.GameWorld.Regist("worldPrizeNotifyPrize", OnEventWorldPrizeNotifyPrize);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("worldPrizeNotifyPrize", OnEventWorldPrizeNotifyPrize);
    }

    private void OnEnable()
    {
        UpdateUI();
    }

    // 点击奖励箱子
    // 1、城主才可领取
    // 2、如果本城没人则不能领取
    // 3、如果驻防时间达不到则提示
    void OnClickChest(GameObject go)
    {
        if (m_awardConfig == null || CData.cityInfo.nowCityOfficalInfo == null) return;

        CCityOfficalInfoSub  mainInfo = CData.cityInfo.nowCityOfficalInfo.GetMasterInfo();

        // Maps the config type to a claim bit: type 73 gives 1, type 75 gives 3. UpdateUI uses the
        // same formula, and the two must agree.
        int subIndex = m_awardConfig.type - 73 + 1;    //集体领取箱子时, bit位的编号
        // Eligible only when held for at least data1 days and the city's master is this account;
        // for example data1 = 3 needs 259200 seconds. Any other case falls through to the reward
        // tips.
        if (m_nOccupySeconds >= m_awardConfig.data1 * 86400 && mainInfo != null && mainInfo.nUserID == CData.playerInfo.nAccountID)
        {
            if (!CData.cityInfo.IsCityPrefecterBoxGetAward(subIndex))
            {
                // Nothing is redrawn here; the chest changes only on a later UpdateUI, such as one
                // from the worldPrizeNotifyPrize event.
                CData.cityInfo.RequestCityPrefectDrawPrize(m_awardConfig.type , m_awardConfig.data1);
            }
            else
            {
               
                CUIPanelContral.ShowTipByKey("str_active_get_text1");
            } 
        }
        else
        {
            ShowAwardTip();
        }
    }

    // 显示奖励箱子提示
    void ShowAwardTip()
    {
        if (m_awardConfig == null) return;

        // The tips panel opens only when the selected city has a city-type config; otherwise the
        // click shows nothing.
        CCityTypeUnitConfig cityUnit = CConfig.CityType.GetCityByID(CGlobalData.nowSelectCity.nID);

        if (cityUnit != null)
        {
            CUIPanelContral.ShowBoxAwardTipsPanel(m_awardConfig);
        }
    }
    #endregion

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(CAwardUnitConfig config, int occupySeconds)
    {
        m_awardConfig = config;
        m_nOccupySeconds = occupySeconds;

        m_bInit = true;
        UpdateUI();
    }

    void UpdateUI()
    {
        // An item with no data yet, or one that is inactive, skips the redraw; OnEnable runs it
        // again once the item is shown.
        if (!m_bInit || !gameObject.activeInHierarchy) return;

        if (m_awardConfig == null)
        {
            // A null config hides the item instead of showing an empty chest.
            Utils.SetActiveSafety(gameObject, false);
            return;
        }

        m_labelDay.text = m_awardConfig.data1.ToString();
        // Starts closed and greyed, and only a master who has held the city long enough changes
        // it: an already claimed box shows open but stays grey, and an unclaimed one is lit.
        m_spriteChest.spriteName = SPRITE_CHEST_CLOSE;
        m_btnChest.isGrayModel = true;                   // 默认灰显
        if (CData.cityInfo.nowCityOfficalInfo != null)
        {
            CCityOfficalInfoSub mainInfo = CData.cityInfo.nowCityOfficalInfo.GetMasterInfo();
            if (mainInfo != null && mainInfo.nUserID == CData.playerInfo.nAccountID) 
            {
                if (m_nOccupySeconds >= m_awardConfig.data1 * 86400)
                {
                    int subIndex = m_awardConfig.type - 73 + 1;    //集体领取箱子时, bit位的编号
                    if (CData.cityInfo.IsCityPrefecterBoxGetAward(subIndex))
                    {
                        m_spriteChest.spriteName = SPRITE_CHEST_OPEN;
                    }
                    else
                    {
                        m_btnChest.isGrayModel = false;    // 点亮
                    }
                }
            }
        }  
    }

    //主面板发送派发奖励，刷新UI
    object OnEventWorldPrizeNotifyPrize(params object[] objs)
    {
        UpdateUI();
        return null;
    }
}
