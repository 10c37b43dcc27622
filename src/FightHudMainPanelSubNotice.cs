/*
 * Scrolls one notice at a time across a masked banner. The banner stays hidden while idle. ShowMsg
 * places the label at StartPos and moves it left with iTween. On arrival, OnComplete shows the
 * next queued message, or hides the banner and calls StartVirtualShowMsg. CheckNoticeDisplay
 * builds a made-up broadcast with a random role name for players under a level threshold. It only
 * starts one when nothing is scrolling.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MyExtensionMethod;

public class FightHudMainPanelSubNotice : MonoBehaviour
{
    Transform m_startPos;

    UILabel m_txtInfo;

    /// <summary>
    /// Messages waiting while another one scrolls. OnComplete plays them in order.
    /// </summary>
    private Queue<string> m_msgQueue = new Queue<string>();

    CConfigUnitConfig m_config;

    /// <summary>
    /// True from ShowMsg until OnComplete. It stops CheckNoticeDisplay from starting a second
    /// scroll.
    /// </summary>
    bool m_isPlaying = false;

    void FindObject(Transform tr)
    {
        tr.Find(ref m_startPos, "MaskPanel/StartPos");
        tr.Find(ref m_txtInfo, "MaskPanel/txtInfo");

        this.transform.SetVisiable(false);
    }

    void Awake()
    {
        FindObject(this.transform);

        EventDispatcher.GameWorld.Regist("chatBroadcast", ShowNotice);

        // nData1 of this config unit is the level limit. CheckNoticeDisplay only fires for players
        // below it, and a missing unit turns it off.
        m_config = CConfig.Config.GetConfigUnit(2056);

        StartVirtualShowMsg();
    }
    void OnDisable()
    {
        EventDispatcher.GameWorld.UnRegist("chatBroadcast", ShowNotice);
    }

    /// <summary>
    /// Registered for "chatBroadcast". It returns null without showing anything.
    /// </summary>
    object ShowNotice(params object[] objs)
    {
        return null;
    }

    void StartVirtualShowMsg()
    {

    }
    void CheckNoticeDisplay()
    {
        if (m_config != null && CData.playerInfo.nLev < m_config.nData1 && !m_isPlaying)
        {
            string szRoleName = CConfig.Name.GetRandomName();
            // The integer Range excludes its upper bound, so the index is 1..8. Indexes 1, 3, 4
            // and 5 add extra random names to the format. Indexes 2, 6, 7 and 8 use the role name
            // only.
            int nRandomIndex = UnityEngine.Random.Range(1,9);
            string key = "fictitious_notice_" + nRandomIndex;
            string info = string.Empty;
            if( nRandomIndex == 1)
            {
                string xclName = CConfig.ItemType.GetRandomName();
                info = CConfig.CString.FormatStr(key, szRoleName,xclName);
            }
            else if (nRandomIndex == 3)
            {
                string taskName = CConfig.Task.GetRandomName4();
                info = CConfig.CString.FormatStr(key, szRoleName, taskName);

            }
            else if (nRandomIndex == 4)
            {
                string taskName = CConfig.Task.GetRandomName7();
                info = CConfig.CString.FormatStr(key, szRoleName, taskName);
            }
            else if( nRandomIndex == 5)
            {
                string cityGuardName = CConfig.CityType.GetRandomName();
                string officerName = CConfig.Officer.GetRandomName();
                info = CConfig.CString.FormatStr(key, szRoleName,cityGuardName,officerName);
                
            }
            else
            {
                info = CConfig.CString.FormatStr(key, szRoleName);
            }

            // A message is only shown when the format result is not empty.
            if (info != string.Empty)
                ShowMsg(info);
        }
    }

    void ShowMsg(string msg)
    {
        this.transform.SetVisiable(true, new Vector3(0f, -100f));

        m_isPlaying = true;
        m_txtInfo.cachedTransform.localPosition = m_startPos.localPosition;
        m_txtInfo.text = msg;
        Hashtable para = new Hashtable();
        para.Add("speed", 30.0f);
        para.Add("islocal", true);
        para.Add("ignoretimescale", true);
        para.Add("easetype", iTween.EaseType.linear);
        // The end x is beyond the label's own width. Example: a width of 400 ends at x = -700, so
        // the whole text leaves the mask.
        para.Add("position", new Vector3((float)(-300 - m_txtInfo.width), 0));
        // iTween calls this method by its name on oncompletetarget, so renaming OnComplete breaks
        // the chain.
        para.Add("oncomplete", "OnComplete");
        para.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(m_txtInfo.cachedGameObject, para);
    }

    void OnComplete()
    {
        m_isPlaying = false;
        this.transform.SetVisiable(false);
        if (m_msgQueue.Count > 0)
        {
            ShowMsg(m_msgQueue.Dequeue());
        }
        else
        {
            this.transform.SetVisiable(false);
            // Cancels any Invoke calls scheduled on this component before StartVirtualShowMsg
            // runs.
            base.CancelInvoke();

            StartVirtualShowMsg();
        }
    }

}
