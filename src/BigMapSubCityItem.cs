/*
 * Draws one city marker on the big map: a level icon, a flag for the player's own city and up to
 * four event markers, and it reports clicks on the marker. Setting cityID loads the city config
 * and level, SetStationed and SetEvent record flags, and UpdateUI turns those into what is shown.
 * Nothing is redrawn until UpdateUI runs, either called directly or from OnEnable, so callers set
 * the id and flags first and then refresh. A click on a marker with a non-zero id dispatches
 * "event_big_map_show_select_city_info" with that id, which BigMapSubSelectInfo handles to open
 * the detail panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大地图标记点
/// </summary>
public class BigMapSubCityItem : MonoBehaviour
{
    #region  变量

    /// <summary>
    /// 城市id
    /// </summary>
    private int m_nCityID = 0;
    /// <summary>
    /// 等级
    /// </summary>
    private int m_nLevel = 0;

    /// <summary>
    /// 城市图标
    /// </summary>
    private UISprite m_spriteCity;

    /// <summary>
    /// 拥有者提示
    /// </summary>
    private UISprite m_spriteOwn;

    /// <summary>
    /// 事件标记 最大显示4个
    /// </summary>
    private UISprite[] m_arraySpriteEvents = new UISprite[CITY_EVENT_MAX];

    /// <summary>
    /// Also sets how many children named CityEvent_1 to CityEvent_4 CreateUI looks up, and how many
    /// markers UpdateEvents can fill.
    /// </summary>
    private const int CITY_EVENT_MAX = 4;

    /// <summary>
    /// 是否显示
    /// </summary>
    public bool isShow = false;
    /// <summary>
    /// 是否显示君主自己城市旗帜
    /// </summary>
    public bool isShowMyCityFlag = false;

    /// <summary>
    /// 城市事件显示的开关
    /// </summary>
    private Dictionary<BigMapFilter.EventFilter, bool> m_dictEvent = new Dictionary<BigMapFilter.EventFilter, bool>();

    /// <summary>
    /// 是否有领主为自己
    /// </summary>
    private bool m_bStationed = false;

    /// <summary>
    /// 城市数据
    /// </summary>
    private CCityTypeUnitConfig m_cityConfig;
    #endregion

    #region  属性

    /// <summary>
    /// 获取或设置城市id
    /// </summary>
    public int cityID
    {
        get { return this.m_nCityID; }

        // The setter only reloads data and does not redraw, so UpdateUI must follow before a new
        // id shows on screen.
        set
        {
            // The cached config and level are cleared so that InitData loads them for the new id.
            this.m_nCityID = value;
            this.m_cityConfig = null;
            this.m_nLevel = 0;
            this.InitData();
        }
    }

    /// <summary>
    /// 获取等级
    /// </summary>
    public int nLevel
    {
        get { return this.m_nLevel; }
    }
    #endregion

    #region 方法

    /// <summary>
    /// 绘制
    /// </summary>
    private void Awake()
    {
        // Child lookups happen once here, before any OnEnable refresh uses the sprites.
        this.CreateUI();
    }

    /// <summary>
    /// 显示组件
    /// </summary>
    private void OnEnable()
    {
        this.UpdateUI();
    }

    /// <summary>
    /// 创建
    /// </summary>
    private void CreateUI()
    {
        Utils.AttachComponentByPath<UISprite>(ref this.m_spriteCity, this.transform);
        Utils.SetActiveSafety(this.m_spriteCity, false);

        Utils.AttachComponentByPath<UISprite>(ref this.m_spriteOwn, this.transform, "SpriteOwn");
        Utils.SetActiveSafety(this.m_spriteOwn, false);

        for (int i = 0; i < CITY_EVENT_MAX; i++)
        {
            // Each of these children must exist, because the found transform is used without a
            // null check.
            this.m_arraySpriteEvents[i] = this.transform.FindChild("CityEvent_" + (i + 1)).GetComponent<UISprite>();
            this.m_arraySpriteEvents[i].spriteName = string.Empty;
        }

        // The click handler is bound to the marker's own GameObject, so the whole marker acts as
        // the button.
        Utils.UIOnClick(this.gameObject, this.OnClickCity);
    }

    /// <summary>
    /// 设置是否驻守本城
    /// </summary>
    /// <param name="isStationed"></param>
    public void SetStationed(bool isStationed)
    {
        this.m_bStationed = isStationed;
    }

    /// <summary>
    /// 设置事件的开关
    /// </summary>
    /// <param name="filter"></param>
    /// <param name="bState"></param>
    public void SetEvent(BigMapFilter.EventFilter filter, bool bState)
    {
        this.m_dictEvent[filter] = bState;
    }

    /// <summary>
    /// 刷新组件
    /// </summary>
    public void UpdateUI()
    {
        // The marker stays visible when isShow is true, or when it is the player's own city and
        // the own-city flag is on. For example, isShow false with stationed and flag both true
        // still shows the marker, with its icon and events. A missing config always hides it.
        if (this.m_cityConfig == null || (!this.isShow && !(this.m_bStationed && this.isShowMyCityFlag)))
        {
            Utils.SetActiveSafety(this.gameObject, false);
            return;
        }

        // The object is activated first so the activeInHierarchy checks in the three update steps
        // below can pass.
        Utils.SetActiveSafety(this.gameObject, true);

        this.UpdateCityLevel();

        this.UpdateStationed();

        this.UpdateEvents();
    }

    /// <summary>
    /// 获取城市配置数据
    /// </summary>
    public CCityTypeUnitConfig InitData()
    {
        if (this.m_cityConfig == null)
        {
            // If the lookup fails, the config stays null and the level stays 0, so the next
            // InitData call tries again.
            this.m_cityConfig = CConfig.CityType.GetCityByID(this.m_nCityID);
            if (this.m_cityConfig != null)
            {
                this.m_nLevel = this.m_cityConfig.nLevel;
            }
        }

        return this.m_cityConfig;
    }

    /// <summary>
    /// 更新城市图标
    /// </summary>
    private void UpdateCityLevel()
    {
        // Id 0 means no city has been assigned, so the icon is left as it is.
        if (0 == cityID)
        {
            return;
        }

        // A parent can still be inactive after UpdateUI activates this object, and in that case
        // the update is skipped.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        if (this.m_cityConfig != null)
        {
            if (Utils.SetActiveSafety(this.m_spriteCity, true))
            {
                // The icon name comes from the level. For example, level 3 gives "city_3".
                this.m_spriteCity.spriteName = string.Format("city_{0}", this.m_nLevel);
                this.m_spriteCity.MakePixelPerfect();
            }
        }
        else
        {
            Utils.SetActiveSafety(this.m_spriteCity, false);
        }
    }

    /// <summary>
    /// 刷新驻守旗帜
    /// </summary>
    public void UpdateStationed()
    {
        if (0 == cityID)
        {
            return;
        }

        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        // Uses the same condition that keeps the marker visible in UpdateUI when isShow is false.
        if (this.m_bStationed && this.isShowMyCityFlag)
        {
            Utils.SetActiveSafety(this.m_spriteOwn, true);
        }
        else
        {
            Utils.SetActiveSafety(this.m_spriteOwn, false);
        }
    }

    /// <summary>
    /// 刷新事件标记。
    /// </summary>
    public void UpdateEvents()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        // Counts the slots filled so far. Enabled events take slots in the order the dictionary
        // yields them, and once four are filled the rest are ignored.
        int nSpriteIndex = 0;
        foreach (var value in this.m_dictEvent)
        {
            if (value.Value && nSpriteIndex < CITY_EVENT_MAX)
            {
                switch (value.Key)
                {
                    // All and Max set no sprite and take no slot.
                    case BigMapFilter.EventFilter.All:
                        {
                            break;
                        }

                    case BigMapFilter.EventFilter.Buiness:
                        {
                            this.m_arraySpriteEvents[nSpriteIndex].spriteName = "event_business";
                            Utils.SetActiveSafety(this.m_arraySpriteEvents[nSpriteIndex], true);
                            nSpriteIndex++;
                            break;
                        }

                    case BigMapFilter.EventFilter.Tavern:
                        {
                            this.m_arraySpriteEvents[nSpriteIndex].spriteName = "event_tavern";
                            Utils.SetActiveSafety(this.m_arraySpriteEvents[nSpriteIndex], true);
                            nSpriteIndex++;
                            break;
                        }

                    case BigMapFilter.EventFilter.Escort:
                        {
                            this.m_arraySpriteEvents[nSpriteIndex].spriteName = "event_escort";
                            Utils.SetActiveSafety(this.m_arraySpriteEvents[nSpriteIndex], true);
                            nSpriteIndex++;
                            break;
                        }

                    case BigMapFilter.EventFilter.Shop:
                        {
                            this.m_arraySpriteEvents[nSpriteIndex].spriteName = "event_shop";
                            Utils.SetActiveSafety(this.m_arraySpriteEvents[nSpriteIndex], true);
                            nSpriteIndex++;
                            break;
                        }

                    case BigMapFilter.EventFilter.Max:
                        {
                            break;
                        }
                }
            }
        }

        // Hides the slots left unused in this pass. For example, with two enabled events, slots 2
        // and 3 are hidden, along with any markers an earlier call had shown there.
        for (int i = nSpriteIndex; i < CITY_EVENT_MAX; i++)
        {
            Utils.SetActiveSafety(this.m_arraySpriteEvents[i], false);
        }
    }

    /// <summary>
    /// 点击城市
    /// </summary>
    /// <param name="go"></param>
    private void OnClickCity(GameObject go)
    {
        // Id 0 means the marker has no city, so the click is ignored.
        if (this.m_nCityID != 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("event_big_map_show_select_city_info", this.m_nCityID);
        }
    }
    #endregion
}
