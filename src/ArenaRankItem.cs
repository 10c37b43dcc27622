/*
 * Drives one row of the arena ranking list. UpdateData stores the player entry and hides the row.
 * It then queues a face-load callback on a priority or normal list kept by ArenaMainPanel, handing
 * the loader a per-instance event name. When that event arrives, OnIconLoadSuccessEvent fills in
 * the name, force, rank and action button and shows the row. On the local player's row, a
 * "strArenaEstablishSync" event recomputes force and face from arena data and passes the change on
 * as "strArenaEstablishSync2". The button starts a fight or opens a purchase or cooldown panel,
 * and clicking the row queries that player's details.
 */
using MyExtensionMethod;
using Network;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ArenaRankItem : MonoBehaviour, ICell<stPlayerInfoSub>
{
    /// <summary>
    /// Per-instance event name handed to the face loader. It stays empty until RegIconListener
    /// builds it, and OnDestroy uses it to unregister.
    /// </summary>
    private string m_iconLoadEvent = string.Empty;
    private const int m_perPageCount = 6;
    private const int m_perCellWidth = 160;
    private UISprite m_btnOpt;
    private UILabel m_forceNormal;
    private UILabel m_normal;
    private UISprite m_special;
    private UILabel m_text;
    private UITexture m_face;
    private GameObject m_box;
    /// <summary>
    /// Set in UpdateData. It decides whether the row shows live arena data and the own-row button
    /// state.
    /// </summary>
    private bool m_isMyself;
    /// <summary>
    /// Ensures the icon listener is registered only once per instance, however often the cell is
    /// reused.
    /// </summary>
    private bool m_isRegListener;
    /// <summary>
    /// Latest entry from UpdateData. Callbacks and click handlers read this field when they run, so
    /// they always see the newest entry.
    /// </summary>
    private stPlayerInfoSub m_info;
    [SerializeField]
    private UIPanel m_panel;

    private void FindObject(Transform tr)
    {
        tr.Find<UISprite>(ref this.m_btnOpt, "Box/BtnOpt");
        tr.Find<UILabel>(ref this.m_forceNormal, "Box/Force/Normal");
        tr.Find<UILabel>(ref this.m_normal, "Box/RankNum/Normal");
        tr.Find<UISprite>(ref this.m_special, "Box/RankNum/Special");
        tr.Find<UILabel>(ref this.m_text, "Box/Name/Text");
        tr.Find<UITexture>(ref this.m_face, "Face");
        tr.Find<GameObject>(ref this.m_box, "Box");
    }

    private void Awake()
    {
        this.FindObject(base.transform);
        // Stays registered for the object's whole lifetime; OnDestroy removes it.
        EventDispatcher.GameWorld.Regist("strArenaEstablishSync", new MyEventHandler(this.OnArrayChange));
    }

    private object OnArrayChange(params object[] objs)
    {
        // Only the local player's row reacts; other rows ignore the event.
        if (this.m_isMyself)
        {
            KeyValuePair<int, int> myTotalForceAndLookface = CData.arena.GetMyTotalForceAndLookface();
            this.m_info.nForce = myTotalForceAndLookface.Key;
            // nFace is a byte field, so the lookface value is narrowed by this cast.
            this.m_info.nFace = (byte)myTotalForceAndLookface.Value;
            // Also written into the shared arena rank data, so code reading rankData sees the new
            // force.
            CData.arena.rankData.nForce = myTotalForceAndLookface.Key;
            this.m_forceNormal.text = myTotalForceAndLookface.Key.ToString();
            // Uses an empty event name rather than m_iconLoadEvent, so this reload is not linked
            // to the row's registered handler.
            CResManager.singleton.LoadRoleFaceListUIRes(this.m_face, myTotalForceAndLookface.Value, string.Empty, false, false);
            // Passed on under a second name only after the local entry and rank data are updated.
            EventDispatcher.GameWorld.DispatchEvent("strArenaEstablishSync2", new object[0]);
        }
        return null;
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strArenaEstablishSync", new MyEventHandler(this.OnArrayChange));
        // The name is empty until RegIconListener runs, so it is unregistered only when it was
        // registered.
        if (this.m_isRegListener)
        {
            EventDispatcher.GameWorld.UnRegist(this.m_iconLoadEvent, new MyEventHandler(this.OnIconLoadSuccessEvent));
        }
    }

    private void RegIconListener()
    {
        this.m_isRegListener = true;
        // Combines a fixed prefix with this object's instance ID, so each row listens for its own
        // load only.
        this.m_iconLoadEvent = Utils.FormatString(new object[] { "LoadUILoadIcon", "_", base.GetInstanceID() });
        EventDispatcher.GameWorld.Regist(this.m_iconLoadEvent, new MyEventHandler(this.OnIconLoadSuccessEvent));
    }

    private object OnIconLoadSuccessEvent(params object[] objs)
    {
        // Returns early when the name label is null, which under Unity's overloaded equality also
        // covers a destroyed label.
        if (this.m_text == null)
        {
            return null;
        }
        this.m_text.text = this.m_info.szUserName;
        if (this.m_isMyself)
        {
            // The local player's force is read live from arena data rather than from the stored
            // entry.
            this.m_forceNormal.text = CData.arena.GetMyTotalForceAndLookface().Key.ToString();
        }
        else
        {
            this.m_forceNormal.text = this.m_info.nForce.ToString();
        }
        this.SetRankNum(this.m_info.nRank);
        this.UpdateBtnOpt(this.m_info);
        // UpdateData hid these two objects; they reappear only once this event arrives.
        this.m_box.SetActive(true);
        this.m_face.cachedGameObject.SetActive(true);
        return null;
    }

    public void UpdateData(stPlayerInfoSub info)
    {
        this.m_info = info;
        if (!this.m_isRegListener)
        {
            // Registered on the first call only; later reuse keeps the same event name.
            this.RegIconListener();
        }
        this.m_isMyself = CData.arena.IsMyself(this.m_info.n64UserID);
        // Hidden until OnIconLoadSuccessEvent fills the row.
        this.m_box.SetActive(false);
        this.m_face.cachedGameObject.SetActive(false);
        bool isPriority = CData.arena.IsPriority(this.m_info.nRank);
        // The lambda fixes isPriority but reads m_info and m_face when it runs. If UpdateData is
        // called again before the queued callback runs, it loads the newer entry's face.
        EventDelegate.Callback callback = () => CResManager.singleton.LoadRoleFaceListUIRes(this.m_face, this.m_info.nFace, this.m_iconLoadEvent, isPriority, false);
        if (isPriority)
        {
            ArenaMainPanel.loadPriorityList.Add(callback);
        }
        else
        {
            ArenaMainPanel.loadNormalList.Add(callback);
        }
    }

    public void SetVisible(bool isVisible)
    {
        base.gameObject.SetActive(isVisible);
    }

    public bool activeSelf
    {
        get
        {
            return base.gameObject.activeSelf;
        }
    }

    private string GetUserName(string userName)
    {
        StringBuilder builder = new StringBuilder(userName.Length * 3);
        for (int i = 0; i < userName.Length; i++)
        {
            char ch = userName[i];
            builder.AppendLine(ch.ToString());
        }
        return builder.ToString();
    }

    private void UpdateBtnOpt(stPlayerInfoSub info)
    {
        if (this.m_isMyself)
        {
            // The own row gets sprite "a3" and empty click handlers. These replace any handler
            // left from when the cell showed another player.
            this.m_btnOpt.spriteName = "a3";
            this.m_btnOpt.cachedGameObject.SetActive(true);
            UIEventListener.Get(this.m_btnOpt.cachedGameObject).onClick = delegate (GameObject go) {
            };
            UIEventListener.Get(base.gameObject).onClick = delegate (GameObject go) {
            };
        }
        else
        {
            // The button shows when the target's rank is above 10 or the own rank is below 20. For
            // example, target 5 with own rank 30 hides it, while own rank 15 shows it.
            if ((info.nRank > 10) || (CData.arena.rankData.nRank < 20))
            {
                this.m_btnOpt.cachedGameObject.SetActive(true);
                this.m_btnOpt.spriteName = "a2";
                UIEventListener.Get(this.m_btnOpt.cachedGameObject).onClick = delegate (GameObject go) {
                    // The fight target is the info passed into this call.
                    this.OnBtnOptClick(info);
                };
            }
            else
            {
                this.m_btnOpt.cachedGameObject.SetActive(false);
            }
            UIEventListener.Get(base.gameObject).onClick = delegate (GameObject go) {
                // Reads m_info at click time.
                this.OnCellClick(this.m_info.n64UserID, this.m_info.szUserName);
            };
        }
    }

    private void SetRankNum(int rank)
    {
        // Ranks below 4 use a sprite named "r" plus the rank, so rank 2 gives "r2". Larger ranks
        // show the number in the label, and only one of the two is active.
        if (rank < 4)
        {
            this.m_special.spriteName = $"r{rank}";
            this.m_special.cachedGameObject.SetActive(true);
            this.m_normal.cachedGameObject.SetActive(false);
        }
        else
        {
            this.m_normal.text = rank.ToString();
            this.m_special.cachedGameObject.SetActive(false);
            this.m_normal.cachedGameObject.SetActive(true);
        }
    }

    private void OnBtnOptClick(stPlayerInfoSub info)
    {
        DateTime time = Utils.GetTime(CData.arena.rankData.nCDTime);
        DateTime serverTime = Utils.GetServerTime();
        // A positive span means the cooldown end still lies after the server time.
        TimeSpan span = time.Subtract(serverTime);
        int nLastTimes = 0;
        // A TotalDays of zero or less means the end time is reached; for example, an end 30
        // seconds ago gives a negative value.
        if (span.TotalDays <= 0.0)
        {
            CFunConfigUnitConfig heroVipFunConfigUnit = Utils.GetHeroVipFunConfigUnit(0xbba);
            // Remaining attempts count only when this VIP function config exists; otherwise
            // nLastTimes stays 0 and the buy panel opens.
            if (heroVipFunConfigUnit != null)
            {
                nLastTimes = CData.arena.lastTimes;
            }
            if (nLastTimes > 0)
            {
                CData.arena.SendArenaAsk(stArenaRankOpt.TYPE.ACT_TYPE_FIGHT, info.n64UserID, 0, 0);
            }
            else
            {
                CUIPanelContral.ShowArenaBattleTimeBuyPanel();
            }
        }
        else
        {
            // While the cooldown runs, the clear-cost panel opens and is handed ClearArenaCDTime
            // to call.
            CUIPanelContral.ShowClearCDTimePanel(CConfig.Config.GetCDClearCostArena(), new VoidDelegateEventHandler(CData.arena.ClearArenaCDTime));
        }
    }

    private void OnCellClick(long n64UserId, string szUserName)
    {
        CData.role.QueryArenaPlayerInfo(n64UserId, szUserName);
    }

    private string GetNameBg(int rank)
    {
        if (rank == 1)
        {
            return "1";
        }
        if (rank == 2)
        {
            return "2";
        }
        if (rank <= 10)
        {
            return "3";
        }
        return "4";
    }
}
