/*
 * Activities screen that builds one GameActiveItem tile per configured activity when its panel
 * finishes loading. It lays the tiles out in a staggered two-row grid inside a scroll view and
 * attaches each activity's effect object. Tile counts are refreshed once after building, on a
 * usage-sync event and on the panel's update event. Clicking a tile opens that activity's panel if
 * the function is open, otherwise a function-open tip. The panel hides itself when a battle or
 * activity result screen is shown and starts its music when it is shown itself; every dispatcher
 * handler is removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
//======================================
// 游戏活动主界面
//======================================
/// </summary>

public class GameActivePanel : MonoBehaviour
{
    private GameObject m_goMainPanel;                                   //<! 主面板.
    private UIScrollView m_scrollviewParent;                            //<! ScrollView.
    private GameObject m_goChild;                                       //<! child.
    /// <summary>
    /// Tiles built by the last InitScreen; both the count refresh and the double-reward marking
    /// loop over this list.
    /// </summary>
    private List<GameActiveItem> m_itemList = new List<GameActiveItem>();
    /// <summary>
    /// Maps a function-open ID to the effect object found under ActivityEffect, or to null when the
    /// scene has none.
    /// </summary>
    private Dictionary<int, GameObject> m_dictGoEffect = new Dictionary<int, GameObject>();	//<! 特效停靠点  

    /// <summary>
    /// Position of the first tile; every other tile is offset from it.
    /// </summary>
    private readonly Vector3 FIRST_ACTIVITY_CELL_POS = new Vector3(0, -50, 0);
    /// <summary>
    /// Extra X shift for bottom-row tiles, so the two rows are staggered.
    /// </summary>
    private const int DOUBLE_ROW_RIGHT_ADD_POS_X = 120;

    /// <summary>
    /// Column spacing and bottom-row Y offset, in local units.
    /// </summary>
    private const int X_DISTANCE = 230;
    private const int Y_DISTANCE = -250;

    void Awake()
    {
        m_goMainPanel = transform.FindChild("MainPanel").gameObject;
        m_scrollviewParent = m_goMainPanel.transform.FindChild("ScrollView").GetComponent<UIScrollView>();
        m_goChild = m_goMainPanel.transform.FindChild("ActiveCell").gameObject;

        // The template cell and the effect holder stay hidden; only the copies made in InitScreen
        // are shown.
        m_goChild.SetActive(false);
        m_goMainPanel.transform.FindChild("ActivityEffect").gameObject.SetActive(false);	//<! 特效停靠点

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("strCommonFunUsersSync", OnFunUserSyncEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync", OnFunUserSyncEvent);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // The first dispatcher parameter is the panel ID.
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanelID == EUIPanelID.UIPanel_GameActive)
        {
            InitScreen();
        }

        return null;
    }

    private object OnShowUIEvent(params object[] objs)
    {
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // Result screens for battles and activities hide this panel; this panel's own ID plays its
        // music.
        switch (nUIPanelID)
        {
            case EUIPanelID.UIPanel_Battle_Result:
            case EUIPanelID.UIPanel_Battle_Result_Cehua:
            case EUIPanelID.UIPanel_Battle_Result_Duplicate:
            case EUIPanelID.UIPanel_Battle_Result_Cehua_Indepdence:
            case EUIPanelID.UIPanel_MemorialDuplica:
            case EUIPanelID.UIPanel_ExpeditionResult:
            case EUIPanelID.UIPanel_Arena_Result:
            case EUIPanelID.UIPanel_BossResult:{
                    Utils.SetActiveSafety(gameObject, false);
                }break;
            case EUIPanelID.UIPanel_GameActive: { 
                CSoundManager.singleton.PlayMusic("challenge"); 
            } break;
        }

        return null;
    }

    private object OnUpdateUI(params object[] objs)
    {
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanelID == EUIPanelID.UIPanel_GameActive)
        {
            // Reuses the sync handler, which ignores its arguments.
            OnFunUserSyncEvent(new object[0]);
        }

        return null;
    }

    private void AppendEffectDic(int nFunOpenID, GameObject go)
    {
        // For a duplicate ID the last object wins, so a repeated config entry does not throw.
        if (!m_dictGoEffect.ContainsKey(nFunOpenID))
        {
            m_dictGoEffect.Add(nFunOpenID, go);
        }
        else
        {
            m_dictGoEffect[nFunOpenID] = go;
        }

    }

    private object OnFunUserSyncEvent(params object[] objs)
    {
        // Update Partial Active Item.
        for (int i = 0; i < m_itemList.Count; i++)
        {
            // Each tile recomputes its counts from player data. Every tile is expected to carry a
            // BoxCollider, which is enabled here so tiles take clicks.
            m_itemList[i].UpdateStatus();
            m_itemList[i].gameObject.GetComponent<BoxCollider>().enabled = true;
        }

        return null;
    }

    private void OnClickItemEvent(GameObject go)
    {
        // 游戏活动功能直接跳转到具体界面, 应策划要求不做特殊处理.
        GameActiveItem pGameActiveItem = go.GetComponent<GameActiveItem>();
        if (pGameActiveItem == null)
        {
            return;
        }

        CSoundManager.singleton.PlayMenuChangeEffect();

        // IDs without a case do nothing after the click sound. Each case checks the function
        // first, so locked tiles show the tip instead.
        switch (pGameActiveItem.funOpneID)
        {
            case FunOpenConfig.ARENA:
                {
                    if (CheckFunOpen(pGameActiveItem.funOpneID))
                    {
                        CUIPanelContral.ShowArenaMainPanel();
                    }
                }break;
            case FunOpenConfig.BOSS:
                {
                    if (CheckFunOpen(pGameActiveItem.funOpneID))
                    {
                        CUIPanelContral.ShowBossMainPanel();
                    }
                }break;
            case FunOpenConfig.TEAM_BOSS:
                {
                    if (CheckFunOpen(pGameActiveItem.funOpneID))
                    {
                        CUIPanelContral.ShowTeamBossMainPanel();
                    }
                }break;
            case FunOpenConfig.EXPEDITION:
                {
                    if (CheckFunOpen(pGameActiveItem.funOpneID))
                    {
                        CUIPanelContral.ShowExpeditionDuplicatePanel();
                    }
                } break;
            case FunOpenConfig.GOLD_DUPLICATE:
                {
                    if (CheckFunOpen(pGameActiveItem.funOpneID))
                    {
                        CUIPanelContral.ShowTreasureActivePanel();
                    }
                } break;
            case FunOpenConfig.MILITARY:
                {
                    if (CheckFunOpen(pGameActiveItem.funOpneID))
                    {
                        CUIPanelContral.ShowMilitrayDuplicatePanel();
                    }
                } break;
            case FunOpenConfig.KJ_BGMZ:
                {
                    if (CheckFunOpen(pGameActiveItem.funOpneID))
                    {
                        CUIPanelContral.ShowBGMZPanel();
                    }
                } break;
            case FunOpenConfig.KJ_NMRQ:
                {
                    if(CheckFunOpen(pGameActiveItem.funOpneID))
                    {
                        CUIPanelContral.ShowNMRQMainPanel();
                    }
                }break;

            case FunOpenConfig.MARTIAL_ARTS:
                {
                    if (CheckFunOpen(pGameActiveItem.funOpneID))
                    {
                        CUIPanelContral.ShowMartialArtsPanel();
                    }
                } break;
        }
    }

    private void InitScreen()
    {
        // The effect map and tile list are cleared and the scroll view reset before rebuilding.
        m_dictGoEffect.Clear();

        m_scrollviewParent.ResetPosition();
        m_itemList.Clear();
        List<CGameActivityUnitConfig> listConfig = CConfig.GameActivity.GetGameActivityList();
        for (int i = 0; i < listConfig.Count; i++)
        {
            // This one activity is skipped while its function is locked; all other entries are
            // added.
            if (listConfig[i].nFunOpenID == FunOpenConfig.MARTIAL_ARTS)
            {
                if (CConfig.FunOpen.IsLocked(listConfig[i].nFunOpenID))
                {
                    continue;
                }
            }
            Transform transEffect = m_goMainPanel.transform.FindChild("ActivityEffect/" + listConfig[i].strEffectName);
            if (null != transEffect)
            {
                AppendEffectDic(listConfig[i].nFunOpenID, transEffect.gameObject);
            }
            else
            {
                AppendEffectDic(listConfig[i].nFunOpenID, null);
            }

            // Copies come from the inactive template, so each is activated and named after its
            // function-open ID.
            GameObject goAdd = NGUITools.AddChild(m_scrollviewParent.gameObject, m_goChild); goAdd.SetActive(true);
            goAdd.name = string.Format("ActiveCell{0:d}", listConfig[i].nFunOpenID);

            // Even indexes go on the top row and odd ones below, two per column: i=0 at (0,-50),
            // i=1 at (120,-300), i=2 at (230,-50), i=3 at (350,-300). The index is the config
            // position, so a skipped entry leaves its slot empty.
            int nLeftRightType = i % 2;
            int nColIndex = i / 2;

            // 计算Col方向上的位移
            int nXPos = nColIndex * X_DISTANCE;
            if (nLeftRightType == 1)
            {
                nXPos += DOUBLE_ROW_RIGHT_ADD_POS_X;
            }

            // 计算Raw方向上的位移
            int nYPos = 0;
            if (nLeftRightType == 1)
            {
                nYPos = Y_DISTANCE;
            }
            goAdd.transform.localPosition = new Vector3(FIRST_ACTIVITY_CELL_POS.x + nXPos, FIRST_ACTIVITY_CELL_POS.y + nYPos, FIRST_ACTIVITY_CELL_POS.z);

            GameActiveItem pGameActivity = goAdd.GetComponent<GameActiveItem>();
            if (null != pGameActivity)
            {
                int nFunOpenID = listConfig[i].nFunOpenID;
                // Setting the ID runs the tile's icon and lock update before the effect is
                // attached.
                pGameActivity.funOpneID = nFunOpenID;
                if (m_dictGoEffect.ContainsKey(nFunOpenID))
                {
                    GameObject goEffect = m_dictGoEffect[nFunOpenID];
                    if (null != goEffect)
                    {
                        pGameActivity.AddEffect(goEffect);
                    }
                }

                m_itemList.Add(pGameActivity);
            }

            // The click handler is attached even when the object has no GameActiveItem; the
            // handler then returns early.
            UIEventListener.Get(goAdd).onClick = OnClickItemEvent;
        }

        // Fills in the counts and enables the colliders for the new tiles.
        OnFunUserSyncEvent(null);

        ShowCopyDouble();
    }

    private bool CheckFunOpen(int nFunOpenID)
    {
        // Returns true for open functions; otherwise it shows the unlock tip and returns false so
        // callers skip navigation.
        if (CData.playerInfo.IsFunOpen(nFunOpenID))
        {
            return true;
        }
        else
        {
            CUIPanelContral.ShowFunOpenTipPanel(nFunOpenID);
            return false;
        }
    }

    /// <summary>
    /// 展示副本双倍次数.
    /// </summary>
    private void ShowCopyDouble()
    {
        // Nothing is marked unless active data 42 exists; when it is missing, the double badges
        // keep whatever state they had.
        CActiveUnitData pActive = CData.active.GetActiveData(42);
        if (pActive == null)
        {
            return;
        }

        // 循环列表中的活动项
        for (int index = 0; index < m_itemList.Count; index++)
        {
            m_itemList[index].ShowDouble(false);

            // Each tile is reset first, then marked when its copy-double config has nData1 above
            // 1.
            CConfigUnitConfig pConfig = CConfig.Config.GetCopyDouble(m_itemList[index].m_funOpenID);
            if (pConfig != null)
            {
                if (pConfig.nData1 > 1)
                {
                    m_itemList[index].ShowDouble(true);
                }
            }
        }
    }
}
