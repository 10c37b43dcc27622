/*
 * Drives the team boss invite popup, which lists the player's online friends and lets each one be
 * invited. A global event opens the panel and rebuilds the rows from the friend map, reusing
 * pooled child rows. Other events mark a user as invited or invitable, both in a local set of
 * invited IDs and on any matching row. The same set seeds each row's state on every rebuild, so
 * marks survive reopening. The announce button is swapped for a countdown label until the
 * world-chat delay since the last talk time has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamBossInvite : MonoBehaviour
{
    private Transform m_tfFriend;
    private GameObject m_goParent;
    private GameObject m_goChild;
    private GameObject m_goNoFriendTips;
    private UILabel m_labelHaveInvite;
    private GameObject m_goAnnounceBtn;
    private float m_fConstChangeTime = 0.1f;
    /// <summary>
    /// Pool of row components created so far. Rows are reused in order on each rebuild, and surplus
    /// rows are hidden, never destroyed.
    /// </summary>
    private List<TeamBossInviteChild> m_listTeamBossInviteChild = new List<TeamBossInviteChild>();
    /// <summary>
    /// Only the keys matter and every value is 0. It holds the user IDs currently marked as
    /// invited.
    /// </summary>
    private Dictionary<long, int> m_dicHaveInvite = new Dictionary<long, int>();
    void Awake()
    {
        m_tfFriend = transform.FindChild("Anchor-Right/FriendList");
        m_goParent = m_tfFriend.FindChild("BGSprite/BGSprite/ScrollView").gameObject;
        m_goChild = m_tfFriend.FindChild("BGSprite/BGSprite/InviteFriendChild").gameObject;
        m_goNoFriendTips = m_tfFriend.FindChild("BGSprite/NoFriendTips").gameObject;
        m_labelHaveInvite = m_tfFriend.FindChild("BGSprite/BGSprite/HaveInviteLabel").GetComponent<UILabel>();
        m_goAnnounceBtn = m_tfFriend.FindChild("BGSprite/BGSprite/AnnounceBtn").gameObject;

        // Clicking the mask sprite behind the list closes the panel.
        UIEventListener.Get(transform.FindChild("MaskSprite").gameObject).onClick = OnClickReturn;
        UIEventListener.Get(m_goAnnounceBtn).onClick = OnClickAnnounce;

        // These handlers are removed only in OnDestroy, so invite marks keep accumulating in
        // m_dicHaveInvite while the panel is hidden.
        EventDispatcher.GameWorld.Regist("TeamBossShowInvitePanel", OnShowInvitePanel);
        EventDispatcher.GameWorld.Regist("TeamBossAddInvite", OnAddInvite);
        EventDispatcher.GameWorld.Regist("TeamBossCanInvite", OnCanInvite);
        // OnAddInvite and this handler are both tied to the same event, so each new invite also
        // refreshes the announce cooldown display.
        EventDispatcher.GameWorld.Regist("TeamBossAddInvite", OnTeamBossAnnounceCDTime);

        m_goChild.SetActive(false);
        // Starts hidden; OnShowInvitePanel activates it.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("TeamBossShowInvitePanel", OnShowInvitePanel);
        EventDispatcher.GameWorld.UnRegist("TeamBossAddInvite", OnAddInvite);
        EventDispatcher.GameWorld.UnRegist("TeamBossCanInvite", OnCanInvite);
        EventDispatcher.GameWorld.UnRegist("TeamBossAddInvite", OnTeamBossAnnounceCDTime);
    }

    /// <summary>
    /// Rebuilds the list from CData.userRelation's friend map, skipping offline friends, then
    /// refreshes the announce button state.
    /// </summary>
    object OnShowInvitePanel(params object[] objs)
    {
        gameObject.SetActive(true);

        int nChildIndex = 0;
        Dictionary<long, CUserRelationUnitData> dicFriendMap = CData.userRelation.GetFriendMap();
        if (dicFriendMap.Count != 0)
        {
            foreach (KeyValuePair<long, CUserRelationUnitData> item in dicFriendMap)
            {
                CUserRelationUnitData dataFriend = item.Value;
                if (!dataFriend.IsOnline)
                    continue;

                // Once every pooled row is in use, a new row is cloned from the hidden template
                // under the scroll view; otherwise the existing row at this index is reused.
                if (nChildIndex >= m_listTeamBossInviteChild.Count)
                {
                    GameObject childFriend = NGUITools.AddChild(m_goParent, m_goChild);
                    if (null != childFriend)
                    {
                        childFriend.SetActive(true);
                        // Rows stack downward 80 units apart starting at y = 180: index 0 sits at
                        // 180, index 1 at 100 and index 3 at -60.
                        childFriend.transform.localPosition = new Vector3(0, 180 - 80 * nChildIndex, 0);
                        TeamBossInviteChild trsTeamBossInviteChild = childFriend.GetComponent<TeamBossInviteChild>();
                        if (null != trsTeamBossInviteChild)
                        {
                            trsTeamBossInviteChild.InitFriendChild(dataFriend, HaveInvite(dataFriend.targetUserID));
                            m_listTeamBossInviteChild.Add(trsTeamBossInviteChild);
                            // The index advances only when a row was created with its component,
                            // so a failed clone leaves that slot for the next online friend.
                            ++nChildIndex;
                        }
                    }
                }
                else
                {
                    m_listTeamBossInviteChild[nChildIndex].transform.localPosition = new Vector3(0, 180 - 80 * nChildIndex, 0);
                    m_listTeamBossInviteChild[nChildIndex].gameObject.SetActive(true);
                    m_listTeamBossInviteChild[nChildIndex].InitFriendChild(dataFriend, HaveInvite(dataFriend.targetUserID));
                    ++nChildIndex;
                }
            }

            //设置好友Label的状态
            m_goNoFriendTips.SetActive(false);
        }
        else
        {
            // The tip shows only when the friend map itself is empty; a map holding only offline
            // friends leaves it hidden and shows no rows.
            m_goNoFriendTips.SetActive(true);
        }

        // Hides leftover pooled rows from an earlier, longer list.
        for (int i = nChildIndex; i < m_listTeamBossInviteChild.Count; i++)
        {
            m_listTeamBossInviteChild[i].gameObject.SetActive(false);
        }

        ChangeInviteInterface();

        return null;
    }

    void OnClickReturn(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void OnClickAnnounce(GameObject go)
    {
        // The general announce sends an empty name and 0 as the user ID, where a row's invite
        // sends that friend's name and ID.
        EventDispatcher.GameWorld.DispatchEvent("TeamBossShowAnnouncePanel", string.Empty, 0);
    }

    /// <summary>
    /// Records the user ID from the first event parameter as invited, adding it only once even if
    /// repeated, and switches matching rows to their invited state.
    /// </summary>
    object OnAddInvite(params object[] objs)
    {
        long lUserID = EventDispatcher.GetParamValue<long>(Utils.NUMBER_ZERO, objs);
        if (!m_dicHaveInvite.ContainsKey(lUserID))
        {
            m_dicHaveInvite.Add(lUserID, 0);
        }

        for (int i = 0; i < m_listTeamBossInviteChild.Count; i++)
        {
            if (m_listTeamBossInviteChild[i].GetUserID() == lUserID)
            {
                m_listTeamBossInviteChild[i].SetHaveInvite();
            }
        }

        return null;
    }

    /// <summary>
    /// Reverse of OnAddInvite: forgets the ID if present and restores the invite button on matching
    /// rows.
    /// </summary>
    object OnCanInvite(params object[] objs)
    {
        long lUserID = EventDispatcher.GetParamValue<long>(Utils.NUMBER_ZERO, objs);
        if (m_dicHaveInvite.ContainsKey(lUserID))
        {
            m_dicHaveInvite.Remove(lUserID);
        }

        for (int i = 0; i < m_listTeamBossInviteChild.Count; i++)
        {
            if (m_listTeamBossInviteChild[i].GetUserID() == lUserID)
            {
                m_listTeamBossInviteChild[i].SetCanInvite();
            }
        }

        return null;
    }

    bool HaveInvite(long lUserID)
    {
        if (m_dicHaveInvite.ContainsKey(lUserID))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares whole seconds since CGlobalData.fLastTalkTime with the configured world-chat delay.
    /// Example: a last talk at 100.0, a current time of 130.7 and a delay of 60 give a gap of 30,
    /// so the label shows 30 seconds left and the check repeats a second later. A last talk time of
    /// 0 or less means no cooldown.
    /// </summary>
    void ChangeInviteInterface()
    {
        // This method is reached from the show and invite handlers as well as from its own timer,
        // so the pending call is dropped first.
        CancelInvoke("ChangeInviteInterface");
        if (CGlobalData.fLastTalkTime > 0)
        {
            int iGap = (int)(Time.time - CGlobalData.fLastTalkTime);
            int iTime = CConfig.Config.GetWorldCharDelayTime();
            if (iGap < iTime)
            {
                m_goAnnounceBtn.SetActive(false);
                m_labelHaveInvite.gameObject.SetActive(true);
                m_labelHaveInvite.text = CConfig.CString.FormatStr("team_boss_invite_left_second", iTime - iGap);
                // Each tick re-invokes itself; a trigger during the cooldown replaces the pending
                // tick, so one chain runs.
                Invoke("ChangeInviteInterface", 1);
            }
            else
            {
                m_labelHaveInvite.gameObject.SetActive(false);
                m_goAnnounceBtn.SetActive(true);
            }
        }
        else
        {
            m_labelHaveInvite.gameObject.SetActive(false);
            m_goAnnounceBtn.SetActive(true);
        }
    }

    object OnTeamBossAnnounceCDTime(params object[] objs)
    {
        ChangeInviteInterface();
        return null;
    }
}
