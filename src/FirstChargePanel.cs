/*
 * Panel for first-charge and repeat-charge rewards. It shows two rows of up to four award icons
 * from config, and for each row either a claim button or a "claimed" marker, based on status flags
 * from Utils. Awake binds the widgets and registers five GameWorld events, which OnDestroy
 * unregisters before hiding the role avatar. A full refresh runs only when LoadUIComplete or
 * UpdateUIPanel carries this panel's ID. The two activity success events only re-evaluate the
 * buttons. A click on a button leads to the pay panel, to a tip, or to an award request, depending
 * on the same flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirstChargePanel : MonoBehaviour
{
    private void Awake()
    {
        for (int i = 0; i < 4; i++)
        {
            // Paths end in Award0 to Award3, zero-based. Each found component is written into the
            // array slot by reference.
            string childName = string.Format("{0}{1}", "MainPanel/FirstChargeAward/Award", i);
            Utils.AttachComponentByPath<CommonAward>(ref this.m_lstFirstChargeAward[i], base.transform, childName, false, true);
        }
        for (int j = 0; j < 4; j++)
        {
            string childName = string.Format("{0}{1}", "MainPanel/RepeatChargeAward/Award", j);
            Utils.AttachComponentByPath<CommonAward>(ref this.m_lstRepeatChargeAward[j], base.transform, childName, false, true);
        }
        this.m_goFirstChargeHaveGetAwardLabel = base.transform.FindChild("MainPanel/FirstChargeHaveGetAwardSpr").gameObject;
        this.m_goRepeatChargeHaveGetAwardLabel = base.transform.FindChild("MainPanel/RepeatChargeHaveGetAwardSpr").gameObject;

        Utils.AttachComponentByPath<ExButton>(ref this.m_btnFirstCharge, this.gameObject, "MainPanel/BtnGetFirstChargeAward", false, true);
        Utils.AttachComponentByPath<ExButton>(ref this.m_btnRepeatCharge, this.gameObject, "MainPanel/BtnGetRepeatChargeAward", false, true);

        Utils.UIOnClick(this.m_btnFirstCharge.gameObject, new UIEventListener.VoidDelegate(this.OnClickGetFirsChargeAwardBtn));
        Utils.UIOnClick(this.m_btnRepeatCharge.gameObject, new UIEventListener.VoidDelegate(this.OnClickGetRepeatChargeAwardBtn));
        // Clicking the showcase container calls OnShowView, which jumps to another panel with the
        // shown role's ID.
        Utils.UIOnClick(base.transform.FindChild("MainPanel/FirstChargeContainer").gameObject, new UIEventListener.VoidDelegate(this.OnShowView));
        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(this.OnLoadUIComplete));
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", new MyEventHandler(this.OnUpdateUI));
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", new MyEventHandler(this.UpdateActivityInfo));
        EventDispatcher.GameWorld.Regist("strGetActiveAwardSuccess", new MyEventHandler(this.UpdateActivityInfo));
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", new MyEventHandler(this.OnShowUIEvent));
    }

    private void OnDestroy()
    {
        // Hides the avatar that ShowRoleModel asked to be shown.
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle", new object[0]);
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(this.OnLoadUIComplete));
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", new MyEventHandler(this.OnUpdateUI));
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", new MyEventHandler(this.UpdateActivityInfo));
        EventDispatcher.GameWorld.UnRegist("strGetActiveAwardSuccess", new MyEventHandler(this.UpdateActivityInfo));
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", new MyEventHandler(this.OnShowUIEvent));
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // Events are broadcast to every panel; IDs other than this panel's are ignored.
        if (nPanelID != CUIIDDefine.UI_FIRST_CHARGE_PANEL_ID)
        {
            return null;
        }
        this.UpdateUI();
        return null;
    }

    private object OnUpdateUI(params object[] objs)
    {
        // Unlike OnLoadUIComplete, this path also shows the role model again.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_FIRST_CHARGE_PANEL_ID)
        {
            this.UpdateUI();
            this.ShowRoleModel();
        }
        return null;
    }

    private object OnShowUIEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_FIRST_CHARGE_PANEL_ID)
        {
            this.ShowRoleModel();
        }
        return null;
    }

    private void ShowRoleModel()
    {
        // The first value equals SHOW_ROLE_ID, the role shown as the avatar.
        EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleFirstPay", new object[]
        {
            116030,
            1
        });
    }

    private void UpdateUI()
    {
        // Sends an activity query. When strQueryActivitySuccess later fires, UpdateActivityInfo
        // runs UpdateStatus again, this time with the fresh data.
        CData.active.QueryActiveInfo();
        this.UpdateFirstChargeAwardUI();
        this.UpdateRepeatChargeAwardUI();
        this.UpdateStatus();
    }

    private void UpdateFirstChargeAwardUI()
    {
        List<AwardInfo> firstChargeAwardList = CConfig.Award.GetFirstChargeAwardList();
        // A null config list leaves all four slots as they are.
        if (firstChargeAwardList != null)
        {
            for (int i = 0; i < 4; i++)
            {
                // Slots past the config count are hidden, e.g. three awards hide only Award3.
                if (i < firstChargeAwardList.Count)
                {
                    this.m_lstFirstChargeAward[i].InitAward(firstChargeAwardList[i].awardTypeID, firstChargeAwardList[i].awardValue, true, false);
                    // The icon effect is looked up from the award's item type ID.
                    int num = CConfig.ItemEffect.GetEffectByItemTypeID(firstChargeAwardList[i].awardTypeID);
                    this.m_lstFirstChargeAward[i].SetIconEffect(num, false);
                }
                else
                {
                    this.m_lstFirstChargeAward[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void UpdateRepeatChargeAwardUI()
    {
        List<AwardInfo> firstChargeRepeatAward = CConfig.Award.GetFirstChargeRepeatAward();
        if (firstChargeRepeatAward != null)
        {
            for (int i = 0; i < 4; i++)
            {
                CommonAward commonAward = this.m_lstRepeatChargeAward[i];
                if (i < firstChargeRepeatAward.Count)
                {
                    AwardInfo awardInfo = firstChargeRepeatAward[i];
                    commonAward.InitAward(awardInfo.awardTypeID, awardInfo.awardValue, true, false);
                    int num = CConfig.ItemEffect.GetEffectByItemTypeID(awardInfo.awardTypeID);
                    commonAward.SetIconEffect(num, false);
                }
                else
                {
                    commonAward.gameObject.SetActive(false);
                }
            }
        }
    }

    private void UpdateStatus()
    {
        // Activity 18 is cached here for the first-charge claim. The repeat-charge claim looks up
        // activity 100 at click time instead.
        this.m_dataActivity = CData.active.GetActiveData(18);
        bool flag = false;
        bool flag2 = true;
        Utils.GetFirstChargeStatus(ref flag, ref flag2);
        // Both flags true: the button is hidden and the claimed marker shown. First true and
        // second false: sprite "cz1" with the UI_QianWangChongZhi child hidden. First flag false:
        // sprite "cz" with that child shown. The defaults false and true are what remain if Utils
        // leaves a flag unset.
        if (flag && flag2)
        {
            this.m_btnFirstCharge.gameObject.SetActive(false);
            this.m_goFirstChargeHaveGetAwardLabel.SetActive(true);
        }
        else
        {
            if (flag && !flag2)
            {
                this.m_btnFirstCharge.GetComponent<UISprite>().spriteName = "cz1";
                this.m_btnFirstCharge.transform.FindChild("UI_QianWangChongZhi").gameObject.SetActive(false);
            }
            else
            {
                this.m_btnFirstCharge.GetComponent<UISprite>().spriteName = "cz";
                this.m_btnFirstCharge.transform.FindChild("UI_QianWangChongZhi").gameObject.SetActive(true);
            }
            this.m_btnFirstCharge.gameObject.SetActive(true);
            this.m_goFirstChargeHaveGetAwardLabel.SetActive(false);
        }
        bool flag3 = false;
        bool flag4 = true;
        // Same three-way choice as the first-charge row, using the repeat-charge flags.
        Utils.GetRepeatChargeStatus(ref flag3, ref flag4);
        if (flag3 && flag4)
        {
            this.m_btnRepeatCharge.gameObject.SetActive(false);
            this.m_goRepeatChargeHaveGetAwardLabel.SetActive(true);
        }
        else
        {
            if (flag3 && !flag4)
            {
                this.m_btnRepeatCharge.GetComponent<UISprite>().spriteName = "cz1";
                this.m_btnRepeatCharge.transform.FindChild("UI_QianWangChongZhi").gameObject.SetActive(false);
            }
            else
            {
                this.m_btnRepeatCharge.GetComponent<UISprite>().spriteName = "cz";
                this.m_btnRepeatCharge.transform.FindChild("UI_QianWangChongZhi").gameObject.SetActive(true);
            }
            this.m_btnRepeatCharge.gameObject.SetActive(true);
            this.m_goRepeatChargeHaveGetAwardLabel.SetActive(false);
        }
    }

    private void OnClickCloseBtn(GameObject go)
    {
        // Removes this panel through the UI manager. GetFirstChargeAwardSucc calls it.
        CUIManager.singleton.PopUIPanel(base.gameObject);
    }

    private void OnClickGetFirsChargeAwardBtn(GameObject go)
    {
        bool flag = false;
        bool flag2 = true;
        Utils.GetFirstChargeStatus(ref flag, ref flag2);
        // Checks run in a fixed order. A false first flag opens the pay panel, a true second flag
        // shows the "peerage_buff_get" tip, and only after both does the award request go out.
        if (!flag)
        {
            CUIPanelContral.ShowPayPanel();
            return;
        }
        if (flag2)
        {
            CUIPanelContral.ShowTipByKey("peerage_buff_get", new object[0]);
            return;
        }
        // m_dataActivity is set by UpdateStatus. If activity 18 was not found, the click does
        // nothing.
        if (this.m_dataActivity != null)
        {
            CData.active.QueryActiveAward(this.m_dataActivity.nActiveID, 1);
            return;
        }
    }

    private void OnClickGetRepeatChargeAwardBtn(GameObject go)
    {
        bool flag = false;
        bool flag2 = true;
        Utils.GetRepeatChargeStatus(ref flag, ref flag2);
        if (!flag)
        {
            CUIPanelContral.ShowPayPanel();
            return;
        }
        if (flag2)
        {
            CUIPanelContral.ShowTipByKey("peerage_buff_get", new object[0]);
            return;
        }
        // Looked up afresh on each click. A missing activity 100 makes the click do nothing.
        CActiveUnitData activeData = CData.active.GetActiveData(100);
        if (activeData != null)
        {
            CData.active.QueryActiveAward(activeData.nActiveID, 1);
            return;
        }
    }

    private object UpdateActivityInfo(params object[] objs)
    {
        // Both success events land here and refresh only the buttons and markers, not the award
        // icons.
        this.UpdateStatus();
        return null;
    }

    private object GetFirstChargeAwardSucc(params object[] objs)
    {
        this.m_dataActivity = CData.active.GetActiveData(18);
        // Closes the panel only when activity 18 exists, its nData is above zero and its nAward is
        // nonzero.
        if (this.m_dataActivity != null && this.m_dataActivity.nData > 0 && this.m_dataActivity.nAward != 0)
        {
            this.OnClickCloseBtn(null);
        }
        return null;
    }

    private void OnShowView(GameObject go)
    {
        // Passes the shown role's ID to the jump target.
        Utils.JumpPanel(201, 116030);
    }

    private const int MAX_FIRST_CHARGE_AWARD_AMOUNT = 4;

    private const int SHOW_ROLE_ID = 116030;

    private ExButton m_btnFirstCharge;

    private ExButton m_btnRepeatCharge;

    private GameObject m_goFirstChargeHaveGetAwardLabel;

    private GameObject m_goRepeatChargeHaveGetAwardLabel;

    /// <summary>
    /// Activity 18 data written by UpdateStatus and GetFirstChargeAwardSucc and read by the
    /// first-charge click.
    /// </summary>
    private CActiveUnitData m_dataActivity;

    /// <summary>
    /// Four icon slots per row, filled in Awake and indexed 0 to 3 by the update loops.
    /// </summary>
    private CommonAward[] m_lstFirstChargeAward = new CommonAward[4];

    private CommonAward[] m_lstRepeatChargeAward = new CommonAward[4];
}
